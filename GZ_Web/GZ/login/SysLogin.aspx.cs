/*
 * Login page: the button handler checks the verification code when its panel is shown, then the
 * user name and password. On success it stores the account id in an encrypted cookie and redirects
 * to the index page. The code it compares is the one validCode.aspx puts in Session["CheckCode"].
 * Accounts with a_isAdmin set always get in; other accounts also need a_islogin.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_Model;
using GZ_BLL;
using GZ_Common;

public class GZ_login_SysLogin : System.Web.UI.Page
{
    protected TextBox txtUsername;
    protected TextBox txtPassword;
    protected TextBox txtValidCode;
    protected Panel yzmPanel;
    protected ImageButton btnLogin;
    protected Label labTs;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            ViewState["i"] = 0;


        }
    }
    protected void btn_submit_Click(object sender, ImageClickEventArgs e)
    {
        //验证验证码
        if (yzmPanel.Visible)
        {
            string validCode = txtValidCode.Text;
            if ((validCode == String.Empty))
            {
                StaticOper.MessagePop(this, " 用户名或密码错误 登录失败！");
                return;
            }
            //将验证码从 Session中取出来 
            object checkcode = Session["CheckCode"];
            // The stored code is cleared before comparing, so each generated image serves one
            // attempt only, and a later try needs a new image.
            Session["CheckCode"] = null;
            // The comparison ignores case, so a typed "ab3" matches a stored "AB3".
            if ((checkcode == null) || !(validCode.ToLower() == checkcode.ToString().ToLower()))
            {
                labTs.Text = "验证码输入不正确";
                return;
            }
        }
        // Both fields are trimmed, so spaces around the password are not part of what Login
        // checks.
        string pass = txtPassword.Text.Trim();
        string username = txtUsername.Text.Trim();
        SOLLAZO_Admin_BLL a_bll = new SOLLAZO_Admin_BLL();
        SOLLAZO_Admin_Model model = a_bll.Login(username, pass);
        if (model != null)
        {
            if (model.a_isAdmin)
            {
                // Stores the account id in an encrypted cookie under SOLLAZO_Admin_BLL.Admin.
                CookieEncrypt.SetEncryptedCookie(SOLLAZO_Admin_BLL.Admin, model.a_id.ToString());
                Response.Redirect("../index/index.aspx");
            }
            else
            {
                if (model.a_islogin)
                {
                    CookieEncrypt.SetEncryptedCookie(SOLLAZO_Admin_BLL.Admin, model.a_id.ToString());
                    Response.Redirect("../index/index.aspx");
                }
                else
                {
                    StaticOper.MessagePop(this, "当前用户已禁止登录！");
                }
            }
        }
        else
        {
            StaticOper.MessagePop(this, " 用户名或密码错误 登录失败！");
        }
    }
}
