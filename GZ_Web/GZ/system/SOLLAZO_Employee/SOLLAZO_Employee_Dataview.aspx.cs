/*
 * Serves employee rows as JSON for a paged grid. Page_Load answers only when the request carries
 * rows and page. It builds a query over employees inner-joined to departments and applies an
 * optional caller sort plus a fixed e_index order. BuildQuery then adds a filter for each
 * non-blank request field, and the business layer returns one page and the total count. The result
 * is written as an object with total and rows, and the response is ended.
 */
using GZ_BLL;
using GZ_DAL;
using GZ_DBUtility;
using Jayrock.Json;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.SessionState;
using System.Web.UI;

public class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Dataview : Page, IRequiresSessionState
{
    /// <summary>
    /// Shared by BuildQuery and Page_Load, both for building filter parameters and for running the
    /// paged query.
    /// </summary>
    private SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();

    /// <summary>
    /// Adds one filter per request value that is present and non-blank after trimming; e_name and
    /// e_number match by containment, all others by equality. Values are first converted to the
    /// column's type: Guid for e_id and e_did, bool for e_islogin, int for e_sort and e_index.
    /// Malformed text therefore throws from the Guid constructor or Convert.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if ((base.Request["e_id"] != null) && (base.Request["e_id"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_id, new Guid(base.Request["e_id"].ToString().Trim())), OperType.Equals);
        }
        if ((base.Request["e_did"] != null) && (base.Request["e_did"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_did, new Guid(base.Request["e_did"].ToString().Trim())), OperType.Equals);
        }
        if ((base.Request["e_name"] != null) && (base.Request["e_name"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_name, base.Request["e_name"].ToString().Trim()), OperType.Contains);
        }
        if ((base.Request["e_number"] != null) && (base.Request["e_number"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_number, base.Request["e_number"].ToString().Trim()), OperType.Contains);
        }
        if ((base.Request["e_user"] != null) && (base.Request["e_user"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_user, base.Request["e_user"].ToString().Trim()), OperType.Equals);
        }
        if ((base.Request["e_pass"] != null) && (base.Request["e_pass"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_pass, base.Request["e_pass"].ToString().Trim()), OperType.Equals);
        }
        if ((base.Request["e_islogin"] != null) && (base.Request["e_islogin"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_islogin, Convert.ToBoolean(base.Request["e_islogin"].ToString().Trim())), OperType.Equals);
        }
        if ((base.Request["e_sex"] != null) && (base.Request["e_sex"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_sex, base.Request["e_sex"].ToString().Trim()), OperType.Equals);
        }
        if ((base.Request["e_sort"] != null) && (base.Request["e_sort"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_sort, Convert.ToInt32(base.Request["e_sort"].ToString().Trim())), OperType.Equals);
        }
        if ((base.Request["e_index"] != null) && (base.Request["e_index"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_index, Convert.ToInt32(base.Request["e_index"].ToString().Trim())), OperType.Equals);
        }
        if ((base.Request["e_note"] != null) && (base.Request["e_note"].ToString().Trim() != string.Empty))
        {
            query.AddParam(this.bll.GetParam(SOLLAZO_Employee_DAL.e_note, base.Request["e_note"].ToString().Trim()), OperType.Equals);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        // Without both paging values the method does nothing, and the page renders normally.
        if ((base.Request["rows"] != null) && (base.Request["page"] != null))
        {
            // int.Parse throws on non-numeric text, so a request with rows=abc fails.
            int pageSize = int.Parse(base.Request["rows"].ToString());
            int pageIndex = int.Parse(base.Request["page"].ToString());
            JsonObject json = new JsonObject();
            int total = 0;
            MyFrom mFrom = new MyFrom(SOLLAZO_Employee_DAL.TableName);
            // This is an inner join on e_did = d_id, so an employee whose department id has no
            // matching department row is left out of the rows.
            mFrom.FastInnerJoin(SOLLAZO_Employee_DAL.TableName, SOLLAZO_Department_DAL.TableName, SOLLAZO_Employee_DAL.e_did, SOLLAZO_Department_DAL.d_id);
            MyQuery query = new MyQuery(mFrom);
            query.AddColumn(SOLLAZO_Employee_DAL.e_id);
            query.AddColumn(SOLLAZO_Department_DAL.d_name);
            query.AddColumn(SOLLAZO_Employee_DAL.e_name);
            query.AddColumn(SOLLAZO_Employee_DAL.e_number);
            query.AddColumn(SOLLAZO_Employee_DAL.e_user);
            query.AddColumn(SOLLAZO_Employee_DAL.e_islogin);
            query.AddColumn(SOLLAZO_Employee_DAL.e_sex);
            query.AddColumn(SOLLAZO_Employee_DAL.e_sort);
            query.AddColumn(SOLLAZO_Employee_DAL.e_note);
            // The sort name is used only when it looks like an identifier: a letter or underscore
            // first, then letters, digits, underscores or dots. So e_name or a table-qualified
            // name passes, while a name with spaces or quotes is ignored.
            if ((base.Request["sort"] != null) && (base.Request["order"] != null) && Regex.IsMatch(base.Request["sort"].ToString(), @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
            {
                // The flag is true only when order is exactly "desc"; any other value gives false.
                query.AddOrder(base.Request["sort"].ToString(), base.Request["order"] == "desc");
            }
            // This order is added after any caller sort, so e_index is either the only ordering or
            // the tiebreaker.
            query.AddOrder(SOLLAZO_Employee_DAL.e_index);
            this.BuildQuery(query);
            DataTable result = this.bll.PageingQuery(pageIndex, pageSize, query, out total);
            json.Accumulate("total", total);
            JsonArray array = new JsonArray();
            for (int i = 0; i < result.Rows.Count; i++)
            {
                DataRow row = result.Rows[i];
                JsonObject element = new JsonObject();
                element.Accumulate("id", row[SOLLAZO_Employee_DAL.e_id].ToString());
                // Under the e_did key the client receives the department name, not its id.
                element.Accumulate("e_did", row[SOLLAZO_Department_DAL.d_name].ToString());
                element.Accumulate("e_name", row[SOLLAZO_Employee_DAL.e_name].ToString());
                element.Accumulate("e_number", row[SOLLAZO_Employee_DAL.e_number].ToString());
                element.Accumulate("e_user", row[SOLLAZO_Employee_DAL.e_user].ToString());
                element.Accumulate("e_islogin", row[SOLLAZO_Employee_DAL.e_islogin].ToString());
                element.Accumulate("e_sex", row[SOLLAZO_Employee_DAL.e_sex].ToString());
                element.Accumulate("e_sort", row[SOLLAZO_Employee_DAL.e_sort].ToString());
                element.Accumulate("e_note", row[SOLLAZO_Employee_DAL.e_note].ToString());
                array.Add(element);
            }
            json.Accumulate("rows", array);
            // Ending the response stops further processing, so only the JSON object is sent.
            base.Response.Write(json);
            base.Response.End();
        }
    }
}
