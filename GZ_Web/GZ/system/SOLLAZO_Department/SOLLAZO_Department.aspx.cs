/*
 * Serves the department page shell, and on load does nothing but call
 * SOLLAZO_Admin_BLL.NotLoginBack, the same gate each other department page here runs first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Jayrock.Json;
using GZ_Common;
using GZ_Model;
using GZ_DAL;
using GZ_BLL;
using GZ_DBUtility;

public partial class GZ_system_SOLLAZO_Department : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        SOLLAZO_Admin_BLL.NotLoginBack();
    }
}
