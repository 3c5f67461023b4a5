/*
 * Serves the overtime page, doing nothing on load but call SOLLAZO_Admin_BLL.NotLoginBack, as the
 * other pages here do first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GZ_BLL;

public class GZ_system_SOLLAZO_Overtime_SOLLAZO_Overtime : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
    }
}
