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
        actionUpLoad.Attributes.Add("onclick", "showDiv('startUp')");
    
    }
  
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        string uid="";
        
        if(imageFileUpLoad.FileName.ToString()!=""){
            int divw=imageFileUpLoad.FileBytes.Length;
            if(divw>2000000){
                uploadps.InnerHtml="图片要小于1M";
                return;
            }
           
            uid = DateTime.Now.ToString("yyyyMMdd") + Convert.ToString(new Random().Next(10000)) + DateTime.Now.ToString("ss");
            string fileNameExtension=imageFileUpLoad.FileName.ToString();
            string fileNameExtension2 = fileNameExtension.Substring(fileNameExtension.Length - 3).ToLower();
            
            string uploadPath2,dirYear,dirMonth,uploadFileNames;
            string showFileName,showFileInputName,showFormName;
            
            DateTime dt = DateTime.Now;
            dirYear = dt.Year.ToString();
            dirMonth = dt.Month.ToString();
            
            if(fileNameExtension2=="jpg" || fileNameExtension2=="gif"){
                uploadPath2 = "/upload/" + dirYear + "/" + dirMonth + "/" + DateTime.Now.Day.ToString() + "/";
                if(!System.IO.Directory.Exists(Server.MapPath(uploadPath2))) {
                    System.IO.Directory.CreateDirectory(Server.MapPath(uploadPath2));
                }
                uploadFileNames = uid + "." + fileNameExtension2;
                imageFileUpLoad.SaveAs(Server.MapPath(uploadPath2 + uploadFileNames));
                
                showFileName = uploadPath2 + uploadFileNames;
                showFileName = showFileName.Substring(1, showFileName.Length - 1);
                showFileInputName = tools.requestDate("tn");
                showFormName = tools.requestDate("fn");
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
