using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Insert
{
    protected DropDownList ddle_did;
    protected TextBox txte_name;
    protected TextBox txte_number;
    protected TextBox txte_user;
    protected TextBox txte_pass;
    protected CheckBox chke_islogin;
    protected DropDownList txte_sex;
    protected TextBox txte_note;
    protected Button btnSubmit;
    protected Button btnClose;
    protected HtmlForm form1;
}
