/*
 * Handles a request to change the signed-in account's user name and password, and answers with a
 * JSON object. The caller must resend the old name and password, which are checked through
 * SOLLAZO_Admin_BLL.Login. The new password must match its confirmation, and the new name must not
 * belong to another account. On success the new name and the encrypted password are saved with
 * Update. Each outcome writes a state of 1 or -1, plus a msg on failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_BLL;
using Jayrock.Json;
using GZ_DAL;
using GZ_Common;

public class GZ_system_index_UpdatePassword : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected HtmlForm fm;

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        //修改密码
        SOLLAZO_Admin_BLL bll = new SOLLAZO_Admin_BLL();
        object oldName = Request["oldName"];
        object oldPassword = Request["oldPassword"];
        object newName = Request["newName"];
        object newPassword = Request["newPassword"];
        object newPasswordTow = Request["newPasswordTow"];
        // If any of the five fields is missing, the page writes no JSON here and falls through to
        // normal rendering.
        if (oldName != null && oldPassword != null && newName != null && newPassword != null && newPasswordTow != null)
        {

            var admin = bll.Login(oldName.ToString(), oldPassword.ToString());
            JsonObject result = new JsonObject();
            if (admin != null)
            {
                // The confirmation must match, or a mistyped password would be saved.
                if (newPassword.ToString() != newPasswordTow.ToString())
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("msg", "两次密码输入不一致！");
                    Response.Write(result);
                    // Response.End stops the request here, so the update below is not reached
                    // after an error reply.
                    Response.End();
                }
                // Keeping the current name is allowed; only a changed name is checked against
                // existing a_user values.
                if (admin.a_user != newName.ToString() && bll.isExist(SOLLAZO_Admin_DAL.a_user, newName.ToString()))
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("msg", "新用户名称已存在请重新填写！");
                    Response.Write(result);
                    Response.End();
                }

                admin.a_user = newName.ToString();
                admin.a_pass = EncryptString.Encrypt(newPassword.ToString(), EncryptString.passKey);
                if (bll.Update(admin))
                {
                    result.Accumulate("state", 1);
                }
                else
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("msg", "用户密码修改失败！");
                }
            }
            else
            {
                result.Accumulate("state", -1);
                result.Accumulate("msg", "用户名或密码错误！");
            }
            Response.Write(result);
            Response.End();
        }
    }
}
