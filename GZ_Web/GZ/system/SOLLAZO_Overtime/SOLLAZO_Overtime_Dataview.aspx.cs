/*
 * Answers a data-grid request with one page of overtime records as JSON of the form {total, rows}.
 * Page_Load builds a MyQuery over the overtime table joined to the employee table, and selects the
 * overtime columns plus the employee name and number. It then applies an optional client sort and
 * the o_index order, and lets BuildQuery add a filter for each non-blank request field.
 * SOLLAZO_Overtime_BLL.PageingQuery returns the page and the total count, and each row is copied
 * into a JsonObject of strings.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_BLL;
using Jayrock.Json;
using GZ_Model;
using GZ_DBUtility;
using GZ_Common;
using GZ_DAL;

public class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Dataview : System.Web.UI.Page
{
    /// <summary>
    /// One BLL instance serves both the paging call and the parameter building in BuildQuery.
    /// </summary>
    private SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();

        // Without both rows and page, the request is not treated as a data request and no JSON is
        // written.
        if (Request["rows"] != null && Request["page"] != null)
        {
            // Both values must be integer strings, or int.Parse throws a FormatException.
            int rows = int.Parse(Request["rows"].ToString());
            int page = int.Parse(Request["page"].ToString());
            JsonObject result = new JsonObject();
            int count = 0;
            //设置查询条件
            MyFrom from = new MyFrom(SOLLAZO_Overtime_DAL.TableName);
            // Joins o_eid against e_id so the employee name and number can be selected alongside
            // the overtime columns.
            from.FastInnerJoin(SOLLAZO_Overtime_DAL.TableName, SOLLAZO_Employee_DAL.TableName, SOLLAZO_Overtime_DAL.o_eid, SOLLAZO_Employee_DAL.e_id);
            MyQuery query = new MyQuery(from);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_id);

            // e_name and e_number come from the joined employee table; every other column comes
            // from the overtime table.
            query.AddColumn(SOLLAZO_Employee_DAL.e_name);


            query.AddColumn(SOLLAZO_Employee_DAL.e_number);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_zhiwujintie);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_xingzheng);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_keshijiegou);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_caokeshifei);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_zaodufei);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_wanzixi);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_kaoqing);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_kaoqingbeizhu);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_heji);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_by1);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_by2);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_by3);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_month);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_cdate);
            query.AddColumn(SOLLAZO_Overtime_DAL.o_importKey);


            // The sort name is passed as a column name, so it is applied only when it consists of
            // letters, digits or underscores, and is ignored otherwise.
            if (Request["sort"] != null && Request["order"] != null && Regex.IsMatch(Request["sort"].ToString(), @"^\w+$"))//排序
            {
                // Only the exact value "desc" passes true; any other order value, such as "asc",
                // passes false.
                query.AddOrder(Request["sort"].ToString(), Request["order"] == "desc");
            }


            // The o_index order is always added after any client sort, so it applies with or
            // without one.
            query.AddOrder(SOLLAZO_Overtime_DAL.o_index);
            BuildQuery(query);
            // count receives the total number of matching rows, which is sent as total next to the
            // page of rows.
            DataTable dt = bll.PageingQuery(page, rows, query, out count);
            result.Accumulate("total", count); //获取总记录数 
            JsonArray list = new JsonArray();

            // Every value is turned into a string, so numbers and dates reach the client as text
            // in the server's default format, except o_month.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                JsonObject jsonrow = new JsonObject();
                jsonrow.Accumulate("id", row[SOLLAZO_Overtime_DAL.o_id].ToString());

                // The o_eid key carries the employee's name, not the employee id.
                jsonrow.Accumulate("o_eid", row[SOLLAZO_Employee_DAL.e_name].ToString());


                jsonrow.Accumulate("o_zhiwujintie", row[SOLLAZO_Overtime_DAL.o_zhiwujintie].ToString());
                jsonrow.Accumulate("o_xingzheng", row[SOLLAZO_Overtime_DAL.o_xingzheng].ToString());
                jsonrow.Accumulate("o_keshijiegou", row[SOLLAZO_Overtime_DAL.o_keshijiegou].ToString());
                jsonrow.Accumulate("o_caokeshifei", row[SOLLAZO_Overtime_DAL.o_caokeshifei].ToString());
                jsonrow.Accumulate("o_zaodufei", row[SOLLAZO_Overtime_DAL.o_zaodufei].ToString());
                jsonrow.Accumulate("o_wanzixi", row[SOLLAZO_Overtime_DAL.o_wanzixi].ToString());
                jsonrow.Accumulate("o_kaoqing", row[SOLLAZO_Overtime_DAL.o_kaoqing].ToString());
                jsonrow.Accumulate("o_kaoqingbeizhu", row[SOLLAZO_Overtime_DAL.o_kaoqingbeizhu].ToString());
                jsonrow.Accumulate("o_heji", row[SOLLAZO_Overtime_DAL.o_heji].ToString());
                jsonrow.Accumulate("o_by1", row[SOLLAZO_Overtime_DAL.o_by1].ToString());
                jsonrow.Accumulate("o_by2", row[SOLLAZO_Overtime_DAL.o_by2].ToString());
                jsonrow.Accumulate("o_by3", row[SOLLAZO_Overtime_DAL.o_by3].ToString());
                // o_month is shown as year and month only; the cast needs a date in every row,
                // because a database null does not cast to DateTime.
                jsonrow.Accumulate("o_month", ((DateTime)row[SOLLAZO_Overtime_DAL.o_month]).ToString("yyyy-MM"));
                jsonrow.Accumulate("o_cdate", row[SOLLAZO_Overtime_DAL.o_cdate].ToString());
                jsonrow.Accumulate("o_importKey", row[SOLLAZO_Overtime_DAL.o_importKey].ToString());
                jsonrow.Accumulate("e_number", row[SOLLAZO_Employee_DAL.e_number].ToString());

                list.Add(jsonrow);
            }
            result.Accumulate("rows", list);
            // Response.End finishes the request, so nothing is sent after the JSON.
            Response.Write(result);
            Response.End();
        }


    }
    //构建查询对象
    public void BuildQuery(MyQuery query)
    {
        // Each block adds one filter only when its request field is present and not blank after
        // trimming; a value that fails Guid, decimal, date or int conversion throws instead of
        // being skipped.
        if (Request["o_id"] != null && Request["o_id"].ToString().Trim() != "")
        {
            // Id fields are parsed as Guid and matched exactly.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_id, new Guid(Request["o_id"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_eid"] != null && Request["o_eid"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_eid, new Guid(Request["o_eid"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_zhiwujintie"] != null && Request["o_zhiwujintie"].ToString().Trim() != "")
        {
            // o_zhiwujintie to o_kaoqing, o_heji, o_by1 and o_by2 are parsed as decimal, and equal
            // decimals match, so "12.50" selects a stored 12.5.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_zhiwujintie, Convert.ToDecimal(Request["o_zhiwujintie"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_xingzheng"] != null && Request["o_xingzheng"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_xingzheng, Convert.ToDecimal(Request["o_xingzheng"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_keshijiegou"] != null && Request["o_keshijiegou"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_keshijiegou, Convert.ToDecimal(Request["o_keshijiegou"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_caokeshifei"] != null && Request["o_caokeshifei"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_caokeshifei, Convert.ToDecimal(Request["o_caokeshifei"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_zaodufei"] != null && Request["o_zaodufei"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_zaodufei, Convert.ToDecimal(Request["o_zaodufei"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_wanzixi"] != null && Request["o_wanzixi"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_wanzixi, Convert.ToDecimal(Request["o_wanzixi"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_kaoqing"] != null && Request["o_kaoqing"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_kaoqing, Convert.ToDecimal(Request["o_kaoqing"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_kaoqingbeizhu"] != null && Request["o_kaoqingbeizhu"].ToString().Trim() != "")
        {
            // o_kaoqingbeizhu is matched as a whole string with OperType.Equals.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_kaoqingbeizhu, Request["o_kaoqingbeizhu"].ToString().Trim()), OperType.Equals);
        }
        if (Request["o_heji"] != null && Request["o_heji"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_heji, Convert.ToDecimal(Request["o_heji"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_by1"] != null && Request["o_by1"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_by1, Convert.ToDecimal(Request["o_by1"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_by2"] != null && Request["o_by2"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_by2, Convert.ToDecimal(Request["o_by2"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_by3"] != null && Request["o_by3"].ToString().Trim() != "")
        {
            // Unlike o_by1 and o_by2, o_by3 is compared as a string.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_by3, Request["o_by3"].ToString().Trim()), OperType.Equals);
        }
        if (Request["o_month"] != null && Request["o_month"].ToString().Trim() != "")
        {

            // The month is expected as year-month text and becomes the first day of that month at
            // midnight, so YYYY-MM turns into YYYY-MM-01 00:00:00 and is compared with o_month for
            // equality.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_month, DateTime.Parse(string.Format("{0}-01 00:00:00", Request["o_month"].ToString().Trim()))), OperType.Equals);
        }
        if (Request["o_index"] != null && Request["o_index"].ToString().Trim() != "")
        {
            // o_index must be a whole number, or Convert.ToInt32 throws.
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_index, Convert.ToInt32(Request["o_index"].ToString().Trim())), OperType.Equals);
        }
        if (Request["o_importKey"] != null && Request["o_importKey"].ToString().Trim() != "")
        {
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_importKey, Request["o_importKey"].ToString().Trim()), OperType.Equals);
        }

        // Employee name and number are filtered with OperType.Contains, unlike the Equals filters
        // above. Their parameters come from the employee BLL because these columns belong to the
        // joined table.
        if (Request["e_name"] != null && Request["e_name"].ToString().Trim() != "")
        {
            SOLLAZO_Employee_BLL sollazo_employee_bll = new SOLLAZO_Employee_BLL();
            query.AddParam(sollazo_employee_bll.GetParam(SOLLAZO_Employee_DAL.e_name, Request["e_name"].ToString().Trim()), OperType.Contains);
        }
        if (Request["e_number"] != null && Request["e_number"].ToString().Trim() != "")
        {
            SOLLAZO_Employee_BLL sollazo_employee_bll = new SOLLAZO_Employee_BLL();
            query.AddParam(sollazo_employee_bll.GetParam(SOLLAZO_Employee_DAL.e_number, Request["e_number"].ToString().Trim()), OperType.Contains);
        }
        if (Request["o_cdate"] != null && Request["o_cdate"].ToString().Trim() != "")
        {
            // A single date becomes a whole-day window from 00:00:00 to 23:59:59 of that day,
            // bounding o_cdate with GreaterThan and LessThan.
            DateTime check_st = Convert.ToDateTime(string.Format("{0} 00:00:00", Request["o_cdate"].ToString()));
            DateTime check_ed = Convert.ToDateTime(string.Format("{0} 23:59:59", Request["o_cdate"].ToString()));
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_cdate, check_st), OperType.GreaterThan);
            query.AddParam(bll.GetParam(SOLLAZO_Overtime_DAL.o_cdate, check_ed), OperType.LessThan);
        }
    }
}
