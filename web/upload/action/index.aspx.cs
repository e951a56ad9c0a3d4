/*
 * Image upload page. On load it shows a size limit read from webinfo's s6, taken as kilobytes with
 * a default of 1024. On click it checks the upload against that limit and a jpg or gif suffix,
 * then saves it under a per-day folder with a generated name. It then writes a script that puts
 * the saved path into a field of a form in the top window and calls a callback there, all three
 * named by the tn, fn and dn request values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public class uploadac_index : System.Web.UI.Page
{
    protected FileUpload imageFileUpLoad;
    protected Button actionUpLoad;
    protected HtmlGenericControl uploadps;

    /// <summary>
    /// The limit as display text, set by both Page_Load and the click handler.
    /// </summary>
    public string sFileByte = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.actionUpLoad.Attributes.Add("onclick", "showDiv('startUp')");
        webinfo w = new webinfo();
        //如果配置文件有大小这里就会显示大小
        int iSize = 1024;
        // TryParse leaves 0 on failure, so the default has to be set again here.
        if (!int.TryParse(w.s6, out iSize)) { iSize = 1024; }
        if (iSize >= 1024)
        {
            // For example, 1536 gives "1.50M", while 512 stays "512K".
            double n = iSize / 1024.0;
            sFileByte = n.ToString("0.00") + "M";
        }
        else
        {
            sFileByte = iSize.ToString() + "K";
        }
        this.uploadps.InnerHtml = "<strong>提示</strong>：文件大小" + sFileByte + "以内，格式jpg、gif";
    }
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        if (this.imageFileUpLoad.FileName.ToString() != "")
        {   
            //对上传文件的大小进行限制
            webinfo w = new webinfo();
            int iConfigFileByte = 1024;
            if (!int.TryParse(w.s6,out iConfigFileByte)) { iConfigFileByte = 1024; }

            if (iConfigFileByte >= 1024)
            {
                double n = iConfigFileByte / 1024.0;
                this.sFileByte = n.ToString("0.00") + "M";
            }
            else
            {
                this.sFileByte = iConfigFileByte.ToString() + "K";
            }
            // Turns kilobytes into bytes, so 1024 becomes 1048576.
            iConfigFileByte = iConfigFileByte * 1024;
            int FileBytes = this.imageFileUpLoad.FileBytes.Length;
            if (FileBytes > iConfigFileByte)
            {
                this.uploadps.InnerHtml = "上传图片必需小于" + sFileByte;
                return;
            }

            //获取文件全名
            string FilePath = this.imageFileUpLoad.FileName.ToString();
            // Lowercased last three characters, so "a.JPG" gives "jpg". Names shorter than three
            // characters give "" and are rejected.
            string FileSuffix = FilePath.Length < 3 ? "" : FilePath.Substring(FilePath.Length - 3).ToLower();
            if (FileSuffix == "jpg" || FileSuffix == "gif")
            {

                string sYear, sMonth, sTime;

                //创建年月文件夹
                sYear = System.DateTime.Now.Year.ToString();
                sMonth = System.DateTime.Now.Month.ToString();
                // Month and day are not zero-padded, so month 3 makes folder "3" rather than "03".
                sTime = "/upload/" + sYear + "/" + sMonth + "/" + System.DateTime.Now.Day.ToString() + "/";
                if (!Directory.Exists(Server.MapPath(sTime)))
                {
                    Directory.CreateDirectory(Server.MapPath(sTime));
                }

                //随机生成文件名
                Random rd = new Random(Guid.NewGuid().GetHashCode());
                // The name is the date digits, then a random number from 0 to 9999, then the
                // current seconds, then the suffix.
                string saveFileName = System.DateTime.Now.ToString("yyyyMMdd") + rd.Next(10000) + System.DateTime.Now.ToString("ss") + "." + FileSuffix;

                //组成服务器绝对路径
                string sFilePath = sTime + saveFileName;
                this.imageFileUpLoad.SaveAs(Server.MapPath(sFilePath));
                
                //返回数据
                string returnFilePath = sTime + saveFileName;
                // Drops the leading slash, so the path sent back starts with "upload/".
                returnFilePath = "" + returnFilePath.Substring(1, returnFilePath.Length - 1);

                string  fieldNameParams= tools.requestDate("tn");
                string  formNameParams= tools.requestDate("fn");
                string  callbackNameParams = tools.requestDate("dn");

                // Each value is JavaScript-encoded and quoted, so it becomes a string index or
                // value in the script.
                this.uploadps.InnerHtml = "<script type=\"text/javascript\" language=\"javascript\">\ntop.document[" + HttpUtility.JavaScriptStringEncode(formNameParams, true) + "][" + HttpUtility.JavaScriptStringEncode(fieldNameParams, true) + "].value=" + HttpUtility.JavaScriptStringEncode(returnFilePath, true) + "\ntop[" + HttpUtility.JavaScriptStringEncode(callbackNameParams, true) + "]()</script>";
            }
            else
            {
                this.uploadps.InnerHtml = "上传图片的格式必须是.jpg或.gif";
            }
        }
        else {
            this.uploadps.InnerHtml = "请选择文件";
        }
    }
}
