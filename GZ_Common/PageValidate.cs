/*
 * Trims input text and cuts it to at most maxLength characters; null gives the empty string.
 */
namespace GZ_Common
{
    public class PageValidate
    {
        /// <summary>
        /// 去掉首尾空格, 截取到 maxLength.
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            if (text == null) return string.Empty;
            text = text.Trim();
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }
    }
}
