<%@ WebHandler Language="C#" Class="CheckCode" %>
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;

/// <summary>
/// The verification code of the forms: picks four random digits, keeps them in
/// Session["SiteCheckCode"] and draws them as a PNG image.
/// </summary>
public class CheckCode : IHttpHandler, IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        string code = new Random().Next(1000, 10000).ToString();
        context.Session["SiteCheckCode"] = code;
        using (Bitmap image = new Bitmap(100, 40))
        using (Graphics graphics = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 20))
        using (MemoryStream png = new MemoryStream())
        {
            graphics.Clear(Color.White);
            graphics.DrawString(code, font, Brushes.Black, 8, 4);
            image.Save(png, ImageFormat.Png);
            context.Response.ContentType = "image/png";
            context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            context.Response.BinaryWrite(png.ToArray());
        }
    }

    public bool IsReusable
    {
        get { return false; }
    }
}
