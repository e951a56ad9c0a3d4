using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class about_index : System.Web.UI.Page
{
	public string sWebAbout = "";
	public string sWebTel = "";
	public string sWebQq = "";
	public string sWebName = ""; 
	public string sWebAddress = "";
	public string sWebEmail = "";
	public string sAboutLeft = "";
    protected void Page_Load(object sender, EventArgs e)
    {
		CtrlPage p = new CtrlPage(typeof(webinfo));
		webinfo model = (webinfo)p.GetModel();
		sWebAbout = model.about;
		sWebQq = model.qq;
		sWebTel = model.tel;
		sWebName = model.name;
		sWebAddress = model.address;
		sWebEmail = model.email;
		sAboutLeft = tools.getTemplate("/template/aboutLeft.html");
    }
}
