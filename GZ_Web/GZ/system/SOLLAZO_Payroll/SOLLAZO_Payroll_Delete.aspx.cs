/*
 * Deletes payroll records and answers with a JSON object holding a state (1 or -1) and data. A
 * deleteKey value removes one record; a deleteList value removes a comma-separated set. Both paths
 * pass a string array to SOLLAZO_Payroll_BLL.Delete and catch any exception as a failure. When
 * both values are sent, only deleteKey is handled.
 */
using System;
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
using Jayrock.Json;

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GZ_BLL.SOLLAZO_Admin_BLL.NotLoginBack();
        if (Request["deleteKey"] != null)
        {
            GZ_BLL.SOLLAZO_Payroll_BLL bll = new BLL.SOLLAZO_Payroll_BLL();
            JsonObject jsonObj = new JsonObject();

            try
            {
                // A single delete counts as success only when Delete reports exactly one record
                // removed. Any other count is reported as a failure.
                if (bll.Delete(new string[] { Request["deleteKey"].ToString() }) == 1)
                {
                    jsonObj.Accumulate("state", 1);
                    jsonObj.Accumulate("data", "已删除该项!");
                }
                else
                {
                    jsonObj.Accumulate("state", -1);
                    jsonObj.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                // An exception from Delete becomes a -1 reply instead of an error page.
                jsonObj.Accumulate("state", -1);
                jsonObj.Accumulate("data", " 删除操作失败！是否存在关联信息！");
            }

            Response.Write(jsonObj);
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            GZ_BLL.SOLLAZO_Payroll_BLL bll = new BLL.SOLLAZO_Payroll_BLL();
            JsonObject jsonObj = new JsonObject();
            string _select = Request["deleteList"].ToString().Trim();

            // A blank list is refused before Delete is called.
            if (_select.Trim() == string.Empty)
            {
                jsonObj.Accumulate("state", -1);
                jsonObj.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // The list is split on commas only, so "a,b" gives two keys. Entries are not
                    // trimmed.
                    string[] _selectList = _select.Split(new char[] { ',' });
                    int c = bll.Delete(_selectList);

                    jsonObj.Accumulate("state", 1);
                    // The count of deleted records is returned as data with state 1, even when the
                    // count is zero.
                    jsonObj.Accumulate("data", c);
                }
                catch (Exception)
                {
                    jsonObj.Accumulate("state", -1);
                    jsonObj.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }

            Response.Write(jsonObj);
            Response.End();
        }
    }
}
