/*
 * Edits one existing department in a popup. The first request needs an id, keeps it in ViewState
 * under key, loads that record and fills three text boxes; without an id it writes an error and
 * ends. Submit validates the input, reloads the record by the stored key, overwrites name, sort
 * and note, and calls Update. On success it closes the window and reloads the opener.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_Common;
using GZ_Model;
using GZ_DAL;
using GZ_BLL;
using GZ_DBUtility;

public partial class GZ_system_SOLLAZO_Department_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        if (!IsPostBack)
        {
            //此处填写控件初始状态
            if (Request["id"] != null)
            {
                // ViewState carries the key across postbacks, and btnSubmit_Click reads it from
                // there instead of from the query string.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
                // new Guid throws FormatException on a malformed id.
                SOLLAZO_Department_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

                // Null name or note is shown as an empty box.
                txtd_name.Text = model.d_name == null ? string.Empty : model.d_name.ToString();
                txtd_sort.Text = model.d_sort.ToString();
                txtd_note.Text = model.d_note == null ? string.Empty : model.d_note.ToString();
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();//阻止输出ASPX页面
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //此处添加保存代码，用以保存表单数据
        if (txtd_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "部门名称最多只能填写50个字符！当前" + txtd_name.Text.Length + "字符");
            return;
        }
        int tryint = 0;
        // TryParse rejects text such as "1a" or values outside the int range, so the later
        // int.Parse cannot throw.
        if (!int.TryParse(txtd_sort.Text, out tryint))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return;
        }
        if (txtd_note.Text.Length > 500)
        {
            MessageBox.Show(this.Page, "备注最多只能填写500个字符！当前" + txtd_note.Text.Length + "字符");
            return;
        }
        string d_name = PageValidate.InputText(txtd_name.Text, 50);
        int d_sort = int.Parse(txtd_sort.Text);
        string d_note = PageValidate.InputText(txtd_note.Text, 500);
        SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
        // The stored record is reloaded so only the three edited fields change; d_id, d_cdate and
        // d_index keep their saved values.
        SOLLAZO_Department_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        model.d_name = d_name;
        model.d_sort = d_sort;
        model.d_note = d_note;
        bool flag = bll.Update(model);
        if (flag)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
