/*
 * Prepares the posting form by reading the site name, second slogan and city from webinfo, then
 * requiring a category pair in parameter s. Without s, the visitor is sent to postsort.aspx, whose
 * links supply s as "parentId,childId". The two ids are turned into names for sSort1 and sSort2,
 * and the form fields are prefilled from subkeys of the zenravel cookie when that cookie exists.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class post : System.Web.UI.Page
{
    protected inc_top top;
    protected inc_foot foot;

    public string title = "";
    public string content = "";
    public string name = "";
    public string price = "";
    public string overdate = "";
    public string sSort = "";

    public string sRandom = "";
    public string sort = "";
    public string address = "";
    public string address1 = "";
    public string pic = "";
    public string sWebName = "";
    public string sWebCity = "";
    public string sWebSitesay1 = "";

    public string adminpassword = "";
    public string qq = "";
    public string tel = "";
    public string phone = "";

    public string bt = "全部信息";
    public string bt1 = "";

    public string sSort1 = "";
    public string sSort2 = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative Expires marks the response as already expired, so the browser fetches the
        // form again instead of reusing a cached copy.
        Response.Expires = -1;

        webinfo info = new webinfo();
        sWebName = info.name;
        sWebSitesay1 = info.sitesay1;
        sWebCity = info.city;

        Random rnd = new Random();
        // A new random non-negative integer is generated for each request and exposed to the page
        // as sRandom.
        sRandom = rnd.Next().ToString();

        sSort = tools.requestDate("s");

        if (sSort == "")
        {
            // Response.Redirect with a single argument ends the response, so the cookie code below
            // does not run for this request.
            Response.Redirect("postsort.aspx");
        }
        else
        {
            string[] sSorts = sSort.Split(',');
            // A value without a comma leaves sSort1 and sSort2 empty. A non-numeric part parses to
            // 0 and is looked up as "0".
            if (sSorts.Length > 1)
            {
                int iSort1;
                int iSort2;
                int iType = 0;

                int.TryParse(sSorts[0], out iSort1);
                int.TryParse(sSorts[1], out iSort2);

                // Both lookups share iType, so the second call receives whatever value the first
                // call left in it.
                sSort1 = tool.idToName(iSort1.ToString(), ref iType);
                sSort2 = tool.idToName(iSort2.ToString(), ref iType);
            }
        }

        // Each subkey is URL-decoded and copied into the matching public field, restoring input
        // the visitor entered earlier.
        if (Request.Cookies["zenravel"] != null)
        {
            title = Server.UrlDecode(Request.Cookies["zenravel"]["title"].ToString());
            content = Server.UrlDecode(Request.Cookies["zenravel"]["content"].ToString());
            name = Server.UrlDecode(Request.Cookies["zenravel"]["name"].ToString());
            price = Server.UrlDecode(Request.Cookies["zenravel"]["price"].ToString());
            sort = Server.UrlDecode(Request.Cookies["zenravel"]["sort"].ToString());
            adminpassword = Server.UrlDecode(Request.Cookies["zenravel"]["adminpassword"].ToString());
            qq = Server.UrlDecode(Request.Cookies["zenravel"]["qq"].ToString());
            tel = Server.UrlDecode(Request.Cookies["zenravel"]["tel"].ToString());
            phone = Server.UrlDecode(Request.Cookies["zenravel"]["phone"].ToString());
            address = Server.UrlDecode(Request.Cookies["zenravel"]["address"].ToString());
            address1 = Server.UrlDecode(Request.Cookies["zenravel"]["address1"].ToString());
            pic = Server.UrlDecode(Request.Cookies["zenravel"]["pic"].ToString());
            overdate = Server.UrlDecode(Request.Cookies["zenravel"]["overdate"].ToString());
        }
    }
}
