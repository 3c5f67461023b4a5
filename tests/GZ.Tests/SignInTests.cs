/*
 * Tests drive the sign-in page over HTTP through the Client helper and check its captcha image,
 * its refusals and a successful administrator sign-in. Each test uses a new Client, so cookies and
 * session state never carry over between tests. Success is judged by the redirect path and the
 * Google_GZCookie cookie being set, and a refusal by the expected message text and the missing
 * cookie.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Xunit;

namespace GZ.Tests
{
    [Collection("app")]
    public class SignInTests
    {
        [Fact]
        public void CaptchaPageAnswersAnImage()
        {
            byte[] png = new Client().GetBytes("GZ/login/validCode.aspx");
            using (var bitmap = new System.Drawing.Bitmap(new System.IO.MemoryStream(png)))
            {
                // The captcha must decode as an image of exactly 80 by 20 pixels.
                Assert.Equal(80, bitmap.Width);
                Assert.Equal(20, bitmap.Height);
            }
        }

        [Fact]
        public void EmptyCaptchaIsRefused()
        {
            var client = new Client();
            client.Get("GZ/login/SysLogin.aspx");
            // "btnLogin.x" is the click coordinate an image button sends, so the post reads as a
            // press of the login button.
            client.Submit(new Dictionary<string, string> { { "txtUsername", "admin" }, { "txtPassword", "admin123" }, { "txtValidCode", "" } }, "btnLogin.x");
            Assert.Contains("用户名或密码错误 登录失败！", client.Html);
            Assert.EndsWith("SysLogin.aspx", client.Url.AbsolutePath);
        }

        [Fact]
        public void SeededAdministratorSignsIn()
        {
            var client = new Client();
            client.AdminSignIn("admin", "admin123");
            Assert.Equal("/GZ/index/index.aspx", client.Url.AbsolutePath);
            Assert.NotNull(client.Cookie("Google_GZCookie"));
        }

        [Fact]
        public void WrongCaptchaIsRefused()
        {
            var client = new Client();
            client.Get("GZ/login/SysLogin.aspx");
            string code = client.Captcha("GZ/login/validCode.aspx");
            // Rotates the code left and appends a digit, so "2715" becomes "7153". The result is
            // never the real code, because a match would need every character to equal the
            // appended digit, and that digit is chosen to differ from the first.
            string wrong = code.Substring(1) + (code[0] == '2' ? '3' : '2');
            client.Submit(new Dictionary<string, string> { { "txtUsername", "admin" }, { "txtPassword", "admin123" }, { "txtValidCode", wrong } }, "btnLogin.x");
            Assert.Contains("验证码输入不正确", client.Html);
            Assert.Null(client.Cookie("Google_GZCookie"));
        }

        [Fact]
        public void WrongPasswordStaysOnThePage()
        {
            var client = new Client();
            client.AdminSignIn("admin", "wrong");
            Assert.Contains("用户名或密码错误 登录失败！", client.Html);
            Assert.EndsWith("SysLogin.aspx", client.Url.AbsolutePath);
            Assert.Null(client.Cookie("Google_GZCookie"));
        }

        [Fact]
        public void BarredAccountIsRefused()
        {
            // The user is stored with a_islogin 0, and the password is encrypted as the sign-in
            // check expects, so only that flag can cause the refusal.
            AppFixture.Scalar("INSERT INTO SOLLAZO_Admin (a_id, a_user, a_pass, a_name, a_islogin, a_isAdmin) VALUES (@id, @u, @p, @n, 0, 0)",
                new SqlParameter("@id", System.Guid.NewGuid()), new SqlParameter("@u", "barred"),
                new SqlParameter("@p", GZ_Common.EncryptString.Encrypt("barred1", GZ_Common.EncryptString.passKey)), new SqlParameter("@n", "录入员"));
            var client = new Client();
            client.AdminSignIn("barred", "barred1");
            Assert.Contains("当前用户已禁止登录！", client.Html);
            Assert.Null(client.Cookie("Google_GZCookie"));
        }
    }
}
