using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Import
{
    protected TextBox txtMonth;
    protected FileUpload FileUpload;
    protected CheckBox cbNewAdd;
    protected Button btnUpload;
    protected HtmlForm form1;
}
