using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class about_index : System.Web.UI.Page
{
    protected inc_top top;
    protected inc_foot foot;
}
