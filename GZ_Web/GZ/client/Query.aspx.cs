/*
 * Shows the signed-in employee's payroll and overtime records for one chosen month. Page_Load runs
 * the login check on every request. The query button's handler turns the month text into the first
 * day of that month, then looks up payroll and overtime separately using the session's login key.
 * Each section swaps between its data panel and an empty-state panel, so one section can show data
 * while the other reports nothing.
 */
using GZ_BLL;
using System;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class GZ_client_Query : Page, IRequiresSessionState
{
    /// <summary>
    /// Each data panel is paired with an empty-state panel, and every query that gets past the
    /// month check makes exactly one of each pair visible.
    /// </summary>
    protected Panel PanelOvertime;
    protected Panel PanelOvertimeEmpty;
    protected Panel PanelPayroll;
    protected Panel PanelPayrollEmpty;
    /// <summary>
    /// These labels carry the no-data message, which echoes the month text as typed.
    /// </summary>
    protected Label labOvertime;
    protected Label labPayroll;
    protected HtmlForm form1;
    /// <summary>
    /// These text boxes receive the employee's name, looked up from each record's employee id.
    /// </summary>
    protected TextBox ddlo_eid;
    protected TextBox ddlp_eid;
    /// <summary>
    /// Overtime fields, each filled from the matching property of the month's overtime record.
    /// </summary>
    protected TextBox txto_by1;
    protected TextBox txto_by2;
    protected TextBox txto_by3;
    protected TextBox txto_caokeshifei;
    protected TextBox txto_heji;
    protected TextBox txto_kaoqing;
    protected TextBox txto_kaoqingbeizhu;
    protected TextBox txto_keshijiegou;
    protected TextBox txto_month;
    protected TextBox txto_wanzixi;
    protected TextBox txto_xingzheng;
    protected TextBox txto_zaodufei;
    protected TextBox txto_zhiwujintie;
    /// <summary>
    /// Payroll fields, each filled from the matching property of the month's payroll record.
    /// </summary>
    protected TextBox txtp_baoliudiqubutie;
    protected TextBox txtp_baoliudiqubutieliue;
    protected TextBox txtp_bufagongzi;
    protected TextBox txtp_dabingyiliaojiuzhujin;
    protected TextBox txtp_daikou1;
    protected TextBox txtp_daikou2;
    protected TextBox txtp_gaodinggognzi;
    protected TextBox txtp_gangweigongzi;
    protected TextBox txtp_gangweijintie;
    protected TextBox txtp_gerenjibenyiliaobaoxian;
    protected TextBox txtp_gerensuodeshuei;
    protected TextBox txtp_guojiajiankubianyuandiqujintie;
    protected TextBox txtp_jixiaogognzi;
    protected TextBox txtp_month;
    protected TextBox txtp_narujixiaogongzidehuogongzi;
    protected TextBox txtp_shifazongeheji;
    protected TextBox txtp_shiyedanweishiyebaoxian;
    protected TextBox txtp_xinjigongzi;
    protected TextBox txtp_yingfagongzi;
    protected TextBox txtp_yingfazongeheji;
    protected TextBox txtp_zhufanggongjijin;
    /// <summary>
    /// The month typed by the user, expected as year and month in the form yyyy-MM.
    /// </summary>
    protected TextBox txtMonth;
    protected Button txtQuery;

    /// <summary>
    /// Page_Load runs before any click handler, so the query code only executes after the business
    /// layer's login check has run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Employee_BLL.NotLoginBack();
    }

    protected void txtQuery_Click(object sender, EventArgs e)
    {
        // The login key is parsed as a Guid. The Guid constructor throws if the key text is not a
        // valid GUID.
        Guid key = new Guid(SOLLAZO_Employee_BLL.GetLoginKey());
        DateTime time;
        // The input gets "-01 00:00:00" appended, so a yyyy-MM value parses to midnight on the
        // first day of that month. Blank or unparsable input shows an error and returns before
        // either lookup.
        if (this.txtMonth.Text.Trim() == string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00", this.txtMonth.Text.Trim()), out time))
        {
            GZ_Common.MessageBox.Show(this, "错误！月份无效的格式！");
            return;
        }
        SOLLAZO_Payroll_BLL payrollBll = new SOLLAZO_Payroll_BLL();
        // A null result means no payroll record exists for this employee and month.
        GZ_Model.SOLLAZO_Payroll_Model monthModel = payrollBll.GetMonthModel(key, time);
        SOLLAZO_Employee_BLL employeeBll;
        if (monthModel == null)
        {
            this.PanelPayrollEmpty.Visible = true;
            this.PanelPayroll.Visible = false;
            this.labPayroll.Text = string.Format("{0} 没有对应的工资信息", this.txtMonth.Text);
        }
        else
        {
            this.PanelPayrollEmpty.Visible = false;
            this.PanelPayroll.Visible = true;
            this.txtp_gangweijintie.Text = monthModel.p_gangweijintie.ToString();
            this.txtp_narujixiaogongzidehuogongzi.Text = monthModel.p_narujixiaogongzidehuogongzi.ToString();
            this.txtp_jixiaogognzi.Text = monthModel.p_jixiaogognzi.ToString();
            this.txtp_bufagongzi.Text = monthModel.p_bufagongzi.ToString();
            this.txtp_gerenjibenyiliaobaoxian.Text = monthModel.p_gerenjibenyiliaobaoxian.ToString();
            this.txtp_shiyedanweishiyebaoxian.Text = monthModel.p_shiyedanweishiyebaoxian.ToString();
            this.txtp_dabingyiliaojiuzhujin.Text = monthModel.p_dabingyiliaojiuzhujin.ToString();
            this.txtp_zhufanggongjijin.Text = monthModel.p_zhufanggongjijin.ToString();
            this.txtp_gerensuodeshuei.Text = monthModel.p_gerensuodeshuei.ToString();
            this.txtp_daikou1.Text = monthModel.p_daikou1.ToString();
            employeeBll = new SOLLAZO_Employee_BLL();
            // The employee name is fetched by the payroll record's own employee id rather than
            // reused from the login key.
            GZ_Model.SOLLAZO_Employee_Model payrollEmployee = employeeBll.GetModel(monthModel.p_eid);
            this.ddlp_eid.Text = payrollEmployee.e_name;
            this.txtp_daikou2.Text = monthModel.p_daikou2.ToString();
            this.txtp_yingfazongeheji.Text = monthModel.p_yingfazongeheji.ToString();
            this.txtp_shifazongeheji.Text = monthModel.p_shifazongeheji.ToString();
            // DateTime.MinValue is treated as an unset month and shown blank; otherwise only the
            // year and month are shown.
            this.txtp_month.Text = (monthModel.p_month != DateTime.MinValue) ? monthModel.p_month.ToString("yyyy-MM") : string.Empty;
            this.txtp_yingfagongzi.Text = monthModel.p_yingfagongzi.ToString();
            this.txtp_gangweigongzi.Text = monthModel.p_gangweigongzi.ToString();
            this.txtp_xinjigongzi.Text = monthModel.p_xinjigongzi.ToString();
            this.txtp_gaodinggognzi.Text = monthModel.p_gaodinggognzi.ToString();
            this.txtp_baoliudiqubutie.Text = monthModel.p_baoliudiqubutie.ToString();
            this.txtp_baoliudiqubutieliue.Text = monthModel.p_baoliudiqubutieliue.ToString();
            this.txtp_guojiajiankubianyuandiqujintie.Text = monthModel.p_guojiajiankubianyuandiqujintie.ToString();
        }
        // The overtime lookup runs whatever the payroll outcome, using the same key and month.
        SOLLAZO_Overtime_BLL overtimeBll = new SOLLAZO_Overtime_BLL();
        GZ_Model.SOLLAZO_Overtime_Model overtimeModel = overtimeBll.GetMonthModel(key, time);
        if (overtimeModel == null)
        {
            this.PanelOvertimeEmpty.Visible = true;
            this.PanelOvertime.Visible = false;
            this.labOvertime.Text = string.Format("{0} 没有对应的加班信息", this.txtMonth.Text);
        }
        else
        {
            this.PanelOvertimeEmpty.Visible = false;
            this.PanelOvertime.Visible = true;
            // The remark may be null, so it falls back to an empty string; the numeric fields are
            // converted directly.
            this.txto_kaoqingbeizhu.Text = (overtimeModel.o_kaoqingbeizhu != null) ? overtimeModel.o_kaoqingbeizhu.ToString() : string.Empty;
            this.txto_heji.Text = overtimeModel.o_heji.ToString();
            this.txto_by1.Text = overtimeModel.o_by1.ToString();
            this.txto_by2.Text = overtimeModel.o_by2.ToString();
            this.txto_by3.Text = overtimeModel.o_by3.ToString();
            // Same unset-month rule as the payroll section.
            this.txto_month.Text = (overtimeModel.o_month != DateTime.MinValue) ? overtimeModel.o_month.ToString("yyyy-MM") : string.Empty;
            employeeBll = new SOLLAZO_Employee_BLL();
            GZ_Model.SOLLAZO_Employee_Model overtimeEmployee = employeeBll.GetModel(overtimeModel.o_eid);
            this.ddlo_eid.Text = overtimeEmployee.e_name;
            this.txto_zhiwujintie.Text = overtimeModel.o_zhiwujintie.ToString();
            this.txto_xingzheng.Text = overtimeModel.o_xingzheng.ToString();
            this.txto_keshijiegou.Text = overtimeModel.o_keshijiegou.ToString();
            this.txto_caokeshifei.Text = overtimeModel.o_caokeshifei.ToString();
            this.txto_zaodufei.Text = overtimeModel.o_zaodufei.ToString();
            this.txto_wanzixi.Text = overtimeModel.o_wanzixi.ToString();
            this.txto_kaoqing.Text = overtimeModel.o_kaoqing.ToString();
        }
    }
}
