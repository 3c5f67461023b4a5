/*
 * Imports one month of payroll rows from an uploaded Excel file. btnUpload_Click passes the posted
 * file to ImportExcel, which checks the size, reads the file into a DataTable and inserts one
 * payroll record per data row inside a single SQL transaction. Each employee is looked up by name
 * and ID card, and missing employees can be created. VString and VDecimal check cells and report
 * problems through OutError, which sets isMyError and throws, so the catch block rolls everything
 * back and shows either that message or a generic row failure. All rows of one upload share an
 * import key and a creation time.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Threading;
using GZ_Model;
using GZ_BLL;
using GZ_Common;

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Import : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
    }

    #region 导入
    /// <summary>
    /// 导入EXCAL 数据
    /// </summary>
    /// <param name="excelFile"></param>
    private void ImportExcel(HttpPostedFile excelFile)
    {
        #region 验证文件
        // Empty uploads and files over 4 MB (4 * 1024 * 1024 = 4,194,304 bytes) are rejected
        // before anything is parsed or a connection is opened.
        if (excelFile.ContentLength == 0)
        {
            MessageBox.Show(this, "该文件没有任何内容可读取，或数据被拦截无法读取！");
            return;
        }
        if (excelFile.ContentLength > 4 * 1024 * 1024)
        {
            MessageBox.Show(this, "最大只能上传4M的EXCAL文件！");
            return;
        }
        #endregion

        #region 读取数据
        // Cells are later read by their header text, so the sheet must have columns named exactly
        // as in the row[...] lookups below. A missing column makes the DataRow indexer throw
        // inside the try, which ends in the generic row-failure message.
        DataTable excelTable = NewNPOI.RenderDataTableFromExcel(excelFile.InputStream, 0, 2);
        if (excelTable.Rows.Count == 0)
        {
            MessageBox.Show(this, string.Format("错误 EXCAL中没有可读取的信息 ！"));
            return;
        }
        #endregion
        using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(GZ_DBUtility.WebConnection.ConnectionString))
        {
            conn.Open();
            // One transaction covers every employee insert and payroll insert of this upload, so a
            // failure on any row rolls back all rows, including employees added for earlier rows.
            System.Data.SqlClient.SqlTransaction Trans = conn.BeginTransaction();//事务
            // rowindex is used only for messages and for skipping rows. It starts at 3 and is
            // incremented before each row is examined.
            int rowindex = 3;

            // Every record of this upload gets the same import key, which is handed to
            // window.opener.reloadImport after commit.
            string importKey = Guid.NewGuid().ToString();

            SOLLAZO_Payroll_BLL bll = new SOLLAZO_Payroll_BLL();
            SOLLAZO_Employee_BLL employeeBll = new SOLLAZO_Employee_BLL();
            DateTime month;
            // The month box is checked after the connection is opened but before any row is read.
            // The text is completed to the first day of the month, the same way the edit page does
            // it.
            if (txtMonth.Text.Trim() == string.Empty || !DateTime.TryParse(string.Format("{0}-01 00:00:00 ", txtMonth.Text), out month))
            {
                MessageBox.Show(this, "错误！月份无效的格式！");
                return;
            }
            DateTime nowDateTime = DateTime.Now;
            try
            {
                foreach (DataRow row in excelTable.Rows)
                {
                    SOLLAZO_Payroll_Model model = new SOLLAZO_Payroll_Model();
                    model.p_id = Guid.NewGuid();


                    rowindex++;
                    // Worked example with 5 table rows: rowindex runs 4, 5, 6, 7, 8. The first row
                    // (4) is skipped, and the last row (8, since 8 - 3 = 5 = Rows.Count) is
                    // skipped too, so only rows 5, 6 and 7 are imported.
                    if (rowindex == 4)
                    {
                        continue;
                    }
                    else if ((rowindex - 3) == excelTable.Rows.Count) //读取到最后一行是空行 就跳出循环
                    {
                        continue;
                    }

                    #region e form

                    object accountNumber = VString(row["账号"], rowindex, "账号", 50, false);
                    object name = VString(row["姓名"], rowindex, "姓名", 50, false);
                    object identityCard = VString(row["身份证"], rowindex, " 身份证", 50, false);
                    // GetEmpKey runs inside the same transaction, so an employee created for an
                    // earlier row of this upload is found by later rows with the same name and ID
                    // card.
                    var employee = employeeBll.GetEmpKey(name.ToString(), identityCard.ToString(), Trans);

                    if (employee == null || employee == DBNull.Value)
                    {
                        // With the new-employee box checked, a missing employee is created using
                        // the ID card as both number and password and the account column as user
                        // name. Unchecked, the import stops at this row with a popup naming the
                        // person.
                        if (cbNewAdd.Checked)
                        {
                            SOLLAZO_Employee_Model newEmployeeModel = new SOLLAZO_Employee_Model();
                            newEmployeeModel.e_id = Guid.NewGuid();
                            newEmployeeModel.e_name = name.ToString();
                            newEmployeeModel.e_number = identityCard.ToString();
                            newEmployeeModel.e_user = accountNumber.ToString();
                            newEmployeeModel.e_pass = identityCard.ToString();
                            newEmployeeModel.e_islogin = true;
                            newEmployeeModel.e_sex = "男";
                            newEmployeeModel.e_note = "工资导入时系统自动新增员工";
                            newEmployeeModel.e_did = new Guid("0FB4EFAC-8AAD-48C4-A04A-1B9F94A7CCAA");

                            employeeBll.Add(newEmployeeModel,Trans);
                            model.p_eid= newEmployeeModel.e_id;
                        }
                        else
                        {
                            StaticOper.MessagePop(this, string.Format("{0} {1} 该员工在员工列表中不存在！ ", name, identityCard));
                            return;
                        }
                    }
                    else
                    {
                        model.p_eid = new Guid(employee.ToString());
                    }

                    #endregion

                    // Every amount column allows blanks, which become 0. A cell that
                    // decimal.TryParse rejects throws through OutError with the row number and
                    // column name.
                    model.p_yingfagongzi = VDecimal(row["应发工资小计"], "应发工资小计", rowindex,true);
		            model.p_gangweigongzi = VDecimal(row["岗位工资"], "岗位工资", rowindex,true);
		            model.p_xinjigongzi = VDecimal(row["薪级工资"], "薪级工资", rowindex,true);
		            model.p_gaodinggognzi = VDecimal(row["高定工资"], "高定工资", rowindex,true);
		            model.p_baoliudiqubutie = VDecimal(row["保留地区补贴"], "保留地区补贴", rowindex,true);
		            model.p_baoliudiqubutieliue = VDecimal(row["保留地区补贴保留额"], "保留地区补贴保留额", rowindex,true);
		            model.p_guojiajiankubianyuandiqujintie = VDecimal(row["国家艰苦边远地区津贴"], "国家艰苦边远地区津贴", rowindex,true);
		            model.p_gangweijintie = VDecimal(row["岗位津贴"], "岗位津贴", rowindex,true);
		            model.p_narujixiaogongzidehuogongzi = VDecimal(row["纳入绩效工资的活工资"], "纳入绩效工资的活工资", rowindex,true);
		            model.p_jixiaogognzi = VDecimal(row["绩效工资"], "绩效工资", rowindex,true);
		            model.p_bufagongzi = VDecimal(row["补发工资"], "补发工资", rowindex,true);
		            model.p_gerenjibenyiliaobaoxian = VDecimal(row["（个人）基本医疗保险"], "（个人）基本医疗保险", rowindex,true);
		            model.p_shiyedanweishiyebaoxian = VDecimal(row["（个人）事业单位失业保险"], "（个人）事业单位失业保险", rowindex,true);
		            model.p_dabingyiliaojiuzhujin = VDecimal(row["（个人）大病医疗救助金"], "（个人）大病医疗救助金", rowindex,true);
		            model.p_zhufanggongjijin = VDecimal(row["（个人）住房公积金"], "（个人）住房公积金", rowindex,true);
		            model.p_gerensuodeshuei = VDecimal(row["个人所得税"], "个人所得税", rowindex,true);
        		
		            model.p_daikou1 = VDecimal(row["代扣1"], "代扣1", rowindex,true);
		            model.p_daikou2 = VDecimal(row["代扣2"], "代扣2", rowindex,true);
		            model.p_yingfazongeheji = VDecimal(row["应发总额合计"], "应发总额合计", rowindex,true);
		            model.p_shifazongeheji = VDecimal(row["实发总额合计"], "实发总额合计", rowindex,true);
        		
                    model.p_importKey=importKey;
                    model.p_month = month;
                    model.p_cdate = nowDateTime;

                    // A false result from Add is turned into an exception, so the catch rolls back
                    // the whole upload.
                    bool issucc = bll.Add(model, Trans);
                    if (!issucc)
                    {
                        OutError(string.Format("出错了 第{0}行导入失败！", rowindex));
                    }

                }


                // The commit happens only after every row has succeeded. The reply script shows
                // the imported month as yyyy-MM and passes the import key to the opener.
                Trans.Commit();
                MessageBox.ResponseScript(this.Page, string.Format("alert('已导入 {1} 工资！'); window.opener.reloadImport('{0}');", importKey, month.ToString("yyyy-MM")));
            }
            catch (ThreadAbortException) { }
            catch (Exception ext)
            {
                // isMyError separates messages raised by OutError, which already name the row and
                // column, from other exceptions. Those get a generic message built from the last
                // rowindex reached.
                Trans.Rollback();
				if (isMyError)
				{
					MessageBox.Show(this.Page, ext.Message);
				}
				else
				{
					MessageBox.Show(this.Page, string.Format("第{0}行 保存失败！", rowindex));
				}

            }
        }
    }
    /// <summary>
    /// Excel字符串类型转换
    /// </summary>
    /// <param name="objValue"></param>
    /// <param name="column">字段名称</param>
    /// <param name="maxLength">字符最大长度</param>
    /// <param name="isAllowNull">是否允许为空</param>
    /// <returns></returns>
    private string VString(object objValue, int rowindex, string column, int maxLength, bool isAllowNull)
    {
        // Trims the cell. With isAllowNull false, as in every call here, an empty cell throws
        // through OutError, and so does a cell longer than maxLength; a maxLength of -1 turns off
        // the length limit. For example, a 51-character name with maxLength 50 fails.
        string strValue = objValue.ToString().Trim();
        if (isAllowNull && strValue == string.Empty)
        {
            return strValue;
        }
        else
        {
            if (strValue == string.Empty)
            {
                OutError(string.Format("错误！ 第{0}行 {1}是必填项！", rowindex, column));
            }
            if (maxLength != -1 && strValue.Length > maxLength)
            {
                OutError(string.Format("错误！ 第{0}行 {1}最多只能输入{2}个字符！", rowindex, column, maxLength));
            }
            return strValue;
        }
    }

    private decimal VDecimal(object objValue, string column, int rowindex, bool isAllowNull)
    {
        // Returns 0 for a blank cell when blanks are allowed. Otherwise the trimmed text must
        // parse as a decimal: " 3200.00 " gives 3200.00, while N/A throws through OutError.
        string strValue = objValue.ToString().Trim();
        if (isAllowNull && strValue == string.Empty)
        {
            return 0.0M;
        }
        else
        {
            if (strValue == string.Empty)
            {
                OutError(string.Format("错误！ 第{0}行 {1}是必填项！", rowindex, column));
            }
            decimal tempDe = new decimal(0);
            if (!decimal.TryParse(strValue, out tempDe))
            {
                OutError(string.Format("错误！ 第{0}行 {1} 无效的格式！", rowindex, column));
            }
            return tempDe;
        }
    }

    /// <summary>
    /// Excel日期类型转换
    /// </summary>
    /// <param name="value"></param>
    /// <param name="rowindex"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    private string VDateTime(object value, int rowindex, string message)
    {
        // A value that DateTime.TryParse rejects throws through OutError. A parsed value is
        // converted with ToLocalTime and returned as text in the server's default format.
        DateTime tempDateTime = DateTime.MinValue;
        if (!DateTime.TryParse(value.ToString(), out tempDateTime))
        {
            OutError(string.Format("错误！ 第{0}行 {1}！", rowindex, message));
        }
        return tempDateTime.ToLocalTime().ToString();
    }

    /// <summary>
    /// Excel整型类型转换
    /// </summary>
    /// <param name="value"></param>
    /// <param name="rowindex"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    private int VInt(object value, int rowindex, string message)
    {
        // Returns the parsed integer, or throws through OutError with the row number and the given
        // message when the trimmed text is not an int.
        string v = value.ToString().Trim();
        int tempInt = 0;
        if (!int.TryParse(v, out tempInt))
        {
            OutError(string.Format("错误！ 第{0}行 {1}！", rowindex, message));
        }
        return tempInt;
    }
	/// <summary>
	/// Set only by OutError and never reset. ASP.NET creates a new page instance for each request,
	/// so it starts false for every upload.
	/// </summary>
	private bool isMyError = false;
	
	/// <summary>
	/// Marks the failure as a validation message before throwing, so the catch in ImportExcel shows
	/// the message text itself instead of the generic row failure.
	/// </summary>
	private void OutError(string message)
	{
		isMyError = true;
		throw new Exception(message);
	}

    #endregion
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // ImportExcel is called only when a posted file object exists; an empty file is then
        // caught by its ContentLength check.
        HttpPostedFile file = FileUpload.PostedFile;
        if (file != null)
        {
            ImportExcel(file);
        }
    }
}
