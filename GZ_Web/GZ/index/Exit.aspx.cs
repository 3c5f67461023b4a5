/*
 * Signs the current user out: every load of this page calls SOLLAZO_Admin_BLL.Exit and does
 * nothing else.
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

public class MAA_admin_index_Exit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Signing out is left entirely to SOLLAZO_Admin_BLL.Exit.
        SOLLAZO_Admin_BLL.Exit();
    }
}
