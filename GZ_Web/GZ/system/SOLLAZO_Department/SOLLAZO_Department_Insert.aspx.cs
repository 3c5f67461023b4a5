/*
 * Creates departments from a popup form. Both buttons call Save, which validates the fields and
 * adds a new model, returning 1 on success, 2 when Add fails and 3 when validation fails. Submit
 * clears the form and leaves the window open for the next entry; Close closes the window. Both ask
 * the opener to reload with 'last'.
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
public partial class GZ_system_SOLLAZO_Department_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        if (!IsPostBack)
        {
            //此处填写控件初始状态
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();
        // Result 3 needs no action here because Save has already shown its message.
        if (result == 1)
        {
            Clear();
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int result = Save();
        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 清空输入
    /// </summary>
    private void Clear()
    {
        // Only these three fields are reset; the id and date are created fresh on each Save.
        txtd_name.Text = string.Empty;
        txtd_sort.Text = string.Empty;
        txtd_note.Text = string.Empty;
    }
    /// <summary>
    /// 保存方法
    /// </summary>
    /// <returns>返回是否保存成功，1表示参数验证通过，2，表示保存操作失败，3表示参数不通过验证</returns>
    private int Save()
    {
        if (txtd_name.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "部门名称最多只能填写50个字符！当前" + txtd_name.Text.Length + "字符");
            return 3;
        }
        int tryint = 0;
        // TryParse with the default style accepts surrounding spaces, so the trimmed
        // Convert.ToInt32 below gets the same value, for example " 5 " gives 5.
        if (!int.TryParse(txtd_sort.Text, out tryint))
        {
            MessageBox.Show(this.Page, "错误！排序无效的数值格式！");
            return 3;
        }
        if (txtd_note.Text.Length > 500)
        {
            MessageBox.Show(this.Page, "备注最多只能填写500个字符！当前" + txtd_note.Text.Length + "字符");
            return 3;
        }
        string d_name = PageValidate.InputText(txtd_name.Text, 50);
        int d_sort = Convert.ToInt32(txtd_sort.Text.Trim());
        string d_note = PageValidate.InputText(txtd_note.Text, 500);

        SOLLAZO_Department_Model model = new SOLLAZO_Department_Model();
        SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
        // The id and creation time are set on the server. d_index is not set, so it keeps the
        // model's default.
        model.d_id = Guid.NewGuid();
        model.d_name = d_name;
        model.d_sort = d_sort;
        model.d_cdate = DateTime.Now;
        model.d_note = d_note;
        return bll.Add(model) ? 1 : 2;
    }
}
