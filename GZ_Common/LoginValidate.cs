using System;
using System.Web;

namespace GZ_Common
{
    /// <summary>
    /// 登录验证: 登录信息保存在 CookieEncrypt 加密的 Cookie 中.
    /// </summary>
    public class LoginValidate
    {
        /// <summary>
        /// 登录的 Key 值, 未登录为 null.
        /// </summary>
        public string GetLoginKey(string name)
        {
            return CookieEncrypt.GetDecryptedCookieValue(name);
        }

        /// <summary>
        /// 未登录时跳转到 backUrl.
        /// </summary>
        public void NotLoginBack(string name, string backUrl)
        {
            if (GetLoginKey(name) == null)
            {
                HttpContext.Current.Response.Redirect(VirtualPathUtility.ToAbsolute(backUrl), true);
            }
        }

        /// <summary>
        /// 退出登录 (Cookie 过期) 并跳转到 backUrl.
        /// </summary>
        public void LoginExist(string name, string backUrl)
        {
            HttpCookie cookie = new HttpCookie(name, string.Empty);
            cookie.Path = "/";
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Set(cookie);
            HttpContext.Current.Response.Redirect(VirtualPathUtility.ToAbsolute(backUrl), true);
        }
    }
}
