/*
 * Every public upload method ends in one of two private paths: SaveImage for images of a single
 * file, SaveShownImage for product and gift images that get three files. Both reject the upload
 * through IsImage, name the file with NewUrl and turn the url into a disk path with MapPath. Every
 * re-encoded file is written by SaveResized, which calls DrawWatermark and places the mark with
 * Top and Left. The Rebuild methods read the source/ copies that SaveShownImage left behind. No
 * state is kept between calls: sizes, prefix, upload limit and watermark are read from
 * HiContext.Current.SiteSettings each time, so they follow the context of the current request or
 * job thread.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.Hosting;

    /// <summary>
    /// Saves uploaded images under the site's ImageUrlPrefix (e.g. /Storage/master/) in a folder per
    /// kind and month: {prefix}{kind}/{yyyyMM}/{new name}{extension}, and returns that url (below the
    /// application path). Product and gift images keep their untouched upload in source/, the shown
    /// image (resized to the original picture size, watermarked as the settings say) beside it and a
    /// thumbnail in thumbs/, so both can be rebuilt when the settings change.
    /// </summary>
    public static class HiUploader
    {
        /// <summary>
        /// IsImage looks up the lower-cased extension here, so an upload named "PHOTO.JPG" matches
        /// ".jpg".
        /// </summary>
        private static readonly string[] ImageExtensions = new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" };

        /// <summary>
        /// Saves the image; a posted file that is no acceptable image throws UploadImageException.
        /// </summary>
        public static string UploadImage(HttpPostedFile postedFile)
        {
            // Zero width and height mean no bound: SaveImage then stores the uploaded bytes
            // unchanged.
            return UploadImage(postedFile, 0, 0);
        }

        /// <summary>
        /// Saves the image made to fit within width × height (larger images are scaled down).
        /// </summary>
        public static string UploadImage(HttpPostedFile postedFile, int width, int height)
        {
            // This overload throws on rejection. The kind-specific methods below return an empty
            // string instead, because SaveImage makes the same check and returns string.Empty.
            if (!IsImage(postedFile))
            {
                throw new UploadImageException();
            }
            return SaveImage(postedFile, "images", width, height);
        }

        public static string UploadArticleImage(HttpPostedFile postedFile)
        {
            // The returned url is string.Empty when the file is rejected, so callers test for
            // that, not for an exception.
            return SaveImage(postedFile, "article", 0, 0);
        }

        public static string UploadHelpImage(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "help", 0, 0);
        }

        public static string UploadLinkImage(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "link", 0, 0);
        }

        public static string UploadAdImage(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "ad", 0, 0);
        }

        public static string UploadBrandImage(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "brand", 0, 0);
        }

        public static string UploadCategoryImage(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "category", 0, 0);
        }

        public static string UploadLogo(HttpPostedFile postedFile)
        {
            return SaveImage(postedFile, "logo", 0, 0);
        }

        /// <summary>
        /// Saves a product image and its thumbnail; false when the file is no image or too large.
        /// </summary>
        public static bool UploadProductImage(HttpPostedFile postedFile, ref string imageUrl, ref string thumbnailUrl)
        {
            // Products and gifts share the size settings named ProductOriginalPicture and
            // ProductThumbnailPicture; only the kind folder differs.
            return SaveShownImage(postedFile, "products", ref imageUrl, ref thumbnailUrl);
        }

        public static bool UploadGiftImage(HttpPostedFile postedFile, ref string imageUrl, ref string thumbnailUrl)
        {
            return SaveShownImage(postedFile, "gifts", ref imageUrl, ref thumbnailUrl);
        }

        /// <summary>
        /// Deletes the image of the url and, for a product or gift image, its source and thumbnail.
        /// An empty url or a missing file is ignored.
        /// </summary>
        public static void DeleteImage(string imageUrl)
        {
            // A url containing ".." returns without deleting anything, so the url cannot reach
            // above the image folders.
            if (string.IsNullOrEmpty(imageUrl) || imageUrl.IndexOf("..", StringComparison.Ordinal) >= 0)
            {
                return;
            }
            string path = MapPath(imageUrl);
            DeleteFile(path);
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileName(path);
            // The source and thumbs copies share the shown image's file name. For kinds other than
            // products and gifts they do not exist, and DeleteFile skips them.
            DeleteFile(Path.Combine(Path.Combine(folder, "source"), name));
            DeleteFile(Path.Combine(Path.Combine(folder, "thumbs"), name));
        }

        /// <summary>
        /// Writes the thumbnail of the image (ProductThumbnailPicture size) to the thumbnail url.
        /// </summary>
        public static void GenerateThumbnail(string imageUrl, string thumbnailUrl)
        {
            if (string.IsNullOrEmpty(imageUrl) || string.IsNullOrEmpty(thumbnailUrl))
            {
                return;
            }
            SiteSettings settings = HiContext.Current.SiteSettings;
            string source = MapPath(imageUrl);
            // A missing source image returns without error, leaving any earlier thumbnail in
            // place.
            if (!File.Exists(source))
            {
                return;
            }
            using (Image image = Image.FromFile(source))
            {
                // The size comes from the product thumbnail settings whatever the url's kind, and
                // no watermark is drawn on a thumbnail.
                SaveResized(image, MapPath(thumbnailUrl), settings.ProductThumbnailPictureWidth, settings.ProductThumbnailPictureHeight, false);
            }
        }

        /// <summary>
        /// Makes the thumbnails of every product and gift image again.
        /// </summary>
        public static void RebuildThumbnails()
        {
            // Each month folder found on disk is rebuilt, for products first, then gifts.
            RebuildProductThumbnails(GetMonths("products"));
            RebuildGiftThumbnails(GetMonths("gifts"));
        }

        public static void RebuildProductThumbnails(IList<string> months)
        {
            Rebuild("products", months, false);
        }

        public static void RebuildGiftThumbnails(IList<string> months)
        {
            Rebuild("gifts", months, false);
        }

        /// <summary>
        /// Makes the shown product images of the months again from their sources, with the watermark
        /// the settings now ask for.
        /// </summary>
        public static void RebuildProductWarterImage(IList<string> months)
        {
            Rebuild("products", months, true);
        }

        public static void RebuildGiftWarterImage(IList<string> months)
        {
            Rebuild("gifts", months, true);
        }

        /// <summary>
        /// The month folders (yyyyMM) that hold images of the kind.
        /// </summary>
        public static IList<string> GetMonths(string kind)
        {
            List<string> months = new List<string>();
            // The folder is {ImageUrlPrefix}{kind}. When it does not exist, the list comes back
            // empty and rebuilding does nothing.
            string folder = MapPath(HiContext.Current.SiteSettings.ImageUrlPrefix + kind);
            if (Directory.Exists(folder))
            {
                foreach (string directory in Directory.GetDirectories(folder))
                {
                    // Only the folder's own name is kept (the month, such as a yyyyMM string),
                    // because Rebuild joins it back onto the prefix and kind.
                    months.Add(Path.GetFileName(directory));
                }
            }
            return months;
        }

        private static string SaveImage(HttpPostedFile postedFile, string kind, int width, int height)
        {
            if (!IsImage(postedFile))
            {
                return string.Empty;
            }
            // IsImage has passed, so the extension is one from ImageExtensions and never empty.
            string url = NewUrl(kind, Path.GetExtension(postedFile.FileName));
            string path = MapPath(url);
            // The month folder is made on the first upload of each month.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (width > 0 && height > 0)
            {
                using (Image image = Image.FromStream(postedFile.InputStream))
                {
                    SaveResized(image, path, width, height, false);
                }
            }
            else
            {
                // Without a size the upload is saved byte for byte, in its own format.
                postedFile.SaveAs(path);
            }
            return url;
        }

        private static bool SaveShownImage(HttpPostedFile postedFile, string kind, ref string imageUrl, ref string thumbnailUrl)
        {
            if (!IsImage(postedFile))
            {
                return false;
            }
            SiteSettings settings = HiContext.Current.SiteSettings;
            // The name always ends in .jpg, because SaveResized encodes every file it writes as
            // JPEG.
            string url = NewUrl(kind, ".jpg");
            string path = MapPath(url);
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileName(path);
            Directory.CreateDirectory(Path.Combine(folder, "source"));
            Directory.CreateDirectory(Path.Combine(folder, "thumbs"));
            using (Image image = Image.FromStream(postedFile.InputStream))
            {
                // Bounding by the image's own size gives a scale of exactly 1, so source/ holds a
                // full-size copy without watermark. Rebuilds start from that copy.
                SaveResized(image, Path.Combine(Path.Combine(folder, "source"), name), image.Width, image.Height, false);
                // Only this copy gets the watermark, scaled down to the configured original size.
                SaveResized(image, path, settings.ProductOriginalPictureWidth, settings.ProductOriginalPictureHeight, true);
                SaveResized(image, Path.Combine(Path.Combine(folder, "thumbs"), name), settings.ProductThumbnailPictureWidth, settings.ProductThumbnailPictureHeight, false);
            }
            imageUrl = url;
            // The thumbnail url is the shown url with thumbs/ put before the file name:
            // ".../products/{month}/abc.jpg" becomes ".../products/{month}/thumbs/abc.jpg".
            thumbnailUrl = url.Substring(0, url.LastIndexOf('/') + 1) + "thumbs/" + name;
            return true;
        }

        private static void Rebuild(string kind, IList<string> months, bool shownImage)
        {
            if (months == null)
            {
                return;
            }
            SiteSettings settings = HiContext.Current.SiteSettings;
            foreach (string month in months)
            {
                // A month that is empty, holds characters invalid in a file name or contains ".."
                // is skipped, so each name stays a single folder below the kind.
                if (string.IsNullOrEmpty(month) || month.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || month.IndexOf("..", StringComparison.Ordinal) >= 0)
                {
                    continue;
                }
                string folder = MapPath(settings.ImageUrlPrefix + kind + "/" + month);
                string sourceFolder = Path.Combine(folder, "source");
                // Only months with a source/ folder can be rebuilt. Images without one, such as
                // those of SaveImage, are left alone.
                if (!Directory.Exists(sourceFolder))
                {
                    continue;
                }
                foreach (string source in Directory.GetFiles(sourceFolder))
                {
                    string name = Path.GetFileName(source);
                    // The image is read from source/ and written beside it or into thumbs/. So the
                    // file held open by Image.FromFile is never the one being overwritten.
                    using (Image image = Image.FromFile(source))
                    {
                        if (shownImage)
                        {
                            // The shown image is overwritten from its unmarked source, so a
                            // changed watermark replaces the old one instead of being drawn over
                            // it.
                            SaveResized(image, Path.Combine(folder, name), settings.ProductOriginalPictureWidth, settings.ProductOriginalPictureHeight, true);
                        }
                        else
                        {
                            SaveResized(image, Path.Combine(Path.Combine(folder, "thumbs"), name), settings.ProductThumbnailPictureWidth, settings.ProductThumbnailPictureHeight, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for a non-empty upload with an image extension, within MaxUploadSize (bytes, when set).
        /// </summary>
        private static bool IsImage(HttpPostedFile postedFile)
        {
            // A missing file or an empty post (length 0) is never accepted.
            if (postedFile == null || postedFile.ContentLength == 0)
            {
                return false;
            }
            // A MaxUploadSize of 0 or less means no size limit. Otherwise, for example, 2097152
            // turns away a 3 MB upload.
            int maxSize = HiContext.Current.SiteSettings.MaxUploadSize;
            if (maxSize > 0 && postedFile.ContentLength > maxSize)
            {
                return false;
            }
            string extension = Path.GetExtension(postedFile.FileName).ToLowerInvariant();
            // Both tests must pass: a known extension and a content type sent as "image/...". A
            // ".png" name posted as "text/plain" is turned away.
            return Array.IndexOf(ImageExtensions, extension) >= 0 && postedFile.ContentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }

        private static string NewUrl(string kind, string extension)
        {
            // The month is taken from local time with the invariant culture. The "N" format gives
            // 32 hex digits without hyphens, so two uploads in one month do not collide by name.
            return HiContext.Current.SiteSettings.ImageUrlPrefix + kind + "/" + DateTime.Now.ToString("yyyyMM", CultureInfo.InvariantCulture) + "/"
                + Guid.NewGuid().ToString("N") + extension.ToLowerInvariant();
        }

        private static string MapPath(string url)
        {
            // The url is made application-relative: "Storage/x.jpg" and "/Storage/x.jpg" both
            // become "~/Storage/x.jpg".
            string virtualPath = "~" + (url.StartsWith("/", StringComparison.Ordinal) ? url : ("/" + url));
            if (HostingEnvironment.IsHosted)
            {
                return HostingEnvironment.MapPath(virtualPath);
            }
            // Outside ASP.NET hosting, as in a job process, the url is resolved against the
            // application's base directory, with its slashes turned into the platform separator.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        private static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Saves the image scaled down to fit within width × height (never enlarged) as JPEG, with
        /// the site's watermark when asked.
        /// </summary>
        private static void SaveResized(Image image, string path, int width, int height, bool watermark)
        {
            // A scale of 1 is kept when either bound is 0 or less, so the image keeps its size.
            double scale = 1.0;
            if (width > 0 && height > 0)
            {
                // The smaller ratio wins and the result is capped at 1. For a 1600×1200 image in
                // 800×800: min(0.5, 0.667) = 0.5 gives 800×600, while a 400×300 image stays
                // 400×300.
                scale = Math.Min(1.0, Math.Min((double)width / image.Width, (double)height / image.Height));
            }
            // Truncation can reach 0 for a very thin image: 2000×1 in 100×100 scales to 100×0.05.
            // Math.Max keeps each side at least 1 pixel, as Bitmap needs.
            int newWidth = Math.Max(1, (int)(image.Width * scale));
            int newHeight = Math.Max(1, (int)(image.Height * scale));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(newWidth, newHeight))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // The white fill shows through transparent parts of PNG or GIF uploads, since
                    // JPEG keeps no alpha.
                    graphics.Clear(Color.White);
                    graphics.DrawImage(image, 0, 0, newWidth, newHeight);
                    if (watermark)
                    {
                        DrawWatermark(graphics, newWidth, newHeight, HiContext.Current.SiteSettings);
                    }
                }
                bitmap.Save(path, ImageFormat.Jpeg);
            }
        }

        private static void DrawWatermark(Graphics graphics, int width, int height, SiteSettings settings)
        {
            // Text is drawn only for the text type with non-empty text. Without a font family it
            // uses Arial, and without a colour, black; the size is at least 1 pixel.
            if (settings.WarterPrintType == WarterPrintType.Text && !string.IsNullOrEmpty(settings.WarterText))
            {
                using (Font font = new Font(settings.WarterTextFontFamily ?? "Arial", Math.Max(1, settings.WarterTextSize), GraphicsUnit.Pixel))
                using (Brush brush = new SolidBrush(ColorTranslator.FromHtml(string.IsNullOrEmpty(settings.WaterTextColor) ? "#000000" : settings.WaterTextColor)))
                {
                    SizeF size = graphics.MeasureString(settings.WarterText, font);
                    // The text's measured size is passed to Left and Top, so the whole string is
                    // placed inside the picture.
                    graphics.DrawString(settings.WarterText, font, brush, Left(settings.WarterTextPosition, width, size.Width), Top(settings.WarterTextPosition, height, size.Height));
                }
            }
            else if (settings.WarterPrintType == WarterPrintType.Picture && !string.IsNullOrEmpty(settings.WarterPicture))
            {
                string path = MapPath(settings.WarterPicture);
                // A watermark picture missing on disk leaves the image without a mark and raises
                // no error.
                if (!File.Exists(path))
                {
                    return;
                }
                using (Image mark = Image.FromFile(path))
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    ColorMatrix matrix = new ColorMatrix();
                    // Matrix33 scales each pixel's alpha. The setting is clamped to 0–100 and
                    // divided by 100, so 60 draws the mark at 0.6 opacity and 0 draws nothing
                    // visible.
                    matrix.Matrix33 = Math.Max(0, Math.Min(100, settings.WarterPictureTransparency)) / 100f;
                    attributes.SetColorMatrix(matrix);
                    int x = (int)Left(settings.WarterPicturePosition, width, mark.Width);
                    int y = (int)Top(settings.WarterPicturePosition, height, mark.Height);
                    // The mark is drawn at its own size, never scaled to the picture. A mark
                    // larger than the image is clipped at the right and bottom edges.
                    graphics.DrawImage(mark, new Rectangle(x, y, mark.Width, mark.Height), 0, 0, mark.Width, mark.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }

        private static float Top(WarterPrintPosition position, int height, float markHeight)
        {
            switch (position)
            {
                // Each Upper position sits at the top edge and each Lower one at the bottom. Every
                // other value is centred vertically: with height 600 and a 40-pixel mark, Lower
                // gives 560 and the default gives 280.
                case WarterPrintPosition.Upper:
                case WarterPrintPosition.Upper_Left:
                case WarterPrintPosition.Upper_Center:
                case WarterPrintPosition.Upper_Right:
                    return 0f;
                case WarterPrintPosition.Lower:
                case WarterPrintPosition.Lower_Left:
                case WarterPrintPosition.Lower_Center:
                case WarterPrintPosition.Lower_Right:
                    // Math.Max keeps a mark taller than the image at 0 instead of a negative
                    // offset.
                    return Math.Max(0f, height - markHeight);
                default:
                    return Math.Max(0f, (height - markHeight) / 2);
            }
        }

        private static float Left(WarterPrintPosition position, int width, float markWidth)
        {
            switch (position)
            {
                // Only the Left and Right variants are pinned horizontally. Upper, Lower and the
                // Center values fall to the default and are centred.
                case WarterPrintPosition.Upper_Left:
                case WarterPrintPosition.Middle_Left:
                case WarterPrintPosition.Lower_Left:
                    return 0f;
                case WarterPrintPosition.Upper_Right:
                case WarterPrintPosition.Middle_Right:
                case WarterPrintPosition.Lower_Right:
                    return Math.Max(0f, width - markWidth);
                default:
                    return Math.Max(0f, (width - markWidth) / 2);
            }
        }
    }
}
