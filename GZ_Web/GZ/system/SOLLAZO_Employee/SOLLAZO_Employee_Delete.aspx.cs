/*
 * Deletes employees and reports the outcome as JSON with a state of 1 or -1 and a data message or
 * count. A deleteKey request removes one record and succeeds only if exactly one row is reported
 * deleted. A deleteList request removes each comma-separated key and returns the count. Any
 * exception is reported as a failure suggesting linked records exist, and a request with neither
 * parameter writes nothing here.
 */
using GZ_BLL;
using Jayrock.Json;
using System;
using System.Web.SessionState;
using System.Web.UI;

public class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Delete : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string[] keys;
        SOLLAZO_Admin_BLL.NotLoginBack();
        if (base.Request["deleteKey"] != null)
        {
            SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();
            JsonObject json = new JsonObject();
            try
            {
                keys = new string[] { base.Request["deleteKey"].ToString() };
                if (bll.Delete(keys) == 1)
                {
                    json.Accumulate("state", 1);
                    json.Accumulate("data", "已删除该项!");
                }
                else
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", " 删除操作失败！是否存在关联信息！");
            }
            base.Response.Write(json);
            base.Response.End();
        }
        else if (base.Request["deleteList"] != null)
        {
            SOLLAZO_Employee_BLL bll = new SOLLAZO_Employee_BLL();
            JsonObject json = new JsonObject();
            string list = base.Request["deleteList"].ToString().Trim();
            // A blank list is rejected before any delete is attempted.
            if (list.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Split entries are not trimmed, so a list like "a, b" passes " b" with its
                    // leading space.
                    keys = list.Split(new char[] { ',' });
                    int count = bll.Delete(keys);
                    json.Accumulate("state", 1);
                    json.Accumulate("data", count);
                }
                catch (Exception)
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            base.Response.Write(json);
            base.Response.End();
        }
    }
}
