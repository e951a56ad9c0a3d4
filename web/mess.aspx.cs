/*
 * Resolves the uid, domain and dir through tools.domainToUid and forwards the s and p request
 * values to the domain's mess.asp page via tools.getBizSiteMess. A uid of "-1" or a dir of "0"
 * redirects to tishi.htm. An empty uid skips every branch, so the page renders normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class mess : System.Web.UI.Page 
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string strDomain="", strDir="";
        // s is URL-encoded so characters such as & or spaces cannot split the query string built
        // below; p is used as read.
        string strSs = Server.UrlEncode(tools.requestDate("s"));
        string strPage = tools.requestDate("p");
        string strUid = tools.domainToUid(out strDomain,out strDir);
        if( strUid!="" )
        {
            if( strUid!="-1" )
            {
                if( strDir!="0" )
                {
                    // For domain shop, uid 12, s abc and p 2 the path is
                    // /company/a/shop/mess.asp?id=12&s=abc&page=2.
                    tools.getBizSiteMess("http://" + System.Web.HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"].ToString() + "/company/a/" + strDomain + "/mess.asp?id=" + strUid + "&s=" + strSs + "&page="+strPage);
                    Response.End();

                }else
                {
                    System.Web.HttpContext.Current.Response.Redirect("http://" + System.Web.HttpContext.Current.Request.ServerVariables["server_name"].ToString() + "/tishi.htm");
                    System.Web.HttpContext.Current.Response.End();
                } 
            }else
            {
                System.Web.HttpContext.Current.Response.Redirect("http://" + System.Web.HttpContext.Current.Request.ServerVariables["server_name"].ToString() + "/tishi.htm");
                System.Web.HttpContext.Current.Response.End();
            }
        }

    }
}
