using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class about_index : System.Web.UI.Page
{
    protected inc_top top;
    protected inc_foot foot;

    public string sWebName = "", sWebTel = "", sWebQq = "";//网站名称,网站电话,网站QQ
    public string sAboutLeft = "";//单页左边分类模块
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo webinfo = new webinfo();
        sWebName = webinfo.name;
        sWebTel = webinfo.tel;
        sWebQq = webinfo.qq;


        sAboutLeft = tools.getTemplate("/template/aboutLeft.html");
    }
}
