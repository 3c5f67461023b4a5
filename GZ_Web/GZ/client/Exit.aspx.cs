/*
 * Signs the employee out on load by calling the employee business layer's exit routine.
 */
using GZ_BLL;
using System;
using System.Web.SessionState;
using System.Web.UI;

public class GZ_client_Exit : Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Employee_BLL.Exit();
    }
}
