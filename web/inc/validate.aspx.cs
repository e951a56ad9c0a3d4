using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

//验证码：随机 4 位数字画成图片，存入 Session["VallatroValidate"]
public partial class inc_validate : System.Web.UI.Page
{
    //3x5 点阵数字
    static readonly string[] font = { "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
                                      "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111" };
    protected void Page_Load(object sender, EventArgs e)
    {
        Random rnd = new Random();
        string code = "";
        for (int i = 0; i < 4; i++) { code += rnd.Next(10).ToString(); }
        Session["VallatroValidate"] = code;
        Bitmap bmp = new Bitmap(68, 28);
        Graphics g = Graphics.FromImage(bmp);
        g.Clear(Color.White);
        for (int i = 0; i < 4; i++)
        {
            string f = font[code[i] - '0'];
            for (int k = 0; k < 15; k++)
            {
                if (f[k] == '1') { g.FillRectangle(Brushes.DarkRed, 4 + i * 16 + (k % 3) * 4, 4 + (k / 3) * 4, 4, 4); }
            }
        }
        g.Dispose();
        MemoryStream ms = new MemoryStream();
        bmp.Save(ms, ImageFormat.Bmp);
        bmp.Dispose();
        Response.ClearContent();
        Response.ContentType = "image/bmp";
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.BinaryWrite(ms.ToArray());
        Response.End();
    }
}
