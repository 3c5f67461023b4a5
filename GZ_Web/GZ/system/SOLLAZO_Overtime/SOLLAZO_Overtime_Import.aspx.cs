/*
 * Reads an uploaded Excel sheet into a DataTable and inserts one overtime record per row inside a
 * single SQL transaction, so either every row is saved or none is. VString and VDecimal validate
 * each row and report bad input through OutError, which throws. The catch block rolls back and
 * shows either that message or a generic message naming the row. All rows of one upload share a
 * fresh import key and the month typed into txtMonth. After commit, the opener window is told to
 * reload using that key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using GZ_BLL;
using System.Data.SqlClient;
using GZ_Model;
using GZ_DBUtility;
using GZ_Common;

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Import : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        //调用用户登录状态检测
        SOLLAZO_Admin_BLL.NotLoginBack();

    }

    /// <summary>
    /// Set only by OutError, so the catch block can tell a validation message it should show as-is
    /// from an unexpected failure.
    /// </summary>
    bool isMyError = false;

    /// <summary>
    /// 导入表格文件 到临时表
    /// </summary>
    /// <param name="excelFile"></param>
    private void ImportExcel(HttpPostedFile excelFile)
    {
        // An empty upload is refused before any parsing starts.
        if (excelFile.ContentLength == 0)
        {
            MessageBox.Show(this, "该文件没有任何内容可读取，或数据被拦截无法读取！");
            return;
        }



        // Rejects files of more than 4 MB.
        if (excelFile.ContentLength > 4 * 1024 * 1024)
        {
            MessageBox.Show(this, "最大只能上传4M的EXCAL文件！");
            return;
        }

        // The row loop reads cells by header text, so each expected header must exist. A missing
        // column makes the DataRow indexer throw, and that is reported as a generic row failure.
        DataTable dtExcel = NewNPOI.RenderDataTableFromExcel(excelFile.InputStream, 0, 1);//npoi助手类



        if (dtExcel.Rows.Count == 0)
        {
            MessageBox.Show(this, string.Format("错误 EXCAL中没有可读取的信息 ！"));
            return;
        }

        SqlTransaction tran = null;

        // The using block disposes the connection on every exit, including the early return for a
        // bad month.
        using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
        {
            conn.Open();
            tran = conn.BeginTransaction();

            // line counts data rows from 1 and is the number shown in error messages. It is
            // declared outside the try because the catch block reads it.
            int line = 0;


            // One key is generated per upload and stamped on every row, so the opener can find
            // this batch.
            string importKey = Guid.NewGuid().ToString();

            SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();
            SOLLAZO_Employee_BLL employeeBLL = new SOLLAZO_Employee_BLL();
            DateTime date;
            // For yyyy-MM input the parsed date is the first of that month at midnight. Every
            // imported row receives this date.
            if (txtMonth.Text.Trim() == string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00 ", txtMonth.Text), out date))
            {
                MessageBox.Show(this, "错误！月份无效的格式！");
                return;
            }

            try
            {
                foreach (DataRow dtRow in dtExcel.Rows)
                {

                    GZ_Model.SOLLAZO_Overtime_Model model = new GZ_Model.SOLLAZO_Overtime_Model();
                    model.o_id = Guid.NewGuid();


                    //line 从0开始
                    line++;



                    // Name and ID card are the only required columns. Every other column is passed
                    // true for isAllowNull.
                    object name = VString(dtRow["姓名"], line, "姓名", 50, false);
                    object idcard = VString(dtRow["身份证号码"], line, "身份证号码", 50, false);

                    // The lookup runs on the open transaction, so it shares the connection with
                    // the inserts.
                    object empKey = employeeBLL.GetEmpKey(name.ToString(), idcard.ToString(), tran);

                    // A lookup that finds nothing can come back as null or as DBNull, so both
                    // count as a missing employee.
                    if (empKey == null || empKey == System.Convert.DBNull)
                    {
                        OutError(string.Format("{0} {1} 该员工在员工列表中不存在！ ", name, idcard));
                        // OutError throws, so this return is never reached; the throw itself rolls
                        // back the whole import.
                        return;
                    }

                    model.o_eid = new Guid(empKey.ToString());

                    model.o_zhiwujintie = VDecimal(dtRow["职务津贴"], "职务津贴", line, true);
                    model.o_xingzheng = VDecimal(dtRow["行政"], "行政", line, true);
                    model.o_keshijiegou = VDecimal(dtRow["课时结构费"], "课时结构费", line, true);
                    model.o_caokeshifei = VDecimal(dtRow["超课时费"], "超课时费", line, true);
                    model.o_zaodufei = VDecimal(dtRow["早读费"], "早读费", line, true);
                    model.o_wanzixi = VDecimal(dtRow["晚自习费"], "晚自习费", line, true);
                    model.o_kaoqing = VDecimal(dtRow["考勤"], "考勤", line, true);
                    model.o_kaoqingbeizhu = VString(dtRow["考勤备注（文本）"], line, "考勤备注（文本）", 100, true);
                    model.o_heji = VDecimal(dtRow["合计"], "合计", line, true);
                    model.o_by1 = VDecimal(dtRow["备用字段1（数值）"], "备用字段1（数值）", line, true);
                    model.o_by2 = VDecimal(dtRow["备用字段2（数值）"], "备用字段2（数值）", line, true);
                    model.o_by3 = VString(dtRow["备用字段3（文本）"], line, "备用字段3（文本）", 50, true);
                    model.o_importKey = importKey;
                    model.o_month = date;
                    model.o_cdate = DateTime.Now;


                    // Add joins the same transaction. A false result raises an error through
                    // OutError, which rolls back the rows already inserted.
                    var result = bll.Add(model, tran);

                    if (!result)
                    {
                        OutError(string.Format("出错了 第{0}行导入失败！", line));
                    }
                }

                // Commit is reached only after every row has been added.
                tran.Commit();

                // {1} shows the month in the alert, and {0} passes the import key to the opener's
                // reloadImport.
                MessageBox.ResponseScript(this, string.Format("alert('已导入 {1} 加班费！'); window.opener.reloadImport('{0}');", importKey, date.ToString("yyyy-MM")));


            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception ex)
            {

                tran.Rollback();
                if (isMyError)
                {
                    MessageBox.Show(this.Page, ex.Message);
                }
                else
                {
                    // For any other failure, such as a missing column or a database error, only
                    // the row number held in line is reported.
                    MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", line));
                }
            }
        }
    }

    /// <summary>
    /// 验证字符串
    /// </summary>
    /// <param name="isAllowNull">是否允许为空</param>
    /// <returns></returns>
    private string VString(object objValue, int rowindex, string column, int maxLength, bool isAllowNull)
    {

        // DBNull.ToString() returns an empty string, so an empty cell and a null cell are treated
        // alike.
        var value = objValue.ToString().Trim();

        if (isAllowNull && value == string.Empty)
        {
            return value;
        }

        if (value == string.Empty)
        {
            // OutError throws, so a blank required cell never reaches the length check.
            OutError(string.Format("错误！ 第{0}行 {1}是必填项！", rowindex, column));
        }

        // A maxLength of -1 turns the check off. Length is measured after trimming.
        if (maxLength != -1 && value.Length > maxLength)
        {
            OutError(string.Format("错误！ 第{0}行 {1}最多只能输入{2}个字符！", rowindex, column, maxLength));
        }

        return value;
    }

    /// <summary>
    /// 验证数字
    /// </summary>
    /// <param name="isAllowNull">是否允许为空</param>
    /// <returns></returns>
    private decimal VDecimal(object objValue, string column, int rowindex, bool isAllowNull)
    {
        // A blank cell with isAllowNull becomes 0; a blank required cell throws through OutError.
        var value = objValue.ToString().Trim();

        if (isAllowNull && value == string.Empty)
        {
            return 0.0m;
        }

        if (value == string.Empty)
        {
            OutError(string.Format("错误！ 第{0}行 {1}是必填项！", rowindex, column));
        }

        decimal decValue = new decimal(0);
        // decimal.TryParse uses the current culture, so the decimal separator follows the server's
        // settings.
        if (!decimal.TryParse(value, out decValue))
        {
            OutError(string.Format("错误！ 第{0}行 {1} 无效的格式！", rowindex, column));
        }
        return decValue;
    }

    /// <summary>
    /// Parses a cell as a date, raising OutError with the row and message on failure. It returns
    /// the date converted to local time and formatted as a string in the current culture.
    /// </summary>
    private string VDateTime(object value, int rowindex, string message)
    {
        DateTime dateTime = DateTime.MinValue;
        if (!DateTime.TryParse(value.ToString(), out dateTime))
        {
            OutError(string.Format("错误！ 第{0}行 {1}！", rowindex, message));
        }
        return dateTime.ToLocalTime().ToString();
    }

    /// <summary>
    /// Trims the cell and parses it as an int, raising OutError with the row and message on
    /// failure.
    /// </summary>
    private int VInt(object value, int rowindex, string message)
    {
        string strvalue = value.ToString().Trim();


        int intValue = 0;
        if (!int.TryParse(strvalue, out intValue))
        {
            OutError(string.Format("错误！ 第{0}行 {1}！", rowindex, message));
        }
        return intValue;
    }

    /// <summary>
    /// Always throws, so no code after a call to it runs.
    /// </summary>
    private void OutError(string message)
    {
        isMyError = true;
        throw new Exception(message);
    }


    protected void btnUpload_Click(object sender, EventArgs e)
    {
        HttpPostedFile file = FileUpload.PostedFile;

        // ImportExcel runs only when the upload control reports a posted file.
        if (file != null)
        {

            ImportExcel(file);
        }
    }
}
