using System;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public class acad_biz_editUser : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    public string id = "";
    
    public string num = "";
    
    public string user_name = "";
    
    public string email = "";
    
    public string tel = "";
    
    public string about = "";
    
    public string link = "";
    
    public string phone = "";
    
    public string power = "";
    
    public string name = "";
    
    public string date = "";
    
    public string address = "";
    
    public string address_1 = "";
    
    public string sort_1 = "";
    
    public string sort_2 = "";
    
    public string pic = "";
    
    public string top_pic = "";
    
    public string bg_pic = "";
    
    public string url = "";
    
    public string page_style = "";
    
    public string regIp = "";
    
    public string city = "";
    
    public string faxes = "";
    
    public string keysword = "";
    
    public string sort = "";
    
    public string over_date = "";
    
    public string point = "";
    
    public string loginIp = "";
    
    public string kill = "";
    
    public string todayPoint = "";
    
    public string reviewCount = "";
    
    public string domain = "";
    
    public string domainDate = "";
    
    public string vip = "";
    
    public string video = "";
    
    public string vstartdate = "";
    
    public string voverdate = "";
    
    protected acad_inc_adminTop AdminTop1;

    protected void Page_Load(object sender, System.EventArgs e) {
        
        if (admin.valiAdmin()) {
            
            this.id = tools.requestDate("id");

            System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
            
            System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand("select * from zenravel_user_list where id=@id", Conn);
            Cmd.Parameters.AddWithValue("@id", (this.id == null || this.id.Trim() == "") ? (object)System.DBNull.Value : this.id.Trim());
            
            Conn.Open();
            
            System.Data.SqlClient.SqlDataReader Rs = Cmd.ExecuteReader();
            
            if (Rs.Read()) {
                
                this.user_name = Rs["zenravel_user_name"].ToString();
                
                this.email = Rs["zenravel_email"].ToString();
                
                this.tel = Rs["zenravel_tel"].ToString();
                
                this.about = tools.htmlToText(Rs["zenravel_about"].ToString());
                
                this.phone = Rs["zenravel_phone"].ToString();
                
                this.power = Rs["power"].ToString();
                
                this.num = Rs["zenravel_num"].ToString();
                
                this.video = Rs["zenravel_video"].ToString();
                
                this.vstartdate = Rs["zenravel_vstart_date"].ToString();
                
                this.voverdate = Rs["zenravel_vover_date"].ToString();
                
                if ((this.power == "1")) {
                    
                    this.power = "<span class=\"color1\">未审核</span>";
                }
                else {
                    
                    this.power = "<span class=\"color2\">已审核</span>";
                }

                this.name = Rs["zenravel_name"].ToString();
                
                this.date = Rs["zenravel_date"].ToString();
                
                this.address = Rs["zenravel_address"].ToString();
                
                this.address_1 = Rs["zenravel_address_1"].ToString();
                
                this.sort_1 = tools.sortIdToName(Rs["zenravel_sort_1"].ToString());
                
                this.sort_2 = Rs["zenravel_sort_2"].ToString();
                
                this.pic = Rs["zenravel_pic"].ToString();
                
                this.top_pic = Rs["zenravel_top_pic"].ToString();
                
                this.bg_pic = Rs["zenravel_bg_pic"].ToString();
                
                this.url = Rs["zenravel_url"].ToString();
                
                this.page_style = Rs["zenravel_page_style"].ToString();
                
                this.regIp = Rs["zenravel_Reg_Ip"].ToString();
                
                this.city = Rs["zenravel_city"].ToString();
                
                this.faxes = Rs["zenravel_faxes"].ToString();
                
                this.sort = tools.sortIdToName(Rs["zenravel_sort"].ToString());
                
                this.over_date = Rs["zenravel_over_date"].ToString();
                
                this.point = Rs["point"].ToString();
                
                this.loginIp = Rs["zenravel_Login_Ip"].ToString();
                
                this.kill = Rs["zenravel_kill"].ToString();
                
                this.todayPoint = Rs["zenravel_today_Point"].ToString();
                
                this.reviewCount = Rs["zenravel_reviewCount"].ToString();
                
                this.keysword = Rs["zenravel_keysword"].ToString();
                
                this.domain = Rs["zenravel_Domain"].ToString();
                
                this.domainDate = Rs["zenravel_DomainDate"].ToString();
                
                this.link = Rs["zenravel_Link"].ToString();
                
                this.vip = Rs["zenravel_vip"].ToString();
                
                Rs.Close();
                
                Cmd.Dispose();
                
                Conn.Close();
                
                Conn.Dispose();
                
                return;
            }

            Rs.Close();
            
            Conn.Close();
            
            Conn.Dispose();
            
            Response.Write("没有找到企业");
            
            Response.End();
            
            return;
        }
        
        Response.Redirect("../login.aspx");
        
        Response.End();
        
        return;
    }

    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
