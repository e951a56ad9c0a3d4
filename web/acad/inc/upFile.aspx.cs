/*
 * Handles an image upload for a page run inside a frame. Page_Load makes the button call the
 * client showDiv function on click. The click handler checks size and extension, then saves the
 * file under a per-day folder with a generated name. It then writes back a script that sets a
 * field in the top document to the saved path and optionally calls a callback on the parent
 * window. All outcomes are reported through uploadps.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class admin_inc_upFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        actionUpLoad.Attributes.Add("onclick", "showDiv('startUp')");
    }

    //上传图片
    protected void actionUpLoad_Click(object sender, EventArgs e)
    {
        if (imageFileUpLoad.FileName.ToString() != "")
        {
            int BYS = imageFileUpLoad.FileBytes.Length;
            // Files over 2,000,000 bytes are rejected before anything is written.
            if (BYS > 2000000)
            {
                uploadps.InnerHtml = "图片要小于1M";
                return;
            }

            string FN = imageFileUpLoad.FileName.ToString();
            // The extension is the last three characters, lowercased, so "photo.JPG" gives "jpg".
            string fileExt = FN.Substring(FN.Length - 3).ToLower();

            if (fileExt == "jpg" || fileExt == "gif")
            {

                string YY = DateTime.Now.Year.ToString();
                string MM = DateTime.Now.Month.ToString();

                // Month and day are not zero-padded, so month 3, day 7 gives /upload/<year>/3/7/.
                string filePath = "/upload/" + YY + "/" + MM + "/" + DateTime.Now.Day.ToString() + "/";
                if (!Directory.Exists(Server.MapPath(filePath)))
                {
                    Directory.CreateDirectory(Server.MapPath(filePath));
                }

                System.Random ran = new Random();
                // Day stamp, a random 0–9999 number and the current seconds, e.g. stamp + 427 + 05
                // + ".jpg".
                string fileName = DateTime.Now.ToString("yyyyMMdd") + ran.Next(10000) + DateTime.Now.ToString("ss") + "." + fileExt;

                imageFileUpLoad.SaveAs(Server.MapPath(filePath + fileName));

                string filesPath = filePath + fileName;
                // Drops the leading slash, so the client receives upload/<year>/... as the path.
                filesPath = filesPath.Substring(1, filesPath.Length - 1);

                string tn = tools.requestDate("tn");
                string fn = tools.requestDate("fn");
                // Removing "()" lets callers pass the callback as either name or name().
                string js = tools.requestDate("js").Replace("()", "");//回调函数名

                //图片上传成功（fn 可带点，如 forms.form1，逐段取）
                uploadps.InnerHtml = "<script type=\"text/javascript\" language=\"javascript\">\n"
                    + "top.document[" + string.Join("][", Array.ConvertAll(fn.Split('.'), f => HttpUtility.JavaScriptStringEncode(f, true))) + "][" + HttpUtility.JavaScriptStringEncode(tn, true) + "].value=" + HttpUtility.JavaScriptStringEncode(filesPath, true) + "\n"
                    + (js != "" ? "parent[" + HttpUtility.JavaScriptStringEncode(js, true) + "]()" : "") + "</script>";
            }
            else
            {
                uploadps.InnerHtml = "上传图片的格式必须是.jpg或.gif";
                return;
            }
        }
        else
        {
            uploadps.InnerHtml = "请选择文件";
        }
    }
}
