/*
 * Returns one page of payroll records as JSON for a grid. Each record is joined with its
 * employee's e_name and e_number. The grid sends rows and page, and may add sort, order and filter
 * values. Page_Load builds a MyQuery over the payroll table joined to the employee table, lists
 * the columns, and orders first by the requested sort and then by p_index. BuildQuery adds one
 * condition for each filter that has a value. PageingQuery then runs the query, and the handler
 * writes total and rows before ending the response. When rows or page is missing, nothing is
 * written and the page renders normally.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model = GZ_Model;
using BLL = GZ_BLL;
using Common = GZ_Common;
using DBUtility = GZ_DBUtility;
using GZ_DAL;
using Jayrock.Json;

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Dataview : System.Web.UI.Page {
    /// <summary>
    /// One BLL instance per request, used by BuildQuery to create parameters and by Page_Load to
    /// run the paged query.
    /// </summary>
    private BLL.SOLLAZO_Payroll_BLL bll = new BLL.SOLLAZO_Payroll_BLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        GZ_BLL.SOLLAZO_Admin_BLL.NotLoginBack();
        if (Request["rows"] != null && Request["page"] != null)
        {
            int pageSize, pageIndex;
			// Both values must be integers, or int.Parse throws. They go to PageingQuery
			// unchanged. For example, rows=20 with page=3 asks for page 3 at 20 rows per page.
			pageSize = int.Parse(Request["rows"].ToString());
		    pageIndex = int.Parse(Request["page"].ToString());
		    JsonObject jsonObj = new JsonObject();
            int total = 0;
            #region initDBdata

            DBUtility.MyFrom from = new DBUtility.MyFrom(SOLLAZO_Payroll_DAL.TableName);
            // The join links payroll p_eid to employee e_id, which is what makes e_name and
            // e_number selectable below.
            from.FastInnerJoin(SOLLAZO_Payroll_DAL.TableName, SOLLAZO_Employee_DAL.TableName, SOLLAZO_Payroll_DAL.p_eid, SOLLAZO_Employee_DAL.e_id);
            DBUtility.MyQuery query = new DBUtility.MyQuery(from);
            // p_cdate is named by a string literal, not a DAL constant. The same literal appears
            // when reading rows and in BuildQuery's date filter, so a rename must change all three
            // places.
            query.AddColumn(SOLLAZO_Payroll_DAL.p_id)
                 .AddColumn(SOLLAZO_Employee_DAL.e_name)
                 .AddColumn(SOLLAZO_Employee_DAL.e_number)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_yingfagongzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_gangweigongzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_xinjigongzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_gaodinggognzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_baoliudiqubutie)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_baoliudiqubutieliue)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_guojiajiankubianyuandiqujintie)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_gangweijintie)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_narujixiaogongzidehuogongzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_jixiaogognzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_bufagongzi)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_gerenjibenyiliaobaoxian)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_shiyedanweishiyebaoxian)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_dabingyiliaojiuzhujin)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_zhufanggongjijin)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_gerensuodeshuei)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_daikou1)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_daikou2)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_yingfazongeheji)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_shifazongeheji)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_month)
                 .AddColumn(SOLLAZO_Payroll_DAL.p_importKey)
                 .AddColumn("p_cdate");
            // Sorting is used only when both sort and order are present.
            if (Request["sort"] != null && Request["order"] != null) {
                // The sort value becomes a column name, not a parameter, so only letters, digits,
                // underscores and dots are accepted. "p_month" passes. "p_month desc" fails
                // because of the space and is then ignored without any message. An order of "desc"
                // sorts descending; any other value sorts ascending.
                if (System.Text.RegularExpressions.Regex.IsMatch(Request["sort"].ToString(), "^[A-Za-z0-9_.]+$"))
                    query.AddOrder(Request["sort"].ToString() , Request["order"] == "desc");
            }
            // p_index is added after any requested sort, so it breaks ties then. Without a sort,
            // it is the only ordering.
            query.AddOrder(SOLLAZO_Payroll_DAL.p_index);
            #endregion
            // BuildQuery must run before PageingQuery, because it adds the filter parameters to
            // this same query object.
            BuildQuery(query);

		    // total comes back through the out parameter and is sent next to this page's rows.
		    DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out total);
		    jsonObj.Accumulate("total", total);
		    JsonArray jsonArray = new JsonArray();
	
		    // Each field is sent as its ToString text, so numbers go out as strings and database
		    // nulls become empty strings.
		    for (int i = 0; i < dt.Rows.Count; i++) {
                DataRow item = dt.Rows[i];
                JsonObject jo = new JsonObject();
                                // The row key is sent as "id", not "p_id".
                                jo.Accumulate("id", item[SOLLAZO_Payroll_DAL.p_id].ToString());
                                // The "p_eid" key carries the employee's name, not the employee
                                // id.
                                jo.Accumulate("p_eid", item[SOLLAZO_Employee_DAL.e_name].ToString());
                                jo.Accumulate("e_number", item[SOLLAZO_Employee_DAL.e_number].ToString());
                                jo.Accumulate("p_yingfagongzi", item[SOLLAZO_Payroll_DAL.p_yingfagongzi].ToString());
                                jo.Accumulate("p_gangweigongzi", item[SOLLAZO_Payroll_DAL.p_gangweigongzi].ToString());
                                jo.Accumulate("p_xinjigongzi", item[SOLLAZO_Payroll_DAL.p_xinjigongzi].ToString());
                                jo.Accumulate("p_gaodinggognzi", item[SOLLAZO_Payroll_DAL.p_gaodinggognzi].ToString());
                                jo.Accumulate("p_baoliudiqubutie", item[SOLLAZO_Payroll_DAL.p_baoliudiqubutie].ToString());
                                jo.Accumulate("p_baoliudiqubutieliue", item[SOLLAZO_Payroll_DAL.p_baoliudiqubutieliue].ToString());
                                jo.Accumulate("p_guojiajiankubianyuandiqujintie", item[SOLLAZO_Payroll_DAL.p_guojiajiankubianyuandiqujintie].ToString());
                                jo.Accumulate("p_gangweijintie", item[SOLLAZO_Payroll_DAL.p_gangweijintie].ToString());
                                jo.Accumulate("p_narujixiaogongzidehuogongzi", item[SOLLAZO_Payroll_DAL.p_narujixiaogongzidehuogongzi].ToString());
                                jo.Accumulate("p_jixiaogognzi", item[SOLLAZO_Payroll_DAL.p_jixiaogognzi].ToString());
                                jo.Accumulate("p_bufagongzi", item[SOLLAZO_Payroll_DAL.p_bufagongzi].ToString());
                                jo.Accumulate("p_gerenjibenyiliaobaoxian", item[SOLLAZO_Payroll_DAL.p_gerenjibenyiliaobaoxian].ToString());
                                jo.Accumulate("p_shiyedanweishiyebaoxian", item[SOLLAZO_Payroll_DAL.p_shiyedanweishiyebaoxian].ToString());
                                jo.Accumulate("p_dabingyiliaojiuzhujin", item[SOLLAZO_Payroll_DAL.p_dabingyiliaojiuzhujin].ToString());
                                jo.Accumulate("p_zhufanggongjijin", item[SOLLAZO_Payroll_DAL.p_zhufanggongjijin].ToString());
                                jo.Accumulate("p_gerensuodeshuei", item[SOLLAZO_Payroll_DAL.p_gerensuodeshuei].ToString());
                                jo.Accumulate("p_daikou1", item[SOLLAZO_Payroll_DAL.p_daikou1].ToString());
                                jo.Accumulate("p_daikou2", item[SOLLAZO_Payroll_DAL.p_daikou2].ToString());
                                jo.Accumulate("p_yingfazongeheji", item[SOLLAZO_Payroll_DAL.p_yingfazongeheji].ToString());
                                jo.Accumulate("p_shifazongeheji", item[SOLLAZO_Payroll_DAL.p_shifazongeheji].ToString());
                                // The cast needs a non-null date. Formatting with yyyy-MM sends
                                // only the year and month.
                                jo.Accumulate("p_month", ((DateTime)item[SOLLAZO_Payroll_DAL.p_month]).ToString("yyyy-MM"));
                                jo.Accumulate("p_importKey", item[SOLLAZO_Payroll_DAL.p_importKey].ToString());
                                jo.Accumulate("p_cdate", item["p_cdate"].ToString());
                jsonArray.Add(jo);
            }
		    // The reply has the shape {"total": n, "rows": [...]}, with one object per row of the
		    // current page.
		    jsonObj.Accumulate("rows", jsonArray);
            Response.Write(jsonObj);
            // Ending the response keeps the page markup out of the JSON.
            Response.End();
        }
    }

    /// <summary>
    /// Adds one condition to the query for each request value that is present and not blank after
    /// trimming. Values are converted to each column's type: GUID ids with new Guid, amounts with
    /// Convert.ToDecimal, and p_index with Convert.ToInt32. Text that does not parse throws, and
    /// nothing in this file catches it. A filter that is absent adds no condition.
    /// </summary>
    public void BuildQuery(DBUtility.MyQuery query) {
        #region setWhere
            // Id filters must be in GUID form.
            if (Request["p_id"] != null && Request["p_id"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_id, new Guid(Request["p_id"].ToString().Trim())));
            if (Request["p_eid"] != null && Request["p_eid"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_eid, new Guid(Request["p_eid"].ToString().Trim())));
            // The amount filters are parsed with Convert.ToDecimal using the current culture's
            // number format, and they use AddParam's default operator.
            if (Request["p_yingfagongzi"] != null && Request["p_yingfagongzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_yingfagongzi, Convert.ToDecimal(Request["p_yingfagongzi"].ToString().Trim())));
            if (Request["p_gangweigongzi"] != null && Request["p_gangweigongzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_gangweigongzi, Convert.ToDecimal(Request["p_gangweigongzi"].ToString().Trim())));
            if (Request["p_xinjigongzi"] != null && Request["p_xinjigongzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_xinjigongzi, Convert.ToDecimal(Request["p_xinjigongzi"].ToString().Trim())));
            if (Request["p_gaodinggognzi"] != null && Request["p_gaodinggognzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_gaodinggognzi, Convert.ToDecimal(Request["p_gaodinggognzi"].ToString().Trim())));
            if (Request["p_baoliudiqubutie"] != null && Request["p_baoliudiqubutie"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_baoliudiqubutie, Convert.ToDecimal(Request["p_baoliudiqubutie"].ToString().Trim())));
            if (Request["p_baoliudiqubutieliue"] != null && Request["p_baoliudiqubutieliue"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_baoliudiqubutieliue, Convert.ToDecimal(Request["p_baoliudiqubutieliue"].ToString().Trim())));
            if (Request["p_guojiajiankubianyuandiqujintie"] != null && Request["p_guojiajiankubianyuandiqujintie"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_guojiajiankubianyuandiqujintie, Convert.ToDecimal(Request["p_guojiajiankubianyuandiqujintie"].ToString().Trim())));
            if (Request["p_gangweijintie"] != null && Request["p_gangweijintie"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_gangweijintie, Convert.ToDecimal(Request["p_gangweijintie"].ToString().Trim())));
            if (Request["p_narujixiaogongzidehuogongzi"] != null && Request["p_narujixiaogongzidehuogongzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_narujixiaogongzidehuogongzi, Convert.ToDecimal(Request["p_narujixiaogongzidehuogongzi"].ToString().Trim())));
            if (Request["p_jixiaogognzi"] != null && Request["p_jixiaogognzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_jixiaogognzi, Convert.ToDecimal(Request["p_jixiaogognzi"].ToString().Trim())));
            if (Request["p_bufagongzi"] != null && Request["p_bufagongzi"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_bufagongzi, Convert.ToDecimal(Request["p_bufagongzi"].ToString().Trim())));
            if (Request["p_gerenjibenyiliaobaoxian"] != null && Request["p_gerenjibenyiliaobaoxian"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_gerenjibenyiliaobaoxian, Convert.ToDecimal(Request["p_gerenjibenyiliaobaoxian"].ToString().Trim())));
            if (Request["p_shiyedanweishiyebaoxian"] != null && Request["p_shiyedanweishiyebaoxian"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_shiyedanweishiyebaoxian, Convert.ToDecimal(Request["p_shiyedanweishiyebaoxian"].ToString().Trim())));
            if (Request["p_dabingyiliaojiuzhujin"] != null && Request["p_dabingyiliaojiuzhujin"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_dabingyiliaojiuzhujin, Convert.ToDecimal(Request["p_dabingyiliaojiuzhujin"].ToString().Trim())));
            if (Request["p_zhufanggongjijin"] != null && Request["p_zhufanggongjijin"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_zhufanggongjijin, Convert.ToDecimal(Request["p_zhufanggongjijin"].ToString().Trim())));
            if (Request["p_gerensuodeshuei"] != null && Request["p_gerensuodeshuei"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_gerensuodeshuei, Convert.ToDecimal(Request["p_gerensuodeshuei"].ToString().Trim())));
            if (Request["p_daikou1"] != null && Request["p_daikou1"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_daikou1, Convert.ToDecimal(Request["p_daikou1"].ToString().Trim())));
            if (Request["p_daikou2"] != null && Request["p_daikou2"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_daikou2, Convert.ToDecimal(Request["p_daikou2"].ToString().Trim())));
            if (Request["p_yingfazongeheji"] != null && Request["p_yingfazongeheji"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_yingfazongeheji, Convert.ToDecimal(Request["p_yingfazongeheji"].ToString().Trim())));
            if (Request["p_shifazongeheji"] != null && Request["p_shifazongeheji"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_shifazongeheji, Convert.ToDecimal(Request["p_shifazongeheji"].ToString().Trim())));
            // The month filter expects year-month text, the same form Page_Load sends.
            if (Request["p_month"] != null && Request["p_month"].ToString().Trim() != string.Empty)
            {
                // Appending "-01 00:00:00" turns year-month input into the first day of that month
                // at midnight.
                query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_month, DateTime.Parse(string.Format("{0}-01 00:00:00", Request["p_month"].ToString().Trim()))));
            }
            if (Request["p_index"] != null && Request["p_index"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_index, Convert.ToInt32(Request["p_index"].ToString().Trim())));
            #region get data in inner
            // Name and number belong to the joined employee table, so their parameters come from
            // the employee BLL. They use OperType.Contains instead of the default operator the
            // payroll filters use.
            if (Request["e_name"] != null && Request["e_name"].ToString().Trim() != string.Empty)
            {
                GZ_BLL.SOLLAZO_Employee_BLL eBll = new GZ_BLL.SOLLAZO_Employee_BLL();
                query.AddParam(eBll.GetParam(SOLLAZO_Employee_DAL.e_name, Request["e_name"].ToString().Trim()), DBUtility.OperType.Contains);
            }
            if (Request["e_number"] != null && Request["e_number"].ToString().Trim() != string.Empty)
            {
                GZ_BLL.SOLLAZO_Employee_BLL eBll = new GZ_BLL.SOLLAZO_Employee_BLL();
                query.AddParam(eBll.GetParam(SOLLAZO_Employee_DAL.e_number, Request["e_number"].ToString().Trim()), DBUtility.OperType.Contains);
            }
            #endregion
            // The import key is compared as text with the default operator.
            if (Request["p_importKey"] != null && Request["p_importKey"].ToString().Trim() != string.Empty) query.AddParam(bll.GetParam(SOLLAZO_Payroll_DAL.p_importKey, Request["p_importKey"].ToString().Trim()));
            // The creation-date filter takes a single day and spans it with two conditions:
            // greater than or equal to 00:00:00, and less than or equal to 23:59:59 of that day.
            if (Request["p_cdate"] != null && Request["p_cdate"].ToString().Trim() != string.Empty)
            {
                DateTime dtFrom = Convert.ToDateTime(string.Format("{0} 00:00:00", Request["p_cdate"].ToString()));
                DateTime dtTo = Convert.ToDateTime(string.Format("{0} 23:59:59", Request["p_cdate"].ToString()));

                query.AddParam(bll.GetParam("p_cdate", dtFrom), DBUtility.OperType.GreaterThanAndEquals);
                query.AddParam(bll.GetParam("p_cdate", dtTo), DBUtility.OperType.LessThanAndEquals);
            }
        #endregion
    }
}
