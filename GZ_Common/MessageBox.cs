/*
 * Queues script, or an alert, to run in the browser when the page loads.
 */
using System.Web;
using System.Web.UI;

namespace GZ_Common
{
    /// <summary>
    /// 页面载入时弹出提示或执行脚本.
    /// </summary>
    public class MessageBox
    {
        public static void Show(Page page, string msg)
        {
            ResponseScript(page, string.Format("alert('{0}');", HttpUtility.JavaScriptStringEncode(msg)));
        }

        public static void ResponseScript(Page page, string script)
        {
            // The key is built from the script's hash, so different scripts on one page all
            // register, and a repeated script registers only once.
            page.ClientScript.RegisterStartupScript(page.GetType(), "message" + script.GetHashCode(), script, true);
        }
    }
}
