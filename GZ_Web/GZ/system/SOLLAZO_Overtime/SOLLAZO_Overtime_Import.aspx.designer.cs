using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Import
{
    protected TextBox txtMonth;
    protected FileUpload FileUpload;
    protected Button btnUpload;
    protected HtmlForm form1;
}
