using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace GZ.Tests
{
    /// <summary>Starts the program as start.sh does, on a fresh data file, once for all tests.</summary>
    public class AppFixture : IDisposable
    {
        public const string Root = "http://127.0.0.1:8080/";
        /// <summary>
        /// With Pooling=false each Scalar opens and closes its own connection, and none are kept
        /// past the run.
        /// </summary>
        public const string Db = "Data Source=127.0.0.1,14330;Initial Catalog=GZ;User ID=sa;Password=GZ;Pooling=false";
        readonly Process process;
        readonly string dataDir;

        public AppFixture()
        {
            // Five levels up from the test binaries' folder, taken as the folder holding start.sh;
            // the script runs with that as its working directory.
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // A new folder per run, so no earlier run's data file is reused and fixed names such
            // as those in AdminAreaTests do not clash.
            dataDir = Path.Combine(Path.GetTempPath(), "gz-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            var info = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = repo, UseShellExecute = false };
            info.EnvironmentVariables["GZ_NO_BUILD"] = "1";
            info.EnvironmentVariables["GZ_DATA"] = Path.Combine(dataDir, "GZ.db");
            process = Process.Start(info);
            var client = new Client();
            // Polls up to 120 times, a second apart, for about two minutes. Connection errors
            // while the server starts are swallowed, and only a sign-in page holding txtUsername
            // counts as ready.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (client.Get("GZ/login/SysLogin.aspx").Contains("txtUsername")) return;
                }
                catch (Exception) { }
                Thread.Sleep(1000);
            }
            // A constructor that throws yields no instance, so nothing else would call Dispose;
            // the process is stopped and the folder removed here before throwing.
            Dispose();
            throw new Exception("the program did not start");
        }

        public void Dispose()
        {
            // Sends SIGTERM through kill rather than calling Process.Kill, then waits up to 20
            // seconds for the script to exit.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(20000);
            // The folder may still be in use; a failed delete is ignored so teardown does not fail
            // the run.
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Seeded from the clock and kept below 10^13, so increments still fit 14 digits. For
        /// example, prefix "4401" gives an 18-character number: "4401" followed by 14 digits.
        /// </summary>
        static long next = DateTime.Now.Ticks % 10000000000000;

        /// <summary>An ID number no other test uses.</summary>
        public static string IdNumber(string prefix)
        {
            // Interlocked keeps the numbers distinct even when called from parallel threads.
            return prefix + Interlocked.Increment(ref next).ToString("D14");
        }

        public static object Scalar(string sql, params SqlParameter[] parameters)
        {
            using (var conn = new SqlConnection(Db))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                cmd.Parameters.AddRange(parameters);
                // Returns the first column of the first row. An INSERT yields no row, so the
                // result is null.
                return cmd.ExecuteScalar();
            }
        }
    }

    /// <summary>
    /// Every class marked [Collection("app")] shares this one fixture, and xUnit runs that
    /// collection's tests one at a time.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>A browser: a cookie container, forms posted back with their hidden fields.</summary>
    public class Client
    {
        readonly HttpClient http;
        public Uri Url;
        public string Html;

        public Client()
        {
            // The Cookies field initializer runs before this constructor body, so the handler gets
            // the container even though the field is declared below. All requests of one client
            // share its cookies, and so its session.
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(AppFixture.Root), Timeout = TimeSpan.FromMinutes(3) };
        }

        public CookieContainer Cookies = new CookieContainer();

        public string Get(string url)
        {
            return Read(http.GetAsync(url).Result);
        }

        public byte[] GetBytes(string url)
        {
            return http.GetByteArrayAsync(url).Result;
        }

        public string Post(string url, IEnumerable<KeyValuePair<string, string>> fields)
        {
            return Read(http.PostAsync(url, new FormUrlEncodedContent(fields)).Result);
        }

        public string Post(string url, HttpContent content)
        {
            return Read(http.PostAsync(url, content).Result);
        }

        string Read(HttpResponseMessage response)
        {
            // This is the request of the final response after redirects, so Url shows where a
            // redirect ended. The tests check sign-in redirects through it.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        /// <summary>Posts the page last read back with its hidden fields, the given fields and the button.</summary>
        public string Submit(Dictionary<string, string> fields, string button)
        {
            return Post(Url.ToString(), FormFields(fields, button));
        }

        /// <summary>Posts the page last read back with a file in its FileUpload.</summary>
        public string SubmitFile(Dictionary<string, string> fields, string fileName, byte[] file, string button)
        {
            var content = new MultipartFormDataContent();
            foreach (var f in FormFields(fields, button)) content.Add(new StringContent(f.Value), f.Key);
            content.Add(new ByteArrayContent(file), "FileUpload", fileName);
            return Post(Url.ToString(), content);
        }

        public List<KeyValuePair<string, string>> FormFields(Dictionary<string, string> fields, string button)
        {
            var all = new Dictionary<string, string>();
            // Matches only hidden inputs written with type, name, id and value in that order.
            // Their values, such as view state, are posted back HTML-decoded.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                all[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (var f in fields) all[f.Key] = f.Value;
            // An image button posts its click point as name.x and name.y. Any other button posts
            // its name with some value, which tells the page which button was pressed.
            if (button.EndsWith(".x")) { all[button] = "5"; all[button.Replace(".x", ".y")] = "5"; }
            else all[button] = "x";
            return all.ToList();
        }

        /// <summary>The value of the page's input of that name, or null.</summary>
        public string Field(string name)
        {
            Match input = Regex.Match(Html, "<input[^>]*name=\"" + name + "\"[^>]*>");
            if (!input.Success) return null;
            Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
            // Gives null when no such input exists and an empty string when it exists without a
            // value, so tests can tell a missing field from a blank one.
            return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : string.Empty;
        }

        public string Cookie(string name)
        {
            Cookie c = Cookies.GetCookies(new Uri(AppFixture.Root))[name];
            // A cookie cleared to an empty value counts as absent.
            return c == null || c.Value == string.Empty ? null : c.Value;
        }

        /// <summary>Reads a captcha as a person would; a new image when no reading is clear.</summary>
        public string Captcha(string url)
        {
            // Each try fetches a fresh image. After 10 unreadable images the test fails.
            for (int attempt = 0; attempt < 10; attempt++)
            {
                string code = CaptchaReader.Read(GetBytes(url));
                if (code != null) return code;
            }
            throw new Exception("no captcha could be read");
        }

        public static Client Admin()
        {
            var client = new Client();
            client.AdminSignIn("admin", "admin123");
            return client;
        }

        public Newtonsoft.Json.Linq.JObject Json(string url)
        {
            return Newtonsoft.Json.Linq.JObject.Parse(Get(url));
        }

        public string EmployeeSignIn(string number, string password)
        {
            Get("GZ/client/Login.aspx");
            string code = Captcha("GZ/login/validCode.aspx");
            return Submit(new Dictionary<string, string> { { "txtUsername", number }, { "txtPassword", password }, { "txtValidCode", code } }, "btnSubmit");
        }

        public string AdminSignIn(string user, string password)
        {
            Get("GZ/login/SysLogin.aspx");
            string code = Captcha("GZ/login/validCode.aspx");
            return Submit(new Dictionary<string, string> { { "txtUsername", user }, { "txtPassword", password }, { "txtValidCode", code } }, "btnLogin.x");
        }
    }

    /// <summary>
    /// Draws each of the 27 characters in each of the 6 fonts as the captcha page does and keeps, for each of the
    /// 4 places, the character whose ink best matches the image.
    /// </summary>
    public static class CaptchaReader
    {
        const string Characters = "2345689ABCDEFGHJKLMNPRSTWXY";
        static readonly string[] Fonts = { "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" };
        static readonly Color Grey = Color.FromArgb(226, 226, 226);
        static readonly Dictionary<string, Color[,]> glyphs = new Dictionary<string, Color[,]>();

        public static string Read(byte[] png)
        {
            Color[,] image;
            using (var bitmap = new Bitmap(new MemoryStream(png))) image = Pixels(bitmap);
            string code = string.Empty;
            for (int place = 0; place < 4; place++)
            {
                var scores = new Dictionary<char, int>();
                // Each character takes its best score over the six fonts.
                foreach (char c in Characters)
                    scores[c] = Fonts.Max(f => Score(image, Glyph(c, f, place), place));
                var best = scores.OrderByDescending(s => s.Value).Take(2).ToArray();
                // A reading counts only when the best character scores above zero and at least 3
                // ahead of the runner-up; otherwise the whole image is rejected with null.
                if (best[0].Value <= 0 || best[0].Value - best[1].Value < 3) return null;
                code += best[0].Key;
            }
            return code;
        }

        static int Score(Color[,] image, Color[,] glyph, int place)
        {
            int score = 0;
            // Compares only the band where this place's glyph was drawn: place 0 covers columns 6
            // to 23, place 3 columns 51 to 68. Min keeps the band within the 80-pixel width.
            for (int x = place * 15 + 6; x < Math.Min(80, place * 15 + 24); x++)
                for (int y = 0; y < 20; y++)
                {
                    // Grey glyph pixels are background and are skipped. Glyph ink that matches the
                    // image adds 1, ink over image background subtracts 1, and any other colour
                    // adds nothing.
                    if (glyph[x, y].ToArgb() == Grey.ToArgb()) continue;
                    if (image[x, y].ToArgb() == glyph[x, y].ToArgb()) score++;
                    else if (image[x, y].ToArgb() == Grey.ToArgb()) score--;
                }
            return score;
        }

        static Color[,] Glyph(char c, string font, int place)
        {
            // For example "ATimes New Roman2". The cache holds one rendering per character, font
            // and place.
            string key = c + font + place;
            // The lock is there because captchas may be read from parallel threads and Dictionary
            // is not thread-safe.
            lock (glyphs)
            {
                Color[,] pixels;
                if (glyphs.TryGetValue(key, out pixels)) return pixels;
                using (var bitmap = new Bitmap(80, 20))
                using (Graphics g = Graphics.FromImage(bitmap))
                using (var f = new Font(font, 11))
                {
                    g.Clear(Grey);
                    // The glyph for place p starts at x = 15p + 8, so place 2 is drawn at 38, 3
                    // pixels down.
                    g.DrawString(c.ToString(), f, new SolidBrush(Color.Blue), (float)place * 15 + 8, 3f);
                    pixels = Pixels(bitmap);
                }
                glyphs[key] = pixels;
                return pixels;
            }
        }

        static Color[,] Pixels(Bitmap bitmap)
        {
            // Reads only the top-left 80 by 20 pixels; a smaller image makes GetPixel throw.
            var pixels = new Color[80, 20];
            for (int x = 0; x < 80; x++)
                for (int y = 0; y < 20; y++)
                    pixels[x, y] = bitmap.GetPixel(x, y);
            return pixels;
        }
    }
}
