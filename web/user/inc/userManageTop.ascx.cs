/*
 * Loads the signed-in user's row by the id stored in the qth8User cookie and turns it into display
 * strings: a coloured status span, the user name and a link to the company page. The form of the
 * link depends on webinfo's s7 value. If no row matches, all three stay empty.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class inc_userManageTop : System.Web.UI.UserControl
{
    public string userState = "";
    public string userName = "";
    public string uid = "";
    public string domain = "";
    public string sCompanyUrl = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo web = new webinfo();
        domain = web.domain;
        string webType = web.s7;
        
        // The cookie's id passes through tools.valiString and then reaches SQL only as the @id
        // parameter.
        uid=tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        SqlConnection svConn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand svComm = new SqlCommand("select id,power,zenravel_user_name,zenravel_name from zenravel_user_list where id=@id", svConn);
        svComm.Parameters.AddWithValue("@id", uid);
        svConn.Open();
        SqlDataReader svReader = svComm.ExecuteReader();
        if (svReader.Read())
        {
            // Order matters: power "0" wins even when the name is empty; otherwise a filled
            // zenravel_name gives the color2 span and an empty one gives the color1 span.
            if (svReader["power"].ToString() == "0")
            {
                userState = "<span class=\"color3\">已审核</span>";
            }else if (svReader["zenravel_name"].ToString() != "")
            {
                userState = "<span class=\"color2\">等待审核中</span>";
            }else
            {
                userState = "<span class=\"color1\">请完善资料</span>";
            }

            userName = svReader["zenravel_user_name"].ToString();
            if(webType=="0"){
                sCompanyUrl = "<a href=\"http://www."+domain+"/company/company_" + uid + ".html\" target=\"_blank\">www."+domain+"/company/company_" + uid + ".html</a>";
            }
            else
            {
                sCompanyUrl = "<a href=\"http://www." + userName + "." + domain + "\" target=\"_blank\">www." + userName + "." + domain + "</a>";
            }
            
        }
        svReader.Close();
        svReader.Dispose();
        svConn.Close();
        svConn.Dispose();

    }
}
