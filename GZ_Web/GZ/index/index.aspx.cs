/*
 * Picks the start page and the visible menu panels for the logged-in account once the NotLoginBack
 * call has run. The account is loaded by the Guid from GetLoginKey, and its a_name decides
 * DefaultUrl and which of Panel1 to Panel4 are hidden. Any other a_name keeps all panels and
 * starts on the employee page.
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
using GZ_Model;

public class MAA_system_index_index : System.Web.UI.Page
{
    protected Label labFont;
    protected Panel Panel1;
    protected Panel Panel2;
    protected Panel Panel3;
    protected Panel Panel4;

    public string DefaultUrl = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        // new Guid throws a FormatException if the login key is not a Guid string.
        SOLLAZO_Admin_Model am = new SOLLAZO_Admin_BLL().GetModel(new Guid(SOLLAZO_Admin_BLL.GetLoginKey()));
        if (am.a_name == "工资管理员")
        {
            DefaultUrl = this.ResolveUrl("~/GZ/system/SOLLAZO_Payroll/SOLLAZO_Payroll.aspx");
            Panel1.Visible = false;
            Panel2.Visible = false;
            Panel4.Visible = false;
        }
        else if (am.a_name == "加班费管理员")
        {
            DefaultUrl = this.ResolveUrl("~/GZ/system/SOLLAZO_Overtime/SOLLAZO_Overtime.aspx");
            Panel1.Visible = false;
            Panel2.Visible = false;
            Panel3.Visible = false;
        }
        else
        {
            DefaultUrl = this.ResolveUrl("~/GZ/system/SOLLAZO_Employee/SOLLAZO_Employee.aspx");
        }

    }
}
