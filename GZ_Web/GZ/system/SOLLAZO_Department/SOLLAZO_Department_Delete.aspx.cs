/*
 * Handles AJAX deletion of departments and replies with JSON carrying state 1 or -1 plus a message
 * or a count. deleteKey removes one id, and deleteList takes ids separated by commas. Exceptions
 * from bll.Delete are caught and reported as a failure that suggests related records may exist.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jayrock.Json;
using GZ_BLL;

public partial class GZ_system_SOLLAZO_Department_Delete : System.Web.UI.Page
{
    public GZ_system_SOLLAZO_Department_Delete()
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
        //删除单项
        if (Request["deleteKey"] != null)
        {
            SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
            JsonObject jo = new JsonObject();
            try
            {
                //获取编号
                bool flag = bll.Delete(new string[] { Request["deleteKey"].ToString() }) == 1;
                if (flag)
                {
                    jo.Accumulate("state", 1);
                    jo.Accumulate("data","已删除该项!");
                }
                else
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", " 删除操作失败！是否存在关联信息！");
            }
            Response.Write(jo);
            Response.End();//阻止输出ASPX页面
        }
        //删除多项
        else if (Request["deleteList"] != null)
        {
            SOLLAZO_Department_BLL bll = new SOLLAZO_Department_BLL();
            JsonObject jo = new JsonObject();
            string deleteList = Request["deleteList"].ToString().Trim();
            // A blank list is rejected before Delete is called.
            if (deleteList.Trim() == string.Empty)
            {
                jo.Accumulate("state", -1);
                jo.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Split keeps empty entries, so "a,,b" passes three strings, one of them
                    // empty. The returned count is whatever Delete reports, and it can be lower
                    // than the number of ids sent.
                    string[] strArr = deleteList.Split(new char[] { ',' });
                    int count = bll.Delete(strArr);
                    jo.Accumulate("state", 1);
                    jo.Accumulate("data", count);
                }
                catch (Exception)
                {
                    jo.Accumulate("state", -1);
                    jo.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(jo);
            Response.End();//阻止输出ASPX页面
        }
    }
}
