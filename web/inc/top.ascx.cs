/*
 * On load, copies the site name, domain, QQ and phone from webinfo. It writes the result of
 * tools.valiHash straight to the response, and builds sTop from a template filled with those
 * values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class inc_top : System.Web.UI.UserControl
{
    public string keysword = "";
    public string hotKey = "热门搜索：";
    public string sWebName = "";
    public string sTop = "";
    public string sWebDomain = "";
    public string sWebQq = "";
    public string sWebTel = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo web = new webinfo();
        sWebName = web.name;
        sWebDomain = web.domain;
        sWebQq = web.qq;
        sWebTel = web.tel;


        // Response.Write during Load puts this text into the output ahead of the page's rendered
        // markup.
        Response.Write(tools.valiHash());

        // Each Replace swaps every occurrence of its placeholder, so the template may repeat a
        // token.
        sTop = tools.getTemplate("/template/top.html").Replace("${webtel}", sWebTel).Replace("${webqq}", sWebQq).Replace("${webdomain}", sWebDomain).Replace("${webname}", sWebName);


    }
}
