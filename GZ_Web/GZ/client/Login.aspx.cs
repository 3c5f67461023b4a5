/*
 * Handles the employee sign-in form. On submit it first checks the typed verification code against
 * the one held in session. It then asks the employee business layer to log in with the trimmed
 * user name and password. A found, login-enabled employee gets an encrypted cookie holding their
 * id and is redirected to Query.aspx. A found but disabled employee, or a failed lookup, gets a
 * popup message instead.
 */
using GZ_BLL;
using GZ_Common;
using GZ_Model;
using System;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GZ_client_Login : Page, IRequiresSessionState
{
    protected Button btnSubmit;
    protected HtmlForm form1;
    protected TextBox txtPassword;
    protected TextBox txtUsername;
    protected TextBox txtValidCode;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string validCode = this.txtValidCode.Text;
        if (validCode == string.Empty)
        {
            StaticOper.MessagePop(this, " 身份证号码或密码错误 登录失败！");
        }
        else
        {
            // The stored code is cleared before the comparison, so each code serves one attempt,
            // right or wrong. A missing code always fails.
            object checkCode = base.Session["CheckCode"];
            base.Session["CheckCode"] = null;
            // The comparison ignores case, so a code shown as "AbC" accepts "abc".
            if ((checkCode == null) || (validCode.ToLower() != checkCode.ToString().ToLower()))
            {
                StaticOper.MessagePop(this, " 验证码输入不正确！");
            }
            else
            {
                string password = this.txtPassword.Text.Trim();
                string userName = this.txtUsername.Text.Trim();
                SOLLAZO_Employee_Model model = new SOLLAZO_Employee_BLL().Login(userName, password);
                if ((model != null) && model.e_islogin)
                {
                    CookieEncrypt.SetEncryptedCookie(SOLLAZO_Employee_BLL.Employee, model.e_id.ToString());
                    base.Response.Redirect("Query.aspx", true);
                }
                else if (model != null)
                {
                    StaticOper.MessagePop(this, "当前员工已被禁止登录！");
                }
                else
                {
                    StaticOper.MessagePop(this, " 身份证号码或密码错误 登录失败！");
                }
            }
        }
    }
}
