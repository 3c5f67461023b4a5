using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class GZ_system_SOLLAZO_Department_Edit
{
    protected TextBox txtd_name;
    protected TextBox txtd_sort;
    protected TextBox txtd_note;
    protected Button btnSubmit;
    protected HtmlForm form1;
}
