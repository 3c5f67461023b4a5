/*
 * Answers a paged grid request with JSON department rows, and does so only when both rows and page
 * are sent; otherwise the page renders normally. It builds a MyQuery over the department table
 * with five columns, adds an optional sort from a fixed list and then a fixed d_index order, and
 * lets BuildQuery add filters. bll.PageingQuery returns one page plus the overall count through
 * its out parameter. The result is written as an object with total and rows, and the response is
 * then ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jayrock.Json;
using GZ_Model;
using GZ_DAL;
using GZ_BLL;
using GZ_DBUtility;
public partial class GZ_system_SOLLAZO_Department_Dataview : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load for the paged query and by BuildQuery for building filter parameters.
    /// </summary>
    private SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        if (Request["rows"] != null && Request["page"] != null)
        {
            // int.Parse throws on a missing number or a non-numeric one; for example rows=20 and
            // page=3 asks for the third block of 20 records.
            int pageSize = int.Parse(Request["rows"].ToString());//每页记录数
            int pageIndex = int.Parse(Request["page"].ToString());//页码
            JsonObject jo = new JsonObject();
            int totalCount = 0;

            MyQuery query = new MyQuery(new MyFrom(SOLLAZO_Department_DAL.TableName));
            query.AddColumn(SOLLAZO_Department_DAL.d_id);
            query.AddColumn(SOLLAZO_Department_DAL.d_name);
            query.AddColumn(SOLLAZO_Department_DAL.d_sort);
            query.AddColumn(SOLLAZO_Department_DAL.d_cdate);
            query.AddColumn(SOLLAZO_Department_DAL.d_note);
            // Only a sort value equal to one of the listed column names reaches AddOrder. Any
            // other value is ignored, and ordering falls back to d_index alone. d_index is
            // accepted even though it is not a selected column.
            if (Request["sort"] != null && Request["order"] != null)
            {
                string sort = Request["sort"].ToString();
                if (sort == SOLLAZO_Department_DAL.d_id || sort == SOLLAZO_Department_DAL.d_name
                    || sort == SOLLAZO_Department_DAL.d_sort || sort == SOLLAZO_Department_DAL.d_cdate
                    || sort == SOLLAZO_Department_DAL.d_note || sort == SOLLAZO_Department_DAL.d_index)
                {
                    // The flag is true only for the exact string desc; asc, DESC or anything else
                    // passes false.
                    query.AddOrder(sort, Request["order"] == "desc");
                }
            }
            // Added last, after any requested sort, so d_index is always part of the ordering.
            query.AddOrder(SOLLAZO_Department_DAL.d_index);
            BuildQuery(query);
            DataTable dt = bll.PageingQuery(pageIndex, pageSize, query, out totalCount);
            jo.Accumulate("total", totalCount);
            JsonArray ja = new JsonArray();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                JsonObject jot = new JsonObject();
                // The key is sent as id rather than d_id, while the other fields keep their column
                // names.
                jot.Accumulate("id", dr[SOLLAZO_Department_DAL.d_id].ToString());
                jot.Accumulate("d_name", dr[SOLLAZO_Department_DAL.d_name].ToString());
                jot.Accumulate("d_sort", dr[SOLLAZO_Department_DAL.d_sort].ToString());
                jot.Accumulate("d_cdate", dr[SOLLAZO_Department_DAL.d_cdate].ToString());
                jot.Accumulate("d_note", dr[SOLLAZO_Department_DAL.d_note].ToString());
                ja.Add(jot);
            }
            jo.Accumulate("rows", ja);
            Response.Write(jo);
            // Ending here stops the .aspx markup from being appended to the JSON.
            Response.End();//阻止输出ASPX页面
        }
    }

    /// <summary>
    /// Each parameter that is present and not blank after trimming adds one condition. d_name uses
    /// Contains and the rest use Equals. The Guid, Convert.ToInt32 and DateTime.Parse conversions
    /// throw on malformed input (for example d_sort=abc), and nothing here catches it.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["d_id"] != null && Request["d_id"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_id, new Guid(Request["d_id"].ToString().Trim())), OperType.Equals);
        if (Request["d_name"] != null && Request["d_name"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_name, Request["d_name"].ToString().Trim()), OperType.Contains);
        if (Request["d_index"] != null && Request["d_index"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_index, Convert.ToInt32(Request["d_index"].ToString().Trim())), OperType.Equals);
        if (Request["d_sort"] != null && Request["d_sort"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_sort, Convert.ToInt32(Request["d_sort"].ToString().Trim())), OperType.Equals);
        if (Request["d_cdate"] != null && Request["d_cdate"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_cdate, DateTime.Parse(Request["d_cdate"].ToString().Trim())), OperType.Equals);
        if (Request["d_note"] != null && Request["d_note"].ToString().Trim() != string.Empty)
            query.AddParam(bll.GetParam(SOLLAZO_Department_DAL.d_note, Request["d_note"].ToString().Trim()), OperType.Equals);
    }
}
