/*
 * Accepts the first file posted to the page and, if it is a non-empty jpg, jpeg, gif or png, saves
 * it under Storage/flex below the application path with a generated name. The response body is the
 * saved file name on success, "0" if saving throws, "1" for any other extension and "2" when no
 * file or an empty file was posted.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace Lanvoza.Web.Management
{
    public class UploadFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpFileCollection files = Request.Files;
            if (files.Count > 0)
            {
                string Currentdir = HttpContext.Current.Request.MapPath(Lanvoza.SystemServices.Globals.ApplicationPath + "/Storage/flex");
                HttpPostedFile file = files[0];
                if (file != null && file.ContentLength > 0)
                {
                    string fileExt = Path.GetExtension(file.FileName);
                    // The extension is lowercased before the comparison, so ".JPG" passes; a file
                    // name with no extension yields an empty string and ends in "1".
                    if (fileExt.ToLower() == ".jpg" || fileExt.ToLower() == ".gif" || fileExt.ToLower() == ".jpeg" || fileExt.ToLower() == ".png")
                    {
                        //创建当前目录下唯一文件名
                        string name = System.DateTime.Now.ToString("yyyyMMdd") + BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // The name is the current date as yyyyMMdd followed by the decimal digits
                        // of the first eight GUID bytes read as an unsigned 64-bit number, then
                        // the original extension.
                        name += fileExt;
                        string filepath = Currentdir + "/" + name;
                        try
                        {
                            file.SaveAs(filepath);
                            Response.Write(name);
                        }
                        catch
                        {
                            Response.Write("0");
                        }

                        // Returning here keeps a saved or failed upload from falling through to
                        // the "1" response below.
                        return;
                    }
                    //文件不合法
                    Response.Write("1");
                    return;
                }
                //没有文件
                Response.Write("2");
                return;
            }
            //没有文件
            Response.Write("2");
        }
    }
}
