/*
 * Handles a delete request and answers with a JSON object holding a state of 1 or -1 and a data
 * value, then ends the response. A deleteKey parameter removes one record, and a deleteList
 * parameter removes the records in a comma-separated list. The login check runs first.
 */
using System;
using GZ_BLL;
using Jayrock.Json;

public partial class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        //调用用户登录状态检测
        SOLLAZO_Admin_BLL.NotLoginBack();

        // deleteKey is tested before deleteList, so a request that carries both only performs the
        // single delete.
        if (Request["deleteKey"] != null) {
            SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();
            JsonObject json = new JsonObject();
            try
            {


                // Success means Delete returned exactly 1 for the one-element array. Any other
                // count is reported as a failure.
                var result = bll.Delete(new string[] { Request["deleteKey"].ToString() }) == 1;

                if (result)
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
                // Any exception from Delete is turned into a state of -1 instead of propagating.
                json.Accumulate("state", -1);
                json.Accumulate("data", " 删除操作失败！是否存在关联信息！");
            }

            Response.Write(json);
            // Ending the response stops the page after the JSON, so no page markup is appended.
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {

            SOLLAZO_Overtime_BLL bll = new SOLLAZO_Overtime_BLL();

            JsonObject json = new JsonObject();

            var id = Request["deleteList"].ToString().Trim();

            // A blank or whitespace-only list is rejected before the business layer is called.
            if (id.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {

                try
                {
                    // Split keeps empty entries, so "a,,b" gives three keys, one of them empty.
                    var idList = id.Split(',');
                    var result = bll.Delete(idList);


                    json.Accumulate("state", 1);
                    // Unlike the single delete, whatever Delete returns is sent back unchecked as
                    // data, with a state of 1.
                    json.Accumulate("data", result);
                }
                catch (Exception)
                {

                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }

            }




            Response.Write(json);
            Response.End();


        }
    }
}
