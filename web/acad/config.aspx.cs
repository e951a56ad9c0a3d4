/*
 * Lets an administrator view and edit one row of site-wide settings held in the zenravel_webconfig
 * table. Page_Load checks admin access and, on the first non-postback request only, copies that
 * row's columns into the form controls. Rich-text fields are turned to plain text for editing and
 * back to HTML on save. btPost_ServerClick reads the controls back, maps checkboxes and radio
 * buttons to 0/1 flags, and writes every column in one UPDATE.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;



/// <summary>
/// Implements IRequiresSessionState so session state is available to the page and to the admin
/// check it calls.
/// </summary>
public class acad_config : System.Web.UI.Page, IRequiresSessionState
{
    protected acad_inc_adminTop AdminTop1;
    protected HtmlInputText name;
    protected HtmlInputText domain;
    protected HtmlInputText title;
    protected HtmlInputText keywords;
    protected HtmlInputText description;
    protected HtmlInputText city;
    protected HtmlInputText tel;
    protected HtmlInputText qq;
    protected HtmlInputText email;
    protected HtmlInputText address;
    protected HtmlInputText ipc;
    protected HtmlTextArea stat;
    protected HtmlInputCheckBox cbS3;
    protected HtmlInputCheckBox cbS5;
    protected HtmlInputCheckBox cbS7;
    protected RadioButton rbS80;
    protected RadioButton rbS81;
    protected HtmlInputText s4;
    protected HtmlInputText s1;
    protected HtmlInputText s2;
    protected HtmlInputText s6;
    protected HtmlTextArea sitesay;
    protected HtmlTextArea sitesay1;
    protected HtmlTextArea about;
    protected HtmlInputSubmit btPost;
    protected HtmlForm Form1;

    /// <summary>
    /// Casts Context.Profile to DefaultProfile; the cast throws InvalidCastException if the
    /// configured profile object is of another type.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }


    protected HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Starts empty and is set to an alert script only after the UPDATE in btPost_ServerClick
    /// returns without throwing.
    /// </summary>
    public string sJs = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, including postbacks, before any settings are read or written.
        admin.valiAdmin("login.aspx");

        // Page_Load runs before the button's click handler, so loading only on the first request
        // keeps the database from overwriting what the user just posted.
        if (!this.Page.IsPostBack)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["connStr"].ToString();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // Only the first row is read; if the table is empty, Read returns false and every
                // control keeps its markup default.
                SqlCommand comm = new SqlCommand("select top 1 * from zenravel_webconfig", conn);
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    name.Value = reader["qth8Name"].ToString();
                    domain.Value = reader["qth8Domain"].ToString();
                    city.Value = reader["qth8city"].ToString();
                    keywords.Value = reader["qth8keywords"].ToString();
                    description.Value = reader["qth8description"].ToString();
                    title.Value = reader["qth8Title"].ToString();
                    sitesay.Value = tools.htmlToText(reader["qth8Sitesay"].ToString());
                    about.Value = tools.htmlToText(reader["qth8About"].ToString());
                    stat.Value = reader["qth8stat"].ToString();
                    tel.Value = reader["qth8tel"].ToString();
                    qq.Value = reader["qth8qq"].ToString();
                    ipc.Value = reader["qth8ipc"].ToString();
                    sitesay1.Value = tools.htmlToText(reader["qth8Sitesay1"].ToString());
                    address.Value = reader["qth8Address"].ToString();
                    email.Value = reader["qth8Email"].ToString();
                    s1.Value = reader["qth8s1"].ToString();
                    s2.Value = reader["qth8s2"].ToString();
                    s4.Value = reader["qth8s4"].ToString();
                    s6.Value = reader["qth8s6"].ToString();
                    // The flag columns do not map the same way: cbS3 and cbS5 are checked when the
                    // stored value is "0", while cbS7 is checked when it is anything other than
                    // "0".
                    if (reader["qth8s3"].ToString() == "0")
                    {
                        cbS3.Checked = true;
                    }
                    else
                    {
                        cbS3.Checked = false;
                    }
                    if (reader["qth8s7"].ToString() == "0")
                    {
                        cbS7.Checked = false;
                    }
                    else
                    {
                        cbS7.Checked = true;
                    }
                    if (reader["qth8s5"].ToString() == "0")
                    {
                        cbS5.Checked = true;
                    }
                    else
                    {
                        cbS5.Checked = false;
                    }
                    // Exactly one radio button is set. "0" selects rbS80, and any other value,
                    // including an empty string from a null column, selects rbS81.
                    if (reader["qth8s8"].ToString() == "0")
                    {
                        rbS80.Checked = true;
                    }
                    else { rbS81.Checked = true; }
                }
                reader.Close();
                conn.Close();
                conn.Dispose();
            }
        }
    }
    protected void btPost_ServerClick(object sender, EventArgs e)
    {
        // These initial values are overwritten by TryParse, which writes 0 on failure, so each
        // default is re-applied in the failure branch. For example, s1 = "abc" or "" gives i1 =
        // 48.
        int i1 = 48;
        int i2 = 10;
        int i3 = 0;
        int i4 = 30;
        int i5 = 0;
        int i6 = 1024;        
        if (!int.TryParse(s1.Value, out i1)) { i1 = 48; }
        if (!int.TryParse(s2.Value, out i2)) { i2 = 10; }
        if (!int.TryParse(s4.Value, out i4)) { i4 = 30; }
        if (!int.TryParse(s6.Value, out i6)) { i6 = 1024; }
        int i7 = 0;
        int i8 = 0;
        // This writes back the mapping Page_Load reads: a checked cbS3 or cbS5 stores 0 and a
        // checked cbS7 stores 1, so a load followed by a save leaves the flags unchanged.
        if (cbS3.Checked)
        { i3 = 0; }
        else { i3 = 1; }
        if (cbS5.Checked)
        { i5 = 0; }
        else { i5 = 1; }
        if (cbS7.Checked)
        { i7 = 1; }
        else { i7 = 0; }

        if (rbS80.Checked)
        {
            i8 = 0;
        }
        else
        {
            i8 = 1;
        }
        
        // These three fields went through htmlToText on load, so textToHtml turns them back into
        // HTML before storage.
        string Sitesay = tools.textToHtml(sitesay.Value);
        string Sitesay1 = tools.textToHtml(sitesay1.Value);
        string about2 = tools.textToHtml(about.Value);
        string tel3 = tools.valiSqlStr(tel.Value);
        string qq2 = tools.valiSqlStr(qq.Value);
        string ipc2 = tools.valiSqlStr(ipc.Value);
        string stat2 = tools.valiSqlStr(stat.Value);
        string address2 = tools.valiSqlStr(address.Value);
        string email2 = tools.valiSqlStr(email.Value);
        string connectionString = ConfigurationManager.ConnectionStrings["connStr"].ToString();
        using (SqlConnection conn = new SqlConnection(connectionString))
        {
            // The numeric settings are concatenated straight into the SQL. They can only be ints
            // produced above, while every text value goes in as a parameter. The statement has no
            // WHERE clause, so it sets these columns on every row of the table.
            SqlCommand comm = new SqlCommand("update zenravel_webconfig set qth8Name=@name,qth8Domain=@domain,qth8City=@city,qth8Keywords=@keywords,qth8Description=@description,qth8Title=@title,qth8Sitesay=@sitesay,qth8Sitesay1=@sitesay1,qth8about=@about,qth8tel=@tel,qth8qq=@qq,qth8ipc=@ipc,qth8stat=@stat,qth8Address=@address,qth8Email=@email,qth8s1=" + i1 + ",qth8s2=" + i2 + ",qth8s3=" + i3 + ",qth8s4=" + i4 + ",qth8s5=" + i5 + ",qth8s6=" + i6 + ",qth8S7=" + i7 + ",qth8s8=" + i8 + "", conn);
            // The null-coalescing casts turn any null control value into DBNull.Value, because
            // AddWithValue cannot send a C# null.
            comm.Parameters.AddWithValue("@name", (object)name.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@domain", (object)domain.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@city", (object)city.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@keywords", (object)keywords.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@description", (object)description.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@title", (object)title.Value ?? DBNull.Value);
            comm.Parameters.AddWithValue("@sitesay", (object)Sitesay ?? DBNull.Value);
            comm.Parameters.AddWithValue("@sitesay1", (object)Sitesay1 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@about", (object)about2 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@tel", (object)tel3 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@qq", (object)qq2 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@ipc", (object)ipc2 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@stat", (object)stat2 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@address", (object)address2 ?? DBNull.Value);
            comm.Parameters.AddWithValue("@email", (object)email2 ?? DBNull.Value);
            conn.Open();
            comm.ExecuteNonQuery();
            conn.Close();
            conn.Dispose();
        }

        // Reached only when ExecuteNonQuery does not throw, so an exception during the update
        // leaves sJs empty.
        sJs = "<script>alert(\"修改成功!\")</script>";
    }
}
