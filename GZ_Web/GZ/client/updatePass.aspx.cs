/*
 * Lets a signed-in employee set a new password. Once the two trimmed entries match, the employee
 * record is loaded by the session login key, its password is replaced with an encrypted form, and
 * the record is saved.
 */
using GZ_BLL;
using GZ_Common;
using System;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GZ_client_updatePass : Page, IRequiresSessionState
{
    protected Button btnSubmit;
    protected CompareValidator CompareValidator1;
    protected HtmlForm form1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RequiredFieldValidator rfve_name;
    protected TextBox txtPass2;
    protected TextBox txtPassword;
    protected TextBox txtValidCode;

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string pass2 = this.txtPass2.Text.Trim();
        string password = this.txtPassword.Text.Trim();
        // Both entries are trimmed first, so surrounding spaces are not part of the new password.
        if (pass2 != password)
        {
            MessageBox.Show(this, "两次密码输入不一致！");
        }
        else
        {
            SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();
            GZ_Model.SOLLAZO_Employee_Model model = bll.GetModel(new Guid(SOLLAZO_Employee_BLL.GetLoginKey()));
            // Encrypted with the same EncryptString key the admin edit page uses, so stored
            // passwords share one format.
            model.e_pass = EncryptString.Encrypt(password, EncryptString.passKey);
            if (bll.Update(model))
            {
                MessageBox.Show(this, "已提交修改密码！");
            }
            else
            {
                MessageBox.Show(this, "提交修改密码失败！");
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Employee_BLL.NotLoginBack();
    }
}
