/*
 * Copies site details from a new webinfo object into public string fields, and loads a template
 * into sAboutLeft, on each page load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class about_index : System.Web.UI.Page
{
    /// <summary>
    /// These fields hold empty strings until Page_Load assigns them.
    /// </summary>
    public string sWebAbout = "";
    public string sWebTel = "";
    public string sWebQq = "";
    public string sWebName = "";
    public string sWebAddress = "";
    public string sWebEmail = "";
    public string sAboutLeft = "";
    public string sLink1 = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // A new webinfo is created on every request, and its values are copied one field at a
        // time.
        webinfo pWebinfo = new webinfo();
        sWebAbout = pWebinfo.about;
        sWebQq = pWebinfo.qq;
        sWebTel = pWebinfo.tel;
        sWebName = pWebinfo.name;
        sWebAddress = pWebinfo.address;
        sWebEmail = pWebinfo.email;
        sLink1 = pWebinfo.link1;

        sAboutLeft = tools.getTemplate("/template/aboutLeft.html");
    }
}
