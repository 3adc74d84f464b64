/*
 * Saves one posted image under a new unique name in the folder given by the path query value. It
 * then answers with a script that calls UploadComplate on the parent window, passing either the
 * saved application-relative path or 0. A file is rejected when its type or extension fails, when
 * its target lies outside the application folder, or when any step throws.
 */
using System;
using System.Web;
using System.IO;
using System.Globalization;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 单图上传
    /// </summary>
    public class UploadHandler : IHttpHandler
    {
        /// <summary>
        /// Matched against the lower-cased extension, so .JPG also passes.
        /// </summary>
        private static readonly string[] AllowedExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            // Stays 0 unless the save succeeds. The empty catch swallows every exception,
            // including those thrown when no file or no path value is posted.
            string result = "0";
            try
            {
                HttpPostedFile file = context.Request.Files[0];
                string ContentType = file.ContentType.ToLower();
                string extension = Path.GetExtension(file.FileName) ?? string.Empty;
                if (ContentType.StartsWith("image/") && Array.IndexOf(AllowedExtensions, extension.ToLowerInvariant()) >= 0)
                {
                    string path = context.Request.QueryString["path"];
                    // A GUID in N format (32 hex digits, no hyphens) plus the extension as
                    // originally cased.
                    string saveFileName = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture) + Path.GetExtension(file.FileName);
                    // Adds a leading and a trailing slash, so img becomes /img/ and the file name
                    // can be appended directly.
                    if (!path.StartsWith("/"))
                    {
                        path = "/" + path;
                    }
                    if (!path.EndsWith("/"))
                    {
                        path += "/";
                    }
                    // GetFullPath resolves any .. segments before the prefix check. The trailing
                    // separator stops a sibling folder whose name only starts with the base name
                    // from matching.
                    string basePath = Path.GetFullPath(context.Request.MapPath(Utils.ApplicationPath + "/"));
                    if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        basePath += Path.DirectorySeparatorChar;
                    }
                    string savePath = Path.GetFullPath(context.Request.MapPath(Utils.ApplicationPath + path + saveFileName));
                    if (savePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        file.SaveAs(savePath);
                        result = path + saveFileName;
                        context.Response.Clear();
                        context.Response.ClearHeaders();
                        context.Response.ClearContent();
                        context.Response.Expires = -1;
                    }
                }
            }
            catch { }
            finally
            {
                // Runs on success and failure alike, with the result encoded as a JavaScript
                // string.
                context.Response.Write("<script type=\"text/javascript\">window.parent.UploadComplate('" + HttpUtility.JavaScriptStringEncode(result) + "');</script>");
            }
        }
    }
}
