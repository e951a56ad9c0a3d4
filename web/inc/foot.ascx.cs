/*
 * Copies site details from a new webinfo instance into public string fields when the control
 * loads; before Page_Load runs, the fields are empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class inc_foot : System.Web.UI.UserControl
{
    public string sWebTel="";
    public string sWebQq="";
    public string sWebIpc="";
    public string sWebStat="";
    public string sWebDomain="";
    public string sWebName="";

    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo web = new webinfo();
        sWebDomain = web.domain;
        sWebTel = web.tel;
        sWebQq = web.qq;
        sWebIpc = web.ipc;
        sWebStat = web.stat;
        sWebName = web.name;
    }
}
