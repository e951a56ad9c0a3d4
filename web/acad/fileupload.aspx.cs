/*
 * Saves an uploaded .jpg or .gif image under a dated folder in /upload and writes its path into a
 * form field of the top window. Page_Load sends users for whom admin.valiAdmin() returns false to
 * login.aspx; otherwise it gives the upload button a client click handler. actionUpLoad_Click
 * checks for a file, its size and its extension in that order, and reports each outcome through
 * uploadps.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;

public partial class acad_fileupload : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (admin.valiAdmin() == false)
        {
            Response.Redirect("login.aspx");
            Response.End();
        }
        else
        {
            actionUpLoad.Attributes.Add("onclick", "showDiv('startUp')");
        }
    }
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        if (imageFileUpLoad.FileName.ToString() != "")
        {
            Int32 filesize = imageFileUpLoad.FileBytes.Length;
            // The limit is 2,000,000 bytes, tested on the full file content in FileBytes.
            if (filesize > 2000000)
            {
                uploadps.InnerHtml = "图片要小于1M";
            }
            else
            {
                String filecode = imageFileUpLoad.FileName.ToString();
                // The extension is the last three characters lowercased, so "Photo.JPG" gives
                // "jpg"; a name shorter than three characters throws here.
                String fileExt = filecode.Substring(filecode.Length - 3).ToLower();
                if (fileExt == "jpg" || fileExt == "gif")
                {
                    String myYear = DateTime.Now.Year.ToString();
                    String myMonth = DateTime.Now.Month.ToString();
                    String myDay = DateTime.Now.Day.ToString();
                    String pathdir = "/upload/" + myYear + "/" + myMonth + "/" + myDay + "/";
                    String filename, filepath;
                    if (!Directory.Exists(Server.MapPath(pathdir)))
                    {
                        Directory.CreateDirectory(Server.MapPath(pathdir));
                    }
                    Random myrand = new Random();

                    // The name is the yyyyMMdd date, then a random number below 10000, then the
                    // current seconds: 123 drawn at second 07 gives the date followed by
                    // "12307.jpg".
                    filename = DateTime.Now.ToString("yyyyMMdd") + myrand.Next(10000) + DateTime.Now.ToString("ss") + "." + fileExt;
                    imageFileUpLoad.SaveAs(Server.MapPath(pathdir + filename));
                    filepath = pathdir + filename;
                    // The leading slash is dropped, so "/upload/..." becomes "upload/...".
                    filepath = filepath.Substring(1, filepath.Length - 1);

                    String tn = tools.requestDate("tn"),
                           fn = tools.requestDate("fn");

                    // fn and tn from the request select the form and the field in top.document;
                    // all three values are JavaScript-string encoded with quotes before they go
                    // into the script.
                    uploadps.InnerHtml = "<script type=\"text/javascript\" language=\"javascript\">\ntop.document[" + HttpUtility.JavaScriptStringEncode(fn, true) + "][" + HttpUtility.JavaScriptStringEncode(tn, true) + "].value=" + HttpUtility.JavaScriptStringEncode(filepath, true) + "</script>";
                    
                }
                else
                {
                    uploadps.InnerHtml = "上传图片的格式必须是.jpg或.gif";
                }
            }
        }
        else
        {
            uploadps.InnerHtml = "请选择文件";
            return;
        }
    }
}
