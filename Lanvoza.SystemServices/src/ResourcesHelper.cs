namespace Lanvoza.SystemServices
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Image helpers for stored resources: scaling an image and keeping a user's avatar.
    /// </summary>
    public static class ResourcesHelper
    {
        /// <summary>
        /// The image of the stream scaled down to fit within width × height (never enlarged), as a
        /// new stream in the given format, positioned at its start.
        /// </summary>
        public static Stream ResizeImage(Stream stream, int height, int width, ImageFormat format)
        {
            using (Image image = Image.FromStream(stream))
            {
                double scale = 1.0;
                if (width > 0 && height > 0)
                {
                    scale = Math.Min(1.0, Math.Min((double)width / image.Width, (double)height / image.Height));
                }
                int newWidth = Math.Max(1, (int)(image.Width * scale));
                int newHeight = Math.Max(1, (int)(image.Height * scale));
                MemoryStream result = new MemoryStream();
                using (Bitmap bitmap = new Bitmap(newWidth, newHeight))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.Clear(Color.White);
                        graphics.DrawImage(image, 0, 0, newWidth, newHeight);
                    }
                    bitmap.Save(result, format);
                }
                result.Position = 0;
                return result;
            }
        }

        /// <summary>
        /// Stores the picture of the stream as the user's avatar, scaled to the site's avatar size.
        /// </summary>
        public static void UpdateAvatar(int userId, Stream stream)
        {
            SiteSettings settings = HiContext.Current.SiteSettings;
            using (Stream resized = ResizeImage(stream, settings.AvatarHeight, settings.AvatarWidth, ImageFormat.Jpeg))
            {
                byte[] content = new byte[resized.Length];
                resized.Read(content, 0, content.Length);
                Avatar avatar = new Avatar();
                avatar.Content = content;
                avatar.ContentType = "image/jpeg";
                avatar.Length = content.Length;
                avatar.DateLastUpdated = DateTime.Now;
                CoreServiceDataProvider.Instance().CreateUpdateDeleteAvatar(userId, avatar, DataProviderAction.Update);
            }
        }
    }
}
