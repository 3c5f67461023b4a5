/*
 * Edits one stored payroll record. On the first request, Page_Load reads the record's GUID from
 * the id query value and keeps it in ViewState under "key". It then fills each text box from the
 * loaded model, showing the employee by name while the employee GUID sits in a hidden field. On
 * submit, btnSubmit_Click checks the format of each amount box, turns blanks into zero, requires a
 * month and reloads the same record by the ViewState key. It refuses a change that would give an
 * employee a second record for one month, then copies the form values onto the model and saves it
 * through SOLLAZO_Payroll_BLL.Update.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_Model;
using GZ_BLL;
using GZ_Common;

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Edit : System.Web.UI.Page
{
    /// <summary>
    /// Runs SOLLAZO_Admin_BLL.NotLoginBack on every request, postbacks included, before any data is
    /// read. The form is filled only on the first request, so a postback keeps what the user typed
    /// instead of loading the stored values over it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        if (!IsPostBack)
        {

            if(Request["id"]!=null)
            {
                // The id is kept in ViewState because btnSubmit_Click runs on a later postback and
                // reloads the record by this key. new Guid throws a FormatException if the id is
                // not GUID text.
                this.ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Payroll_BLL bll = new SOLLAZO_Payroll_BLL();
                var model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
                #region p_gangweijintie
                txtp_gangweijintie.Text = model.p_gangweijintie.ToString();
                #endregion
                #region p_narujixiaogongzidehuogongzi
                txtp_narujixiaogongzidehuogongzi.Text = model.p_narujixiaogongzidehuogongzi.ToString();
                #endregion
                #region p_jixiaogognzi
                txtp_jixiaogognzi.Text = model.p_jixiaogognzi.ToString();
                #endregion
                #region p_bufagongzi
                txtp_bufagongzi.Text = model.p_bufagongzi.ToString();
                #endregion
                #region p_gerenjibenyiliaobaoxian
                txtp_gerenjibenyiliaobaoxian.Text = model.p_gerenjibenyiliaobaoxian.ToString();
                #endregion
                #region p_shiyedanweishiyebaoxian
                txtp_shiyedanweishiyebaoxian.Text = model.p_shiyedanweishiyebaoxian.ToString();
                #endregion
                #region p_dabingyiliaojiuzhujin
                txtp_dabingyiliaojiuzhujin.Text = model.p_dabingyiliaojiuzhujin.ToString();
                #endregion
                #region p_zhufanggongjijin
                txtp_zhufanggongjijin.Text = model.p_zhufanggongjijin.ToString();
                #endregion
                #region p_gerensuodeshuei
                txtp_gerensuodeshuei.Text = model.p_gerensuodeshuei.ToString();
                #endregion
                #region p_daikou1
                txtp_daikou1.Text = model.p_daikou1.ToString();
                #endregion
                #region p_eid
                // The visible control only shows the employee name through its Text. hfp_eid holds
                // the employee GUID, and that hidden value is what btnSubmit_Click reads back and
                // saves.
                var employeeModel = new SOLLAZO_Employee_BLL().GetModel(model.p_eid);
                ddlp_eid.Text = employeeModel.e_name;
                hfp_eid.Value = employeeModel.e_id.ToString(); 
                #endregion
                #region p_daikou2
                txtp_daikou2.Text = model.p_daikou2.ToString();
                #endregion
                #region p_yingfazongeheji
                txtp_yingfazongeheji.Text = model.p_yingfazongeheji.ToString();
                #endregion
                #region p_shifazongeheji
                txtp_shifazongeheji.Text = model.p_shifazongeheji.ToString();
                #endregion
                #region p_month
                // DateTime.MinValue means no month and is shown as an empty box. Any other value
                // is shown as yyyy-MM, the form that btnSubmit_Click expects and turns back into
                // the first day of that month.
                txtp_month.Text =  model.p_month!=DateTime.MinValue? model.p_month.ToString("yyyy-MM"):string.Empty; 
                #endregion
                #region p_yingfagongzi
                txtp_yingfagongzi.Text = model.p_yingfagongzi.ToString();
                #endregion
                #region p_gangweigongzi
                txtp_gangweigongzi.Text = model.p_gangweigongzi.ToString();
                #endregion
                #region p_xinjigongzi
                txtp_xinjigongzi.Text = model.p_xinjigongzi.ToString();
                #endregion
                #region p_gaodinggognzi
                txtp_gaodinggognzi.Text = model.p_gaodinggognzi.ToString();
                #endregion
                #region p_baoliudiqubutie
                txtp_baoliudiqubutie.Text = model.p_baoliudiqubutie.ToString();
                #endregion
                #region p_baoliudiqubutieliue
                txtp_baoliudiqubutieliue.Text = model.p_baoliudiqubutieliue.ToString();
                #endregion
                #region p_guojiajiankubianyuandiqujintie
                txtp_guojiajiankubianyuandiqujintie.Text = model.p_guojiajiankubianyuandiqujintie.ToString();
                #endregion

            }
            else
            {
                // Without an id there is no record to edit, so the page writes an error text and
                // Response.End stops the rest of the page from running and rendering.
                Response.Write("无效参数！");
                Response.End();
            }

        }
    }

    /// <summary>
    /// Order matters here. All amount boxes are format-checked first, so the Convert.ToDecimal
    /// calls further down never see text that fails to parse. The first bad box shows its message
    /// and ends the handler, and nothing is saved.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        decimal tempDecimal = 0;
        #region decimal验证
		// A blank box passes this check and is later stored as 0. Only non-blank text that
		// decimal.TryParse rejects, such as abc, stops the save. tempDecimal only receives the
		// parse result and is not read afterwards.
		if(txtp_gangweijintie.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_gangweijintie.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！岗位津贴无效的格式！");
            return;
		} 
		if(txtp_narujixiaogongzidehuogongzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_narujixiaogongzidehuogongzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！纳入绩效工资的活工资无效的格式！");
            return;
		} 
		if(txtp_jixiaogognzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_jixiaogognzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！绩效工资无效的格式！");
            return;
		} 
		if(txtp_bufagongzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_bufagongzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！补发工资无效的格式！");
            return;
		} 
		if(txtp_gerenjibenyiliaobaoxian.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_gerenjibenyiliaobaoxian.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！（个人）基本医疗保险无效的格式！");
            return;
		} 
		if(txtp_shiyedanweishiyebaoxian.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_shiyedanweishiyebaoxian.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！（个人）事业单位失业保险无效的格式！");
            return;
		} 
		if(txtp_dabingyiliaojiuzhujin.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_dabingyiliaojiuzhujin.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！（个人）大病医疗救助金无效的格式！");
            return;
		} 
		if(txtp_zhufanggongjijin.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_zhufanggongjijin.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！（个人）住房公积金无效的格式！");
            return;
		} 
		if(txtp_gerensuodeshuei.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_gerensuodeshuei.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！个人所得税无效的格式！");
            return;
		} 
		if(txtp_daikou1.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_daikou1.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！代扣1无效的格式！");
            return;
		} 
		if(txtp_daikou2.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_daikou2.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！代扣2无效的格式！");
            return;
		} 
		if(txtp_yingfazongeheji.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_yingfazongeheji.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！应发总额合计无效的格式！");
            return;
		} 
		if(txtp_shifazongeheji.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_shifazongeheji.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！实发总额合计无效的格式！");
            return;
		} 
		if(txtp_yingfagongzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_yingfagongzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！应发工资无效的格式！");
            return;
		} 
		if(txtp_gangweigongzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_gangweigongzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！岗位工资无效的格式！");
            return;
		} 
		if(txtp_xinjigongzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_xinjigongzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！薪级工资无效的格式！");
            return;
		} 
		if(txtp_gaodinggognzi.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_gaodinggognzi.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！高定工资无效的格式！");
            return;
		} 
		if(txtp_baoliudiqubutie.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_baoliudiqubutie.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！保留地区补贴无效的格式！");
            return;
		} 
		if(txtp_baoliudiqubutieliue.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_baoliudiqubutieliue.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！保留地区补贴保留额无效的格式！");
            return;
		} 
		if(txtp_guojiajiankubianyuandiqujintie.Text.Trim()!=string.Empty && !decimal.TryParse(txtp_guojiajiankubianyuandiqujintie.Text,out tempDecimal))
		{
			MessageBox.Show(this.Page,"错误！国家艰苦边远地区津贴无效的格式！");
            return;
		} 
        #endregion
        #region 字段内容
        // Each blank box becomes 0; otherwise the trimmed text is converted. For example, an input
        // of " 150.5 " gives 150.5 and an empty box gives 0.
        decimal p_gangweijintie =txtp_gangweijintie.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_gangweijintie.Text.Trim());
        decimal p_narujixiaogongzidehuogongzi =txtp_narujixiaogongzidehuogongzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_narujixiaogongzidehuogongzi.Text.Trim());
        decimal p_jixiaogognzi =txtp_jixiaogognzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_jixiaogognzi.Text.Trim());
        decimal p_bufagongzi =txtp_bufagongzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_bufagongzi.Text.Trim());
        decimal p_gerenjibenyiliaobaoxian =txtp_gerenjibenyiliaobaoxian.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_gerenjibenyiliaobaoxian.Text.Trim());
        decimal p_shiyedanweishiyebaoxian =txtp_shiyedanweishiyebaoxian.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_shiyedanweishiyebaoxian.Text.Trim());
        decimal p_dabingyiliaojiuzhujin =txtp_dabingyiliaojiuzhujin.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_dabingyiliaojiuzhujin.Text.Trim());
        decimal p_zhufanggongjijin =txtp_zhufanggongjijin.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_zhufanggongjijin.Text.Trim());
        decimal p_gerensuodeshuei =txtp_gerensuodeshuei.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_gerensuodeshuei.Text.Trim());
        decimal p_daikou1 =txtp_daikou1.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_daikou1.Text.Trim());
        // An empty hidden field yields Guid.Empty, which is then compared and saved like any other
        // employee id.
        Guid p_eid =  hfp_eid.Value.Trim() ==string.Empty ? Guid.Empty : new Guid(hfp_eid.Value);
        decimal p_daikou2 =txtp_daikou2.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_daikou2.Text.Trim());
        decimal p_yingfazongeheji =txtp_yingfazongeheji.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_yingfazongeheji.Text.Trim());
        decimal p_shifazongeheji =txtp_shifazongeheji.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_shifazongeheji.Text.Trim());
        DateTime p_month;
        // The month is required. Text in the form yyyy-MM is extended to yyyy-MM-01 00:00:00, so
        // each record's month is pinned to the first day at midnight, and the equality check below
        // relies on that when comparing months. Blank or unparsable text stops the save.
        if (txtp_month.Text.Trim()==string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00", txtp_month.Text), out p_month))
        {
            MessageBox.Show(this.Page,"错误！月份无效的格式！");
            return;
        }
        decimal p_yingfagongzi =txtp_yingfagongzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_yingfagongzi.Text.Trim());
        decimal p_gangweigongzi =txtp_gangweigongzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_gangweigongzi.Text.Trim());
        decimal p_xinjigongzi =txtp_xinjigongzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_xinjigongzi.Text.Trim());
        decimal p_gaodinggognzi =txtp_gaodinggognzi.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_gaodinggognzi.Text.Trim());
        decimal p_baoliudiqubutie =txtp_baoliudiqubutie.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_baoliudiqubutie.Text.Trim());
        decimal p_baoliudiqubutieliue =txtp_baoliudiqubutieliue.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_baoliudiqubutieliue.Text.Trim());
        decimal p_guojiajiankubianyuandiqujintie =txtp_guojiajiankubianyuandiqujintie.Text.Trim()==string.Empty ? 0 : Convert.ToDecimal(txtp_guojiajiankubianyuandiqujintie.Text.Trim());
        #endregion

        SOLLAZO_Payroll_BLL bll = new SOLLAZO_Payroll_BLL();
        // The record is reloaded rather than built fresh, so model properties this form does not
        // set keep their stored values when Update writes the model back.
        var model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        #region 是否存在指定月份工资记录
        
        // The duplicate check runs only when the employee or the month changed. Skipping it when
        // both are unchanged avoids checking the record against its own employee and month, which
        // would block an ordinary edit of amounts.
        if(model.p_eid != p_eid || model.p_month != p_month)
        {
            var isExistMonth = bll.isExistMonthPayroll(p_eid, p_month);
            if (isExistMonth)
            {
                // The save is refused and the form is left as entered, so the user can pick
                // another month or employee and submit again.
                MessageBox.Show(this.Page,"错误！ 已该月份 该会员已存在工资信息！");
                return;
            }
        }
        #endregion
        // Every edited field is copied onto the loaded model, including the employee and month
        // that passed the duplicate check above.
        model.p_gangweijintie=p_gangweijintie;
        model.p_narujixiaogongzidehuogongzi=p_narujixiaogongzidehuogongzi;
        model.p_jixiaogognzi=p_jixiaogognzi;
        model.p_bufagongzi=p_bufagongzi;
        model.p_gerenjibenyiliaobaoxian=p_gerenjibenyiliaobaoxian;
        model.p_shiyedanweishiyebaoxian=p_shiyedanweishiyebaoxian;
        model.p_dabingyiliaojiuzhujin=p_dabingyiliaojiuzhujin;
        model.p_zhufanggongjijin=p_zhufanggongjijin;
        model.p_gerensuodeshuei=p_gerensuodeshuei;
        model.p_daikou1=p_daikou1;
        model.p_eid=p_eid;
        model.p_daikou2=p_daikou2;
        model.p_yingfazongeheji=p_yingfazongeheji;
        model.p_shifazongeheji=p_shifazongeheji;
        model.p_month=p_month;
        model.p_yingfagongzi=p_yingfagongzi;
        model.p_gangweigongzi=p_gangweigongzi;
        model.p_xinjigongzi=p_xinjigongzi;
        model.p_gaodinggognzi=p_gaodinggognzi;
        model.p_baoliudiqubutie=p_baoliudiqubutie;
        model.p_baoliudiqubutieliue=p_baoliudiqubutieliue;
        model.p_guojiajiankubianyuandiqujintie=p_guojiajiankubianyuandiqujintie;
        // The result of Update decides the reply. True sends script that closes this window and
        // calls reload on the window that opened it; false shows a save-failed message and leaves
        // the form as entered.
        bool isSave = bll.Update(model);
        if (isSave)
        {
            //无错误了
            //返回父窗口信息
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }

    }
}
