/*
 * Code-behind for the payroll page; its load handler only calls SOLLAZO_Admin_BLL.NotLoginBack.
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

public partial class GZ_system_SOLLAZO_Payroll_SOLLAZO_Payroll : System.Web.UI.Page {
    protected void Page_Load(object sender, EventArgs e) {
        GZ_BLL.SOLLAZO_Admin_BLL.NotLoginBack();
    }
}
