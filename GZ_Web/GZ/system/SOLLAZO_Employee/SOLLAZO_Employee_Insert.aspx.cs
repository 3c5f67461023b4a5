/*
 * Adds one employee record from a form. On the first request, Page_Load fills the department
 * dropdown from the department table. Both buttons call Save, which checks field lengths, builds a
 * SOLLAZO_Employee_Model with a fresh id and passes it to SOLLAZO_Employee_BLL.Add. Save reports
 * the outcome as a code: 1 added, 2 Add returned false, 3 rejected by the length checks. Each
 * button then either keeps the window open with a cleared form or closes it; in both cases it
 * sends a script that calls the opener window's reload with 'last'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common = GZ_Common;
using Model = GZ_Model;
using BLL = GZ_BLL;
using DBUtility = GZ_DBUtility;
using GZ_DAL;

public partial class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Insert : System.Web.UI.Page 
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GZ_BLL.SOLLAZO_Admin_BLL.NotLoginBack();
        // The department list is queried only on the first request, not on postbacks.
        if (!IsPostBack)
        {
			DBUtility.MyQuery query = new DBUtility.MyQuery(new DBUtility.MyFrom(SOLLAZO_Department_DAL.TableName));
            // The list uses d_id as the value and d_name as the text, ordered by d_sort.
            query.AddColumn(SOLLAZO_Department_DAL.d_id);query.AddColumn(SOLLAZO_Department_DAL.d_name);query.AddOrder(SOLLAZO_Department_DAL.d_sort);
            GZ_BLL.SOLLAZO_Department_BLL bll = new GZ_BLL.SOLLAZO_Department_BLL();
            DataTable dt = bll.QueryData(query);
            // Save reads the selected department id back from this list's Text.
            Common.StaticOper.FillDwList(dt, ddle_did, true);
        }
    }
    #region  after buttons deal with
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Code 3 needs no handling here because Save has already shown the length message.
        int i = Save();
        if (i == 1) {
            // The form is cleared only after a successful add, so the user can enter the next
            // employee.
            Clear();
            Common.MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (i == 2) {
            Common.MessageBox.Show(this, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int i = Save();
        if (i == 1) {
            Common.MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (i == 2) {
            Common.MessageBox.Show(this, "错误！保存失败");
        }
    }
    #endregion

    #region clear all
    /// <summary>
    /// Resets every input to empty, so Save treats the department as not chosen and the next entry
    /// starts blank.
    /// </summary>
    private void Clear() {
        txte_note.Text = string.Empty;
        ddle_did.Text = string.Empty;
        txte_name.Text = string.Empty;
        txte_number.Text = string.Empty;
        txte_user.Text = string.Empty;
        txte_pass.Text = string.Empty;
        chke_islogin.Checked = false;
        txte_sex.Text = string.Empty;
        }
    #endregion
    /// <summary>
    /// Returns 1 when Add succeeds, 2 when Add returns false, and 3 when a field is too long. The
    /// first field that is too long stops the checks, and only its message is shown.
    /// </summary>
    private int Save()
    {
        #region vali length
        // Length is checked before InputText so that overlong input is refused with a message
        // showing its count. For example, a 51-character note returns 3 and reports 51.
        if (txte_note.Text.Length > 50)
        {
            Common.MessageBox.Show(this.Page, "备注最多只能填写50个字符！当前" + txte_note.Text.Length + "字符");
            return 3;
        }
        if (txte_name.Text.Length > 50)
        {
            Common.MessageBox.Show(this.Page, "姓名最多只能填写50个字符！当前" + txte_name.Text.Length + "字符");
            return 3;
        }
        if (txte_number.Text.Length > 50)
        {
            Common.MessageBox.Show(this.Page, "身份证号码最多只能填写50个字符！当前" + txte_number.Text.Length + "字符");
            return 3;
        }
        if (txte_user.Text.Length > 50)
        {
            Common.MessageBox.Show(this.Page, "帐号最多只能填写50个字符！当前" + txte_user.Text.Length + "字符");
            return 3;
        }
        if (txte_pass.Text.Length > 50)
        {
            Common.MessageBox.Show(this.Page, "密码最多只能填写50个字符！当前" + txte_pass.Text.Length + "字符");
            return 3;
        }
        // The sex field allows at most one character, unlike the other fields, which allow 50.
        if (txte_sex.Text.Length > 1)
        {
            Common.MessageBox.Show(this.Page, "性别最多只能填写1个字符！当前" + txte_sex.Text.Length + "字符");
            return 3;
        }
        #endregion
        #region  get data
        string e_note = Common.PageValidate.InputText(txte_note.Text, 50);
        // An empty selection stores Guid.Empty. Any other value must be in GUID format, or the
        // Guid constructor throws.
        Guid e_did = ddle_did.Text.Trim() == string.Empty ? Guid.Empty : new Guid(ddle_did.Text.Trim());
        string e_name = Common.PageValidate.InputText(txte_name.Text, 50);
        string e_number = Common.PageValidate.InputText(txte_number.Text, 50);
        string e_user = Common.PageValidate.InputText(txte_user.Text, 50);
        string e_pass = Common.PageValidate.InputText(txte_pass.Text, 50);
        bool e_islogin = chke_islogin.Checked;
        string e_sex = Common.PageValidate.InputText(txte_sex.Text, 1);
        // New employees always start with sort value 0.
        int e_sort = 0;
        #endregion
        Model.SOLLAZO_Employee_Model model = new Model.SOLLAZO_Employee_Model();
        BLL.SOLLAZO_Employee_BLL bll = new BLL.SOLLAZO_Employee_BLL();
        // A new id is generated on every call, so each successful click inserts a separate record.
        model.e_id = Guid.NewGuid();
        model.e_note = e_note;
        model.e_did = e_did;
        model.e_name = e_name;
        model.e_number = e_number;
        model.e_user = e_user;
        model.e_pass = e_pass;
        model.e_islogin = e_islogin;
        model.e_sex = e_sex;
        model.e_sort = e_sort;
        // Add's boolean result becomes code 1 or 2.
        return bll.Add(model) ? 1 : 2;

    }
}
