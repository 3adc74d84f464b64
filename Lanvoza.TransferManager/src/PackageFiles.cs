namespace Lanvoza.TransferManager
{
    using System;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Web;

    /// <summary>
    /// The file work the adapters share: a working folder, product images copied between the web root
    /// and a package, and a finished package sent to the browser as a download.
    /// </summary>
    internal static class PackageFiles
    {
        public static string CreateWorkFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Lanvoza.Transfer." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The physical file of a site-relative image url, or null when it is not a local file.
        /// </summary>
        public static string MapImage(string imageUrl)
        {
            if (string.IsNullOrEmpty(imageUrl) || !imageUrl.StartsWith("/", StringComparison.Ordinal) || (HttpContext.Current == null))
            {
                return null;
            }
            return HttpContext.Current.Server.MapPath(imageUrl);
        }

        /// <summary>
        /// Copies every local image the products name (InFocusImageUrl of the first table, ImageUrl of the
        /// others) into folder/images, keeping each url's path below the web root.
        /// </summary>
        public static void CopyImagesOut(DataSet products, string folder)
        {
            foreach (DataTable table in products.Tables)
            {
                foreach (string column in new string[] { "InFocusImageUrl", "ImageUrl" })
                {
                    if (!table.Columns.Contains(column))
                    {
                        continue;
                    }
                    foreach (DataRow row in table.Rows)
                    {
                        string url = row[column] as string;
                        string file = MapImage(url);
                        if ((file != null) && File.Exists(file))
                        {
                            string target = Path.Combine(Path.Combine(folder, "images"), url.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            File.Copy(file, target, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zips the folder, deletes it and sends the zip to the browser under the given file name.
        /// </summary>
        public static void SendFolder(string folder, string fileName)
        {
            string zipFile = folder + ".zip";
            ZipFile.CreateFromDirectory(folder, zipFile);
            Directory.Delete(folder, true);
            byte[] content = File.ReadAllBytes(zipFile);
            File.Delete(zipFile);
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/zip";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName));
            response.BinaryWrite(content);
            response.End();
        }
    }
}
