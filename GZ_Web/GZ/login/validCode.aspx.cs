/*
 * Draws a four-character verification code as a PNG, sends it uncached, and stores the plain code
 * in Session["CheckCode"] for the login page to compare. The characters are picked with a
 * cryptographic generator, while the noise lines, fonts and colours use System.Random.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;

public class VIP_login_validCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string checkCode = String.Empty; //创建一个字符串变量 
        System.Drawing.Color[] color = { Color.Blue }; //设置颜色数组
        string[] fonts = { "Times New Roman", "MS Mincho", "Book Antiqua", "Gungsuh", "PMingLiU", "Impact" }; //设置字体数组, 
        // The set has 27 characters; 0, 1, 7, I, O, Q, U, V and Z do not appear.
        char[] character = { '2', '3', '4', '5', '6', '8', '9', 
                            'A', 'B', 'C', 'D', 'E', 'F', 'G',  
                            'H', 'J', 'K', 'L', 'M', 'N', 'P',  
                            'R', 'S', 'T', 'W', 'X', 'Y' 
                        }; //随机数数组
        Random rnd = new Random(); //创建一个随机数方法 
        using (RandomNumberGenerator cryptoRnd = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                //使用循环获取四个随机字符 
                cryptoRnd.GetBytes(buffer);
                // Four random bytes form a uint taken modulo 27; for example, a value of 100 gives
                // 100 % 27 = 19, which is the character 'N'.
                checkCode += character[BitConverter.ToUInt32(buffer, 0) % (uint)character.Length];
            }
        }
        //创建位图 
        Bitmap map = new System.Drawing.Bitmap(80, 20);
        //创建画板 
        Graphics graph = System.Drawing.Graphics.FromImage(map);
        //清除画板，以浅灰色填充 
        graph.Clear(Color.FromArgb(226, 226, 226));
        for (int i = 0; i < 2; i++)
        {
            //随机生成坐标点 
            int x1 = rnd.Next(100);
            // Endpoints range up to 99 by 39, which is past the 80 by 20 bitmap, so part of a line
            // can fall outside and be clipped.
            int y1 = rnd.Next(40);
            int x2 = rnd.Next(100);
            int y2 = rnd.Next(40);
            // The colour array has one entry, so lines and text are always blue.
            Color clr = color[rnd.Next(color.Length)];
            using (Pen pen = new Pen(clr))
                graph.DrawLine(pen, x1, y1, x2, y2);//绘制直线 
        }
        // Each character is drawn at x = i * 15 + 8, giving 8, 23, 38 and 53, all within the
        // 80-pixel width.
        for (int i = 0; i < checkCode.Length; i++)
        {
            //随机生成字体名 
            string fon = fonts[rnd.Next(fonts.Length)];
            //创建字体 
            using (System.Drawing.Font font = new System.Drawing.Font(fon, 11))
            {
                //随机生成颜色 
                Color clr = color[rnd.Next(color.Length)];
                //添加文本到画板上 
                using (SolidBrush brush = new SolidBrush(clr))
                    graph.DrawString(checkCode[i].ToString(), font, brush, i * 15 + 8, 3);
            }
        }
        //清除该页输出缓存，设置该页无缓存 

        Response.Buffer = true;
        // These headers keep browsers from reusing an old image, whose code would no longer match
        // the session.
        Response.ExpiresAbsolute = System.DateTime.Now.AddMilliseconds(0);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AppendHeader("Pragma", "No-Cache");
        MemoryStream ms = new System.IO.MemoryStream();

        try
        {
            //保存图片 
            map.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/Png";
            Response.BinaryWrite(ms.ToArray());
        }
        finally
        {
            map.Dispose();
            graph.Dispose();
        }
        // The session value is replaced on every request, so only the code of the most recently
        // served image is accepted.
        Session["CheckCode"] = checkCode;
    }
}
