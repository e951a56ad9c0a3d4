/*
 * Handles one image upload and reports the result to script in the topmost window. Page_Load wires
 * the file input so that choosing a file clicks the actionUpLoad button and calls top.showStartUp
 * with the n query value. actionUpLoad_Click checks the size and extension and saves the file
 * under a per-day folder with a generated name. It then writes a script into uploadps that calls
 * top.valiUpPic with that n value and the saved path, or with an empty path when the file is
 * rejected.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public partial class user_actionUpLoad1 : System.Web.UI.Page
{
    public string picname = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        picname = tools.requestDate("n");
        if (tools.valiRefer() && tools.valiUser())
        {
            imageFileUpLoad.Attributes.Add("onchange", "actionUpLoad.click(); top.showStartUp('"+picname+"');");
            imageFileUpLoad.Attributes.Add("size", "1");
        }
        else
        {
            Response.End();
        }
    }
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        if (imageFileUpLoad.FileName.ToString() != "")
        {
            int imageFileSize = imageFileUpLoad.FileBytes.Length;
            // Files over 2000000 bytes are rejected with the alert below and an empty path.
            if (imageFileSize > 2000000)
            {
                uploadps.InnerHtml = "<script language=\"javascript\" type=\"text/javascript\">\r\nalert(\"图片要小于1M\")\r\ntop.valiUpPic(\"" + picname + "\",\"\")</script>";
            }
            else
            {
                string imageName = imageFileUpLoad.FileName.ToString();
                // The extension is the last three characters in lower case, so "a.JPG" gives
                // "jpg", while "jpeg" gives "peg" and is refused.
                string ImageType = imageName.Substring(imageName.Length - 3).ToLower();
                if (ImageType == "jpg" || ImageType == "gif")
                {
                    string year;
                    string month;
                    string filePath;
                    year = DateTime.Now.Year.ToString();
                    month = DateTime.Now.Month.ToString();
                    // Month and day are not zero-padded, so month 3 and day 5 give the folder
                    // segments "3/5/".
                    filePath = "/upload/" + year + "/" + month + "/" + DateTime.Now.Day.ToString() + "/";
                    if (!Directory.Exists(Server.MapPath(filePath)))
                    {
                        Directory.CreateDirectory(Server.MapPath(filePath));
                    }
                    Random ram = new Random();
                    // The name joins yyyyMMdd, a random number from 0 to 9999, the two-digit
                    // seconds and the checked extension.
                    string renameImage = DateTime.Now.ToString("yyyyMMdd") + ram.Next(10000) + DateTime.Now.ToString("ss") + "." + ImageType;
                    imageFileUpLoad.SaveAs(Server.MapPath(filePath + renameImage));
                    string filePath1 = filePath + renameImage;
                    // Drops the leading slash, so the path passed to valiUpPic is relative, such
                    // as "upload/.../name.jpg".
                    filePath1 = filePath1.Substring(1, filePath1.Length - 1);

                    tools.requestDate("tn");
                    tools.requestDate("fn");
                    uploadps.InnerHtml = "<script language=\"javascript\" type=\"text/javascript\">\r\ntop.valiUpPic(\"" + picname + "\",\"" + filePath1 + "\")</script>";
                }
                else
                {
                    uploadps.InnerHtml = "<script language=\"javascript\" type=\"text/javascript\">\r\nalert(\"上传图片的格式必须是.jpg或.gif\")\r\ntop.valiUpPic(\""+picname+"\",\"\")</script>";
                }
            }
        }
    }
}
