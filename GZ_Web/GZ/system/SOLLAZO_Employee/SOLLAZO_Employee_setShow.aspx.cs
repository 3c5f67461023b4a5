/*
 * Updates one setting of an employee record and replies with a JSON object holding a state (1
 * saved, -1 failed) and a message. The request needs id, show and column. The record is loaded by
 * id; e_islogin is changed when column names it; the whole model is then written back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DBUtility = GZ_DBUtility;
using Model = GZ_Model;
using BLL = GZ_BLL;
using Common = GZ_Common;
using GZ_DAL;
using Jayrock.Json;

public partial class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_setShow : System.Web.UI.Page {
    protected void Page_Load(object sender, EventArgs e) {
        GZ_BLL.SOLLAZO_Admin_BLL.NotLoginBack();
        if (Request["id"] != null && Request["show"] != null && Request["column"] != null)
        {
            JsonObject jsonObj = new JsonObject();
            // Only the exact string "true" counts as true. "True" or "1" becomes false.
            bool isTrue = Request["show"].ToString() == "true";
            string column = Request["column"].ToString();
            BLL.SOLLAZO_Employee_BLL bll = new BLL.SOLLAZO_Employee_BLL();
            Model.SOLLAZO_Employee_Model model = bll.GetModel(new Guid(Request["id"].ToString()));
            // Any other column value leaves the model unchanged, but Update still runs on it.
            if (column == "e_islogin") {
                model.e_islogin = isTrue;
            }
            bool result = bll.Update(model);
            if (result)
            {
                jsonObj.Accumulate("state", 1);
                jsonObj.Accumulate("data", "已保存设置！");
            }
            else
            {
                jsonObj.Accumulate("state", -1);
                jsonObj.Accumulate("data", "保存设置失败！");
            }
            Response.Write(jsonObj);
            // Ending the response here keeps the page markup out of the JSON reply.
            Response.End();
        }
    }
}
