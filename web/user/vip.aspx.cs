/*
 * Renders the page that fabu.aspx and myWebsite.aspx send non-VIP users to. It requires only
 * tools.valiUser, sends other requests to /login/, and fills sWebName from webinfo.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;


public partial class user_vip : System.Web.UI.Page
{
    public string sWebName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
		string loginFile = "/login/";
		if (!tools.valiUser())
		{
			Response.Redirect(loginFile);
			Response.End();
			return;
		}
		webinfo webData = new webinfo();
		sWebName = webData.name;
    }
}
