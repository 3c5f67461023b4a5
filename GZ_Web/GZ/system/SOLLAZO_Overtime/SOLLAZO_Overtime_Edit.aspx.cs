/*
 * Loads one overtime record, chosen by the GUID in the id query parameter, into the form on the
 * first request, and writes the edited values back when the form is submitted. The key is kept in
 * ViewState between the first load and the postback. btnSubmit_Click re-reads the current record
 * by that key, overwrites the form's fields on it and calls Update. The employee's name is shown
 * in ddlo_eid, while its GUID goes in the hidden field hfo_eid, which is the value the save reads.
 * On success the popup closes and tells its opener window to reload.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_BLL;
using GZ_Model;
using GZ_Common;

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //调用用户登录状态检测
        SOLLAZO_Admin_BLL.NotLoginBack();

        // Controls are filled only on the first request, so a postback does not overwrite the
        // user's edits with the stored values.
        if (!IsPostBack)
        {
            //Request["id"]指的是主键
            if (Request["id"] != null)
            {
                // Kept in ViewState so the submit handler, which runs on a postback, can find the
                // same record.
                ViewState["key"] = Request["id"].ToString();
                SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();
                // new Guid throws a FormatException when id is not a well-formed GUID string.
                SOLLAZO_Overtime_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
                txto_kaoqingbeizhu.Text = model.o_kaoqingbeizhu != null ? model.o_kaoqingbeizhu.ToString() : string.Empty;
                txto_heji.Text = model.o_heji.ToString();
                txto_by1.Text = model.o_by1.ToString();
                txto_by2.Text = model.o_by2.ToString();
                txto_by3.Text = model.o_by3.ToString();
                // A month equal to DateTime.MinValue is shown as blank. Any other month is shown
                // as yyyy-MM, the form the save parses back.
                txto_month.Text = model.o_month != DateTime.MinValue ? model.o_month.ToString("yyyy-MM") : string.Empty;
                SOLLAZO_Employee_BLL ebll = new SOLLAZO_Employee_BLL();
                // The employee is looked up by the record's o_eid to get both the display name and
                // the id.
                SOLLAZO_Employee_Model emodel = ebll.GetModel(model.o_eid);
                ddlo_eid.Text = emodel.e_name;
                // The hidden field carries the employee GUID that btnSubmit_Click reads. The
                // visible control only shows the name.
                hfo_eid.Value = emodel.e_id.ToString();
                txto_zhiwujintie.Text = model.o_zhiwujintie.ToString();
                txto_xingzheng.Text = model.o_xingzheng.ToString();
                txto_keshijiegou.Text = model.o_keshijiegou.ToString();
                txto_caokeshifei.Text = model.o_caokeshifei.ToString();
                txto_zaodufei.Text = model.o_zaodufei.ToString();
                txto_wanzixi.Text = model.o_wanzixi.ToString();
                txto_kaoqing.Text = model.o_kaoqing.ToString();

            }
            else
            {
                // Without an id there is nothing to edit, so the page writes a message and ends
                // the response.
                Response.Write("无效参数！");
                Response.End();
            }
        }

    }
    /// <summary>
    /// The checks run in field order. Each failure shows a message and returns, so only the first
    /// problem is reported and nothing is saved.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //字符串长度验证
        if (txto_kaoqingbeizhu.Text.Length > 100)
        {
            // The length is measured on the raw text before trimming, so leading and trailing
            // spaces count toward the 100-character limit.
            MessageBox.Show(this.Page, "考勤备注（文本）最多只能填写100个字符！当前" + txto_kaoqingbeizhu.Text.Length + "字符");
            return;
        }




        //数字验证
        decimal tryParseDecimal = 0;


        // A blank numeric box passes these checks and is saved as 0.
        if (txto_heji.Text.Trim() != string.Empty && !decimal.TryParse(txto_heji.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！合计无效的格式！");
            return;
        }


        if (txto_by1.Text.Trim() != string.Empty && !decimal.TryParse(txto_by1.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！备用字段1（数值）无效的格式！");
            return;
        }


        if (txto_by2.Text.Trim() != string.Empty && !decimal.TryParse(txto_by2.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！备用字段2（数值）无效的格式！");
            return;
        }

        //字符串长度验证

        if (txto_by3.Text.Length > 50)
        {
            // The same raw-length rule applies to the third spare text field, with a limit of 50.
            MessageBox.Show(this.Page, "备用字段3（文本）最多只能填写50个字符！当前" + txto_by3.Text.Length + "字符");
            return;
        }
        if (txto_zhiwujintie.Text.Trim() != string.Empty && !decimal.TryParse(txto_zhiwujintie.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！职务津贴无效的格式！");
            return;
        }
        if (txto_xingzheng.Text.Trim() != string.Empty && !decimal.TryParse(txto_xingzheng.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！行政无效的格式！");
            return;
        }
        if (txto_keshijiegou.Text.Trim() != string.Empty && !decimal.TryParse(txto_keshijiegou.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！课时结构费无效的格式！");
            return;
        }
        if (txto_caokeshifei.Text.Trim() != string.Empty && !decimal.TryParse(txto_caokeshifei.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！超课时费无效的格式！");
            return;
        }
        if (txto_zaodufei.Text.Trim() != string.Empty && !decimal.TryParse(txto_zaodufei.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！早读费无效的格式！");
            return;
        }
        if (txto_wanzixi.Text.Trim() != string.Empty && !decimal.TryParse(txto_wanzixi.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！晚自习费无效的格式！");
            return;
        }
        if (txto_kaoqing.Text.Trim() != string.Empty && !decimal.TryParse(txto_kaoqing.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！考勤无效的格式！");
            return;
        }




        // The Convert.ToDecimal calls below depend on the TryParse checks above having passed.
        // InputText is given the same limits those checks enforced.
        string o_kaoqingbeizhu = PageValidate.InputText(txto_kaoqingbeizhu.Text, 100);
        decimal o_heji = txto_heji.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_heji.Text.Trim());
        decimal o_by1 = txto_by1.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_by1.Text.Trim());
        decimal o_by2 = txto_by2.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_by2.Text.Trim());
        string o_by3 = PageValidate.InputText(txto_by3.Text, 50);
        DateTime o_month;
        // The box is expected to hold yyyy-MM. Appending "-01 00:00:00" makes it the first day of
        // that month at midnight. A blank or unparsable month stops the save here, after all the
        // other checks have passed.
        if (txto_month.Text.Trim() == string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00", txto_month.Text), out o_month))
        {
            MessageBox.Show(this.Page, "错误！月份无效的格式！");
            return;
        }
        // The employee id comes from the hidden field, not from the displayed name.
        Guid o_eid = new Guid(hfo_eid.Value.Trim());
        decimal o_zhiwujintie = txto_zhiwujintie.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_zhiwujintie.Text.Trim());
        decimal o_xingzheng = txto_xingzheng.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_xingzheng.Text.Trim());
        decimal o_keshijiegou = txto_keshijiegou.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_keshijiegou.Text.Trim());
        decimal o_caokeshifei = txto_caokeshifei.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_caokeshifei.Text.Trim());
        decimal o_zaodufei = txto_zaodufei.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_zaodufei.Text.Trim());
        decimal o_wanzixi = txto_wanzixi.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_wanzixi.Text.Trim());
        decimal o_kaoqing = txto_kaoqing.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_kaoqing.Text.Trim());

        SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();
        // The record is re-read by the ViewState key, so fields this form does not touch, such as
        // o_cdate and o_importKey, keep their stored values.
        SOLLAZO_Overtime_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));
        model.o_kaoqingbeizhu = o_kaoqingbeizhu;
        model.o_heji = o_heji;
        model.o_by1 = o_by1;
        model.o_by2 = o_by2;
        model.o_by3 = o_by3;
        model.o_month = o_month;
        model.o_eid = o_eid;
        model.o_zhiwujintie = o_zhiwujintie;
        model.o_xingzheng = o_xingzheng;
        model.o_keshijiegou = o_keshijiegou;
        model.o_caokeshifei = o_caokeshifei;
        model.o_zaodufei = o_zaodufei;
        model.o_wanzixi = o_wanzixi;
        model.o_kaoqing = o_kaoqing;
        bool result = bll.Update(model);

        if (result == true)
        {
            // On success the script closes this popup and calls reload on the window that opened
            // it.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }
}
