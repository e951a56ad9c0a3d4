/*
 * Top navigation user control that reads the adminPath application setting on each page load into
 * a public field.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

//顶部导航条
public partial class acad_inc_adminTop : System.Web.UI.UserControl
{
    public string adminPath = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // ToString throws if the adminPath key is missing, because the AppSettings indexer then
        // returns null.
        adminPath = ConfigurationManager.AppSettings["adminPath"].ToString();
    }
}
