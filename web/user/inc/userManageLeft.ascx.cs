/*
 * Marks one of nine menu entries as current: the value passed through selectValue picks which
 * sortN field gets the string "check".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class inc_userManageLeft : System.Web.UI.UserControl
{
    public string sortValue="";
    public string sort1="",sort2="",sort3="",sort4="",sort5="",sort6="",sort7="",sort8="",sort9="";

    /// <summary>
    /// Write-only; it must be set before Page_Load runs, because the switch reads sortValue only at
    /// that point.
    /// </summary>
    public string selectValue
    {
        set { sortValue = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the exact strings "1" to "9" match; e.g. "3" sets sort3, while an empty or any
        // other value leaves all nine empty.
        switch(sortValue) { 
            case "1":
                sort1="check";break;
            case "2":
                sort2="check";break;
            case "3":
                sort3="check";break;
            case "4":
                sort4="check";break;
            case "5":
                sort5="check";break;
            case "6":
                sort6="check";break;
            case "7":
                sort7="check";break;
            case "8":
                sort8="check";break;
            case "9":
                sort9="check";break;
        
        }

    }



}
