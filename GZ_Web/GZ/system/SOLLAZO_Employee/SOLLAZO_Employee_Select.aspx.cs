/*
 * Runs the admin login check on load; the page has no further server logic.
 */
using GZ_BLL;
using System;
using System.Web.SessionState;
using System.Web.UI;

public class GZ_system_SOLLAZO_Employee_SOLLAZO_Employee_Select : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
    }
}
