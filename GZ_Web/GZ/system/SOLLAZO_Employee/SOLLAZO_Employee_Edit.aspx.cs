/*
 * Admin page for editing one employee. The first load reads the id from the request, fills the
 * department list, keeps the id in view state and copies the record into the form. On submit the
 * fields are length-checked, and the record is reloaded by that id, updated from the form and
 * saved. On success a script closes the window and reloads its opener.
 */
using GZ_BLL;
using GZ_Common;
using GZ_DAL;
using GZ_DBUtility;
using GZ_Model;
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Edit : Page, IRequiresSessionState
{
    protected Button btnSubmit;
    protected CheckBox chke_islogin;
    protected CompareValidator CompareValidator1;
    protected DropDownList ddle_did;
    protected HtmlForm form1;
    protected HtmlHead Head1;
    protected RequiredFieldValidator rfve_name;
    protected RequiredFieldValidator rfve_number;
    protected RequiredFieldValidator rfve_user;
    protected TextBox txte_name;
    protected TextBox txte_note;
    protected TextBox txte_number;
    protected TextBox txte_pass;
    protected TextBox txte_pass2;
    protected DropDownList txte_sex;
    protected TextBox txte_user;

    /// <summary>
    /// The checks run in order and only the first failure is shown, with the current length; a
    /// 60-character name reports 60, and nothing is saved.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (this.txte_note.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + this.txte_note.Text.Length + "字符");
        }
        else if (this.txte_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "姓名最多只能填写50个字符！当前" + this.txte_name.Text.Length + "字符");
        }
        else if (this.txte_number.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "身份证号码最多只能填写50个字符！当前" + this.txte_number.Text.Length + "字符");
        }
        else if (this.txte_user.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "帐号最多只能填写50个字符！当前" + this.txte_user.Text.Length + "字符");
        }
        else if (this.txte_pass.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "密码最多只能填写50个字符！当前" + this.txte_pass.Text.Length + "字符");
        }
        else if (this.txte_sex.Text.Length > 1)
        {
            MessageBox.Show(this.Page, "性别最多只能填写1个字符！当前" + this.txte_sex.Text.Length + "字符");
        }
        else
        {
            string note = PageValidate.InputText(this.txte_note.Text, 50);
            string departmentId = this.ddle_did.Text;
            string name = PageValidate.InputText(this.txte_name.Text, 50);
            string number = PageValidate.InputText(this.txte_number.Text, 50);
            string user = PageValidate.InputText(this.txte_user.Text, 50);
            string pass = PageValidate.InputText(this.txte_pass.Text, 50);
            bool isLogin = this.chke_islogin.Checked;
            string sex = PageValidate.InputText(this.txte_sex.Text, 1);
            SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();
            // The record is reloaded rather than rebuilt, so fields not on this form keep their
            // stored values.
            SOLLAZO_Employee_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
            model.e_note = note;
            // The drop-down value must be GUID text; anything else makes the Guid constructor
            // throw.
            model.e_did = new Guid(departmentId);
            model.e_name = name;
            model.e_number = number;
            model.e_user = user;
            // A blank password box leaves the stored password unchanged; any other value is
            // encrypted before saving.
            if (pass != string.Empty)
            {
                model.e_pass = EncryptString.Encrypt(pass, EncryptString.passKey);
            }
            model.e_islogin = isLogin;
            model.e_sex = sex;
            if (bll.Update(model))
            {
                // Closes the popup and asks the opening window to reload, so its list shows the
                // change.
                MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
            }
            else
            {
                MessageBox.Show(this, "错误！保存失败");
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        // Filling only on first load keeps the user's edits on postback from being overwritten by
        // stored values.
        if (!this.IsPostBack)
        {
            if (base.Request["id"] != null)
            {
                // The department list is filled before ddle_did.Text is set, so the employee's
                // department id can be matched against its items.
                MyFrom from = new MyFrom(SOLLAZO_Department_DAL.TableName);
                MyQuery query = new MyQuery(from);
                query.AddColumn(SOLLAZO_Department_DAL.d_id);
                query.AddColumn(SOLLAZO_Department_DAL.d_name);
                query.AddOrder(SOLLAZO_Department_DAL.d_sort);
                SOLLAZO_Department_BLL departmentBll = new SOLLAZO_Department_BLL();
                DataTable dt = departmentBll.QueryData(query);
                StaticOper.FillDwList(dt, this.ddle_did, true);
                // The id is kept in view state because the submit handler needs it to reload the
                // same record on postback.
                this.ViewState["key"] = base.Request["id"].ToString();
                SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();
                SOLLAZO_Employee_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                this.txte_note.Text = (model.e_note != null) ? model.e_note.ToString() : string.Empty;
                this.ddle_did.Text = model.e_did.ToString();
                this.txte_name.Text = (model.e_name != null) ? model.e_name.ToString() : string.Empty;
                this.txte_number.Text = (model.e_number != null) ? model.e_number.ToString() : string.Empty;
                this.txte_user.Text = (model.e_user != null) ? model.e_user.ToString() : string.Empty;
                this.txte_pass.Text = (model.e_pass != null) ? model.e_pass.ToString() : string.Empty;
                this.chke_islogin.Checked = model.e_islogin;
                this.txte_sex.Text = (model.e_sex != null) ? model.e_sex.ToString() : string.Empty;
            }
            else
            {
                // Without an id there is no record to edit, so a short message is written and the
                // response ends.
                base.Response.Write("无效参数！");
                base.Response.End();
            }
        }
    }
}
