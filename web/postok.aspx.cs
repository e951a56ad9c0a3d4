/*
 * Confirmation page after posting: it copies site name, domain and the s2 setting from webinfo
 * into public fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class postok : System.Web.UI.Page
{
    public string messid = "";
    public string sWebName = "";
    public string sWebDomain = "";
    public string sTTopCount = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo a = new webinfo();
        sWebName = a.name;
        sWebDomain = a.domain;
        sTTopCount = a.s2;

        if (Request.QueryString != null)
        {
            // Stores the whole query string text, not a single parameter; for example, "?id=5"
            // gives "id=5".
            messid = Request.QueryString.ToString();
        }
    }
}
