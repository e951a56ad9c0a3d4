/*
 * Handles an image upload postback. A chosen file of at most 2000000 bytes whose name ends in jpg
 * or gif is saved under a per-day folder with a generated name. Every outcome is written into
 * uploadps, either as a message or as a script that puts the saved path into a field of the top
 * window's form and then submits that form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class inc_fileUpLoad : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.FileUpload imageFileUpLoad;
    protected System.Web.UI.WebControls.Button actionUpLoad;
    protected System.Web.UI.HtmlControls.HtmlGenericControl uploadps;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Adds a client-side onclick that calls showDiv('startUp') before the button posts back.
        actionUpLoad.Attributes.Add("onclick", "showDiv('startUp')");
    
    }
  
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        string newName="";
        
        if(imageFileUpLoad.FileName.ToString()!=""){
            int imageFileSize=imageFileUpLoad.FileBytes.Length;
            // The size is taken from the bytes already in memory, so an oversized file is refused
            // before any folder or file is created.
            if(imageFileSize>2000000){
                uploadps.InnerHtml="图片要小于1M";
                return;
            }
           
            // The name is the day stamp, then a random number from 0 to 9999 with no padding, then
            // the current second; e.g. random 42 at second 07 gives the date digits followed by
            // 4207.
            newName = DateTime.Now.ToString("yyyyMMdd") + Convert.ToString(new Random().Next(10000)) + DateTime.Now.ToString("ss");
            string imageName=imageFileUpLoad.FileName.ToString();
            // Only the last three characters are compared, lowercased, so "a.JPG" gives "jpg" and
            // "a.jpeg" gives "peg", which is refused.
            string imageType = imageName.Substring(imageName.Length - 3).ToLower();
            
            string uploadPath,dirYear,dirMonth,uploadFileName;
            string showFileName,showFileInputName,showFormName;
            
            DateTime dt = DateTime.Now;
            dirYear = dt.Year.ToString();
            dirMonth = dt.Month.ToString();
            
            if(imageType=="jpg" || imageType=="gif"){
                uploadPath = "/upload/" + dirYear + "/" + dirMonth + "/" + DateTime.Now.Day.ToString() + "/";
                if(!System.IO.Directory.Exists(Server.MapPath(uploadPath))) {
                    System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath));
                }
                uploadFileName = newName + "." + imageType;
                imageFileUpLoad.SaveAs(Server.MapPath(uploadPath + uploadFileName));
                
                showFileName = uploadPath + uploadFileName;
                // Drops the leading slash, turning "/upload/Y/M/D/name.jpg" into
                // "upload/Y/M/D/name.jpg".
                showFileName = showFileName.Substring(1, showFileName.Length - 1);
                showFileInputName = tools.requestDate("tn");
                showFormName = tools.requestDate("fn");
                // Each value is encoded with surrounding quotes, so the form name, field name and
                // path reach the script as quoted string literals used as indexers.
                uploadps.InnerHtml = "<script type=\"text/javascript\" language=\"javascript\">\ntop.document[" + HttpUtility.JavaScriptStringEncode(showFormName, true) + "][" + HttpUtility.JavaScriptStringEncode(showFileInputName, true) + "].value=" + HttpUtility.JavaScriptStringEncode(showFileName, true) + "\ntop.document[" + HttpUtility.JavaScriptStringEncode(showFormName, true) + "].submit()</script>";
            }
            else
            {
                uploadps.InnerHtml = "上传图片的格式必须是.jpg或.gif";
            }
        }
        else {
            uploadps.InnerHtml = "请选择文件";
        }

     }
}
