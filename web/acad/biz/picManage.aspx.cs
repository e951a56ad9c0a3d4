using System;
using System.IO;
using System.Web;
using System.Web.UI;

//图片管理：列出 /upload/ 下的文件夹和图片，检查（valiPic）、删除已标记（delPic）、删除单个文件（delThisPic）
public partial class acad_biz_picManage : System.Web.UI.Page
{
    public string sList = "";
    public int iFileCount = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("../login.aspx");/////判断是否为管理员,否则跳转到登录页面
        string root = Server.MapPath("/upload/");
        string[] dirs = Directory.GetDirectories(root, "*", SearchOption.AllDirectories);
        string[] all = new string[dirs.Length + 1];
        all[0] = root;
        dirs.CopyTo(all, 1);
        for (int i = 0; i < all.Length; i++)
        {
            //只列出上传生成的图片（.jpg、.gif），没有图片的文件夹跳过
            FileInfo[] fi = Array.FindAll(new DirectoryInfo(all[i]).GetFiles(), f => f.Extension == ".jpg" || f.Extension == ".gif");
            if (fi.Length == 0)
            {
                continue;
            }
            //虚拟路径，如 /upload/2024/5/3/
            string path = "/upload/" + all[i].Substring(root.Length).Replace("\\", "/").Trim('/');
            if (!path.EndsWith("/"))
            {
                path += "/";
            }
            sList += "<tr class=\"bg01\"><td colspan=\"4\"><strong>" + HttpUtility.HtmlEncode(path) + "</strong> (" + fi.Length + ") "
                + "<a href=\"action.aspx?s=valiPic&path=" + HttpUtility.UrlEncode(path) + "\">检查无用图片</a> | "
                + "<a href=\"action.aspx?s=delPic&path=" + HttpUtility.UrlEncode(path) + "\">删除已标记图片</a></td></tr>";
            for (int j = 0; j < fi.Length; j++)
            {
                //检查时把无用的图片标记为 1988-01-01
                string sMark = fi[j].LastWriteTime < new DateTime(1988, 01, 02) ? "<strong class=\"color1\">无用</strong>" : "";
                sList += "<tr><td><a href=\"" + HttpUtility.HtmlEncode(path + fi[j].Name) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(fi[j].Name) + "</a></td><td>" + fi[j].Length + "</td><td>" + sMark + "</td>"
                    + "<td><a href=\"action.aspx?s=delThisPic&path=" + HttpUtility.UrlEncode(fi[j].FullName) + "\">删除</a></td></tr>";
                iFileCount++;
            }
        }
    }
}
