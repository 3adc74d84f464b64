/*
 * Receives one uploaded image and stores it under a fresh GUID file name in the folder named by
 * the path query value. It may then stamp a text or picture watermark, chosen by site settings,
 * and return the stored path to the parent page through a script call. Watermarking loads the
 * saved file, draws on it, saves the result under a second GUID name and deletes the first file,
 * so the returned path names the final image. The script call carries "0" when there is no file, a
 * non-image type, a bad path or extension, or a failed save.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using Lanvoza.Components.Validation;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Ajax
{
    public class UploadHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // "0" is the value reported to the page whenever the upload stops before a path is
            // assigned.
            string imgname = "0";
            try
            {
                // Files[0] throws when no file was posted, and the outer catch turns that into the
                // "0" reply.
                HttpPostedFile file = context.Request.Files[0];
                string fileContentType = file.ContentType.ToLower();

                if (fileContentType.StartsWith("image/"))
                {
                    string directory = context.Request.QueryString["path"];
                    // The stored name keeps the client's extension but replaces the base name with
                    // a 32-digit hex GUID ("N" format), so names supplied by the client are not
                    // reused.
                    string filename = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);

                    // Rejects paths containing ".." or a colon and extensions outside the five
                    // listed. The ArgumentException lands in the outer catch, so the page receives
                    // "0"; a missing path value makes Contains throw with the same result.
                    if (directory.Contains("..") || directory.Contains(":") || Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" }, Path.GetExtension(file.FileName).ToLower()) < 0)
                        throw new ArgumentException("path");

                    // Adds a leading and a trailing slash: uploads/img becomes /uploads/img/,
                    // giving one separator on each side when joined with ApplicationPath and the
                    // file name.
                    if (!(directory.StartsWith("/")))
                        directory = "/" + directory;

                    if (!(directory.EndsWith("/")))
                        directory = directory + "/";

                    file.SaveAs(context.Request.MapPath(Globals.ApplicationPath + directory + filename));
                    SiteSettings masterSettings;
                    // Any failure while watermarking falls back to the path of the unmarked file,
                    // which is already saved.
                    try
                    {
                        masterSettings = HiContext.Current.SiteSettings;
                        // These are three separate tests, so a print type other than these three
                        // leaves imgname at "0" even though the file was saved.
                        if (masterSettings.WarterPrintType == WarterPrintType.Text)
                            imgname = CrateWarterTextImage(context, directory, filename, masterSettings);

                        if (masterSettings.WarterPrintType == WarterPrintType.Picture)
                            imgname = CreateWarterPictureImage(context, directory, filename, masterSettings);
                        if (masterSettings.WarterPrintType == WarterPrintType.NotPrint)
                            imgname = directory + filename;
                    }
                    catch
                    {
                        imgname = directory + filename;
                    }
                    context.Response.Clear();
                    context.Response.ClearHeaders();
                    context.Response.ClearContent();
                    // An Expires value of -1 minutes marks the reply as already expired so
                    // browsers do not reuse it.
                    context.Response.Expires = -1;

                }
            }
            catch { }
            // JavaScriptStringEncode keeps quotes in the path from ending the single-quoted
            // argument. The parent window must define UploadComplate.
            context.Response.Write("<script type=\"text/javascript\">window.parent.UploadComplate('" + HttpUtility.JavaScriptStringEncode(imgname) + "');</script>");
        }

        /// <summary>
        /// Draws the configured watermark text onto the saved image and returns the new path. The
        /// guard returns the unchanged path only when the print type is not Text and watermark text
        /// is set.
        /// </summary>
        public string CrateWarterTextImage(HttpContext context, string directory, string filename, SiteSettings siteSettings)
        {
            if (siteSettings.WarterPrintType != WarterPrintType.Text && !string.IsNullOrEmpty(siteSettings.WarterText))
                return directory + filename;

            Image image = Image.FromFile(context.Request.MapPath(Globals.ApplicationPath + directory + filename));
            Graphics graphic = Graphics.FromImage(image);
            // The font size is in pixels, and the colour is parsed from an HTML colour string such
            // as #FF0000.
            Font fontText = new Font(siteSettings.WarterTextFontFamily, siteSettings.WarterTextSize, GraphicsUnit.Pixel);
            Brush textBrush = new SolidBrush(ColorTranslator.FromHtml(siteSettings.WaterTextColor));

            int imgWidth = image.Width;
            int imgHeight = image.Height;

            // Only the text width is measured; the vertical positions use fixed offsets rather
            // than the text height.
            int textWidth = (int)graphic.MeasureString(siteSettings.WarterText, fontText).Width;

            int textLeft = 10;
            int textTop = 10;

            // Left and right positions keep a 10-pixel margin, upper ones sit 10 pixels down,
            // middle ones start at half the height and lower ones 50 pixels above the bottom.
            // Example: a 400-pixel-wide image with 120-pixel text gives left 140 when centered and
            // 270 when right-aligned. Unmatched positions keep the 10,10 default.
            switch (siteSettings.WarterTextPosition)
            {
                case WarterPrintPosition.Upper_Left:
                    textLeft = 10;
                    textTop = 10;
                    break;
                case WarterPrintPosition.Upper_Center:
                    textLeft = (imgWidth - textWidth) / 2;
                    textTop = 10;
                    break;
                case WarterPrintPosition.Upper_Right:
                    textLeft = imgWidth - textWidth - 10;
                    textTop = 10;
                    break;
                case WarterPrintPosition.Middle_Left:
                    textLeft = 10;
                    textTop = imgHeight / 2;
                    break;
                case WarterPrintPosition.Middle_Center:
                    textLeft = (imgWidth - textWidth) / 2;
                    textTop = imgHeight / 2;
                    break;
                case WarterPrintPosition.Middle_Right:
                    textLeft = imgWidth - textWidth - 10;
                    textTop = imgHeight / 2;
                    break;
                case WarterPrintPosition.Lower_Left:
                    textLeft = 10;
                    textTop = imgHeight - 50;
                    break;
                case WarterPrintPosition.Lower_Center:
                    textLeft = (imgWidth - textWidth) / 2;
                    textTop = imgHeight - 50;
                    break;
                case WarterPrintPosition.Lower_Right:
                    textLeft = imgWidth - textWidth - 10;
                    textTop = imgHeight - 50;
                    break;
            }

            graphic.DrawString(siteSettings.WarterText, fontText, textBrush, textLeft, textTop);
            graphic.Dispose();

            // The result is written to a new name because Image.FromFile keeps the source file
            // locked until the image is disposed; the original is deleted only after Dispose.
            string newFilename = Guid.NewGuid().ToString("N") + Path.GetExtension(filename);
            image.Save(context.Request.MapPath(Globals.ApplicationPath + directory + newFilename));
            image.Dispose();

            if (File.Exists(context.Request.MapPath(Globals.ApplicationPath + directory + filename)))
                File.Delete(context.Request.MapPath(Globals.ApplicationPath + directory + filename));

            return directory + newFilename;
            
        }

        /// <summary>
        /// Overlays the watermark picture, loaded from a path under the application root, at its
        /// own size and flush with the chosen edges, with no margin. The picture's alpha is scaled
        /// by the transparency setting; the result is then saved under a new name and the original
        /// is removed.
        /// </summary>
        private string CreateWarterPictureImage(HttpContext context, string directory, string filename, SiteSettings siteSettings)
        {

            if (siteSettings.WarterPrintType != WarterPrintType.Picture && !string.IsNullOrEmpty(siteSettings.WarterPicture))
                return directory + filename;

            Image image = Image.FromFile(context.Request.MapPath(Globals.ApplicationPath + directory + filename));
            Image warterImage = Image.FromFile(context.Request.MapPath(Globals.ApplicationPath + siteSettings.WarterPicture));

            Graphics graphic = Graphics.FromImage(image);

            int imgWidth = image.Width;
            int imgHeight = image.Height;

            int warterImgWidth = warterImage.Width;
            int warterImgHeight = warterImage.Height;

            int imageX = 0;
            int imageY = 0;


            // Example: an 800x600 image with a 200x100 mark gives 300,250 for Middle_Center and
            // 600,500 for Lower_Right. A mark larger than the image gives negative offsets and is
            // clipped.
            switch (siteSettings.WarterPicturePosition)
            {
                case WarterPrintPosition.Upper_Left:
                    imageX = 0;
                    imageY = 0;
                    break;
                case WarterPrintPosition.Upper_Center:
                    imageX = (imgWidth - warterImgWidth) / 2;
                    imageY = 0;
                    break;
                case WarterPrintPosition.Upper_Right:
                    imageX = imgWidth - warterImgWidth;
                    imageY = 0;
                    break;
                case WarterPrintPosition.Middle_Left:
                    imageX = 0;
                    imageY = (imgHeight - warterImgHeight) / 2;
                    break;
                case WarterPrintPosition.Middle_Center:
                    imageX = (imgWidth - warterImgWidth) / 2;
                    imageY = (imgHeight - warterImgHeight) / 2;
                    break;
                case WarterPrintPosition.Middle_Right:
                    imageX = imgWidth - warterImgWidth;
                    imageY = (imgHeight - warterImgHeight) / 2;
                    break;
                case WarterPrintPosition.Lower_Left:
                    imageX = 0;
                    imageY = imgHeight - warterImgHeight;
                    break;
                case WarterPrintPosition.Lower_Center:
                    imageX = (imgWidth - warterImgWidth) / 2;
                    imageY = imgHeight - warterImgHeight;
                    break;
                case WarterPrintPosition.Lower_Right:
                    imageX = imgWidth - warterImgWidth;
                    imageY = imgHeight - warterImgHeight;
                    break;
            }

            // The setting is divided by 100 and placed in the matrix's alpha row: 60 gives 0.6
            // times each pixel's alpha. A higher setting therefore draws the mark more opaquely,
            // and the colour channels stay unchanged.
            float opacity = siteSettings.WarterPictureTransparency / 100f; //透明度
            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            float[][] matrix = new float[][]
            {
                new float[]{1,0,0,0,0},
                new float[]{0,1,0,0,0},
                new float[]{0,0,1,0,0},
                new float[]{0,0,0,opacity,0},
                new float[]{0,0,0,0,1}
            };
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrix);
            imgAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            // The full mark is drawn into a rectangle of its own size, and imgAttributes applies
            // the alpha scaling during the draw.
            graphic.DrawImage(warterImage, new Rectangle(imageX, imageY, warterImage.Width, warterImage.Height), 0, 0, warterImage.Width, warterImage.Height, GraphicsUnit.Pixel, imgAttributes);
            graphic.Dispose();

            // As in the text routine, the source stays locked while image is open, so the result
            // goes to a fresh GUID name before the original is deleted.
            string newFilename = Guid.NewGuid().ToString("N") + Path.GetExtension(filename);
            image.Save(context.Request.MapPath(Globals.ApplicationPath + directory + newFilename));
            image.Dispose();

            if (File.Exists(context.Request.MapPath(Globals.ApplicationPath + directory + filename)))
                File.Delete(context.Request.MapPath(Globals.ApplicationPath + directory + filename));

            return directory + newFilename;
        }
    }
}
