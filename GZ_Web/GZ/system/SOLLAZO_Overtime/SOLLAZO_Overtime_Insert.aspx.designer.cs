using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Insert
{
    protected TextBox ddlo_eid;
    protected HiddenField hfo_eid;
    protected TextBox txto_month;
    protected TextBox txto_zhiwujintie;
    protected TextBox txto_xingzheng;
    protected TextBox txto_keshijiegou;
    protected TextBox txto_caokeshifei;
    protected TextBox txto_zaodufei;
    protected TextBox txto_wanzixi;
    protected TextBox txto_kaoqing;
    protected TextBox txto_kaoqingbeizhu;
    protected TextBox txto_heji;
    protected TextBox txto_by1;
    protected TextBox txto_by2;
    protected TextBox txto_by3;
    protected Button btnSubmit;
    protected Button btnClose;
    protected HtmlForm form1;
}
