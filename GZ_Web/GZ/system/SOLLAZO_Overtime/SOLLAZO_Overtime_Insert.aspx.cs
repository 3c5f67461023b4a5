/*
 * Creates a new overtime record from a form, and Save reports the outcome as a small integer. Save
 * returns 1 when the record was added and 2 when the business layer's Add reported failure. It
 * returns 3 when input was rejected, in which case a message has already been shown.
 * btnSubmit_Click clears the form after a successful save and refreshes the opener, so another
 * record can be entered. btnClose_Click closes the popup instead. Both leave result 3 to the
 * message Save displayed.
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

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //调用用户登录状态检测
        SOLLAZO_Admin_BLL.NotLoginBack();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int saveResult = Save();

        // Clearing only after a successful save keeps the user's input when validation or the save
        // failed.
        if (saveResult == 1)
        {
            Clear();
            // The opener's reload is called with 'last', and this window stays open for the next
            // entry.
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (saveResult == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int saveResult = Save();

        if (saveResult == 1)
        {
            // Same save path as btnSubmit_Click, but on success the popup closes instead of
            // clearing the form.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (saveResult == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }


    /// <summary>
    /// Resets every input box, including the visible employee name. hfo_eid keeps its value, but
    /// Save ignores it whenever the name box is blank.
    /// </summary>
    private void Clear()
    {
        txto_kaoqingbeizhu.Text = string.Empty;
        txto_heji.Text = string.Empty;
        txto_by1.Text = string.Empty;
        txto_by2.Text = string.Empty;
        txto_by3.Text = string.Empty;
        txto_month.Text = string.Empty;
        ddlo_eid.Text = string.Empty;
        txto_zhiwujintie.Text = string.Empty;
        txto_xingzheng.Text = string.Empty;
        txto_keshijiegou.Text = string.Empty;
        txto_caokeshifei.Text = string.Empty;
        txto_zaodufei.Text = string.Empty;
        txto_wanzixi.Text = string.Empty;
        txto_kaoqing.Text = string.Empty;
    }






    /// <summary>
    /// The checks run in a fixed order and stop at the first failure. The month is checked only
    /// after all length and numeric checks have passed.
    /// </summary>
    private int Save()
    {

        //字符串长度验证
        if (txto_kaoqingbeizhu.Text.Length > 100)
        {
            // The length is measured on the raw text, so spaces count toward the 100-character
            // limit.
            MessageBox.Show(this.Page, "考勤备注（文本）最多只能填写100个字符！当前" + txto_kaoqingbeizhu.Text.Length + "字符");
            return 3;
        }

        //数字验证
        decimal tryParseDecimal = 0;


        // A blank numeric field skips the parse here and becomes 0 below. Only non-blank text has
        // to parse.
        if (txto_heji.Text.Trim() != string.Empty && !decimal.TryParse(txto_heji.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！合计无效的格式！");
            return 3;
        }


        if (txto_by1.Text.Trim() != string.Empty && !decimal.TryParse(txto_by1.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！备用字段1（数值）无效的格式！");
            return 3;
        }


        if (txto_by2.Text.Trim() != string.Empty && !decimal.TryParse(txto_by2.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！备用字段2（数值）无效的格式！");
            return 3;
        }



        //字符串长度验证
        if (txto_by3.Text.Length > 50)
        {
            // The same raw-length rule applies to the third spare text field, with a limit of 50.
            MessageBox.Show(this.Page, "备用字段3（文本）最多只能填写50个字符！当前" + txto_by3.Text.Length + "字符");
            return 3;
        }


        if (txto_zhiwujintie.Text.Trim() != string.Empty && !decimal.TryParse(txto_zhiwujintie.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！职务津贴无效的格式！");
            return 3;
        }


        if (txto_xingzheng.Text.Trim() != string.Empty && !decimal.TryParse(txto_xingzheng.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！行政无效的格式！");
            return 3;
        }


        if (txto_keshijiegou.Text.Trim() != string.Empty && !decimal.TryParse(txto_keshijiegou.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！课时结构费无效的格式！");
            return 3;
        }


        if (txto_caokeshifei.Text.Trim() != string.Empty && !decimal.TryParse(txto_caokeshifei.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！超课时费无效的格式！");
            return 3;
        }


        if (txto_zaodufei.Text.Trim() != string.Empty && !decimal.TryParse(txto_zaodufei.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！早读费无效的格式！");
            return 3;
        }


        if (txto_wanzixi.Text.Trim() != string.Empty && !decimal.TryParse(txto_wanzixi.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！晚自习费无效的格式！");
            return 3;
        }


        if (txto_kaoqing.Text.Trim() != string.Empty && !decimal.TryParse(txto_kaoqing.Text, out tryParseDecimal))
        {
            MessageBox.Show(this.Page, "错误！考勤无效的格式！");
            return 3;
        }







        // InputText is given the same maximum lengths the checks above enforced.
        string o_kaoqingbeizhu = PageValidate.InputText(txto_kaoqingbeizhu.Text, 100);
        decimal o_heji = txto_heji.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_heji.Text.Trim());
        decimal o_by1 = txto_by1.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_by1.Text.Trim());
        decimal o_by2 = txto_by2.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_by2.Text.Trim());
        string o_by3 = PageValidate.InputText(txto_by3.Text, 50);
        DateTime o_month;
        // The box is expected to hold yyyy-MM. Appending "-01 00:00:00" gives the first day of
        // that month at midnight, and a blank or unparsable month returns 3.
        if (txto_month.Text.Trim() == string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00", txto_month.Text), out o_month))
        {
            MessageBox.Show(this.Page, "错误！月份无效的格式！");
            return 3;
        }
        // The creation time is set only here. The edit page leaves it unchanged.
        DateTime o_cdate = DateTime.Now;
        // A blank employee name saves Guid.Empty. Otherwise the GUID comes from the hidden field
        // hfo_eid, not from the name.
        Guid o_eid = ddlo_eid.Text.Trim() == string.Empty ? Guid.Empty : new Guid(hfo_eid.Value.Trim());
        decimal o_zhiwujintie = txto_zhiwujintie.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_zhiwujintie.Text.Trim());
        decimal o_xingzheng = txto_xingzheng.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_xingzheng.Text.Trim());
        decimal o_keshijiegou = txto_keshijiegou.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_keshijiegou.Text.Trim());
        decimal o_caokeshifei = txto_caokeshifei.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_caokeshifei.Text.Trim());
        decimal o_zaodufei = txto_zaodufei.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_zaodufei.Text.Trim());
        decimal o_wanzixi = txto_wanzixi.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_wanzixi.Text.Trim());
        decimal o_kaoqing = txto_kaoqing.Text.Trim() == string.Empty ? 0 : Convert.ToDecimal(txto_kaoqing.Text.Trim());


        GZ_Model.SOLLAZO_Overtime_Model model = new GZ_Model.SOLLAZO_Overtime_Model();
        GZ_BLL.SOLLAZO_Overtime_BLL bll = new GZ_BLL.SOLLAZO_Overtime_BLL();
        // A new GUID key is generated for each record saved.
        model.o_id = Guid.NewGuid();
        model.o_kaoqingbeizhu = o_kaoqingbeizhu;
        model.o_heji = o_heji;
        model.o_by1 = o_by1;
        model.o_by2 = o_by2;
        model.o_by3 = o_by3;
        model.o_month = o_month;
        model.o_cdate = o_cdate;
        model.o_eid = o_eid;
        model.o_zhiwujintie = o_zhiwujintie;
        model.o_xingzheng = o_xingzheng;
        model.o_keshijiegou = o_keshijiegou;
        model.o_caokeshifei = o_caokeshifei;
        model.o_zaodufei = o_zaodufei;
        model.o_wanzixi = o_wanzixi;
        model.o_kaoqing = o_kaoqing;


        bool result = bll.Add(model);

        // true maps to 1 and false to 2. Only the checks above return 3.
        return result ? 1 : 2;
    }

}
