/*
 * Keeps a value in a cookie in encrypted form: SetEncryptedCookie encrypts it with EncryptString
 * under the shared passKey and then URL-encodes it, and GetDecryptedCookieValue undoes both steps
 * in reverse order with the same key.
 */
using System;
using System.Web;

namespace GZ_Common
{
    /// <summary>
    /// 加密保存的 Cookie: 值经 EncryptString 加密, 再做 URL 编码以便放进 Cookie.
    /// </summary>
    public class CookieEncrypt
    {
        public static void SetEncryptedCookie(string name, string value)
        {
            // URL encoding keeps the Base64 characters +, / and = intact inside the cookie value.
            HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(EncryptString.Encrypt(value, EncryptString.passKey)));
            cookie.HttpOnly = true;
            cookie.Path = "/";
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 解密后的值; 没有或无法解密时为 null.
        /// </summary>
        public static string GetDecryptedCookieValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value)) return null;
            try
            {
                // The value is URL-decoded first, then Base64-decoded and decrypted; a value that
                // is not Base64 or fails to decrypt is caught below and gives null, the same as a
                // missing cookie.
                return EncryptString.Decrypt(HttpUtility.UrlDecode(cookie.Value), EncryptString.passKey);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }
    }
}
