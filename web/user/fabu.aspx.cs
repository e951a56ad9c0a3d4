/*
 * Guards the product publishing page. A request failing tools.valiUser goes to /login/, and one
 * whose cookie id fails tools.valiVip goes to vip.aspx. Otherwise sWebName holds the site name
 * from webinfo and uid holds the cookie id.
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


public partial class user_fabu : System.Web.UI.Page
{
    public string user_name = "";
	public string uid = "";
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
		webinfo webData=new webinfo();
		sWebName = webData.name;
		
		uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
		if (!tools.valiVip(uid))
		{
			Response.Redirect("vip.aspx");
			Response.End();
			return;
		}
    }
}
