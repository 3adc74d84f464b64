/*
 * Holds the raw bytes of a product image together with their length, MIME content type,
 * last-update time and pixel size, optionally tied to a product id and an image id. The content
 * comes from a constructor, or RefreshImage replaces it from a stream or an uploaded file.
 * RefreshImage sets Length to the size of the new byte array. Width and height are only carried
 * here; they are never computed from the bytes.
 */
using System;
using System.IO;
using System.Web;

namespace Lanvoza.Common
{
    public class ProductImageItemInfo
    {
        int? productId;
        int? imageId;
        int length;
        byte[] content;
        string contentType;
        DateTime dateLastUpdated;
        int width;
        int height;

        public ProductImageItemInfo(int? productId, int? imageId, int length, byte[] content, string contentType, DateTime dateLastUpdated, int width, int height)
        {
            this.productId = productId;
            this.imageId = imageId;
            this.length = length;
            this.content = content;
            this.contentType = contentType;
            this.dateLastUpdated = dateLastUpdated;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// With this overload ProductId and ImageId stay null.
        /// </summary>
        public ProductImageItemInfo(int length, byte[] content, string contentType, DateTime dateLastUpdated, int width, int height)
        {
            this.length = length;
            this.content = content;
            this.contentType = contentType;
            this.dateLastUpdated = dateLastUpdated;
            this.width = width;
            this.height = height;
        }

        public ProductImageItemInfo()
        {
        }

        public int? ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        public int? ImageId
        {
            get { return this.imageId; }
            set { this.imageId = value; }
        }

        public int Length
        {
            get { return this.length; }
            set { this.length = value; }
        }

        public string ContentType
        {
            get { return this.contentType; }
            set { this.contentType = value; }
        }

        public byte[] Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        public DateTime DateLastUpdated
        {
            get { return this.dateLastUpdated; }
            set { this.dateLastUpdated = value; }
        }

        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>
        /// 刷新图片内容
        /// </summary>
        /// <param name="stream">图片数据流</param>
        public void RefreshImage(Stream stream)
        {
            if (stream == null)
            {
                return;
            }
            // Length is taken from the whole stream and cast to int, so the stream must support
            // Length and Position and stay under int.MaxValue bytes. Rewinding to 0 reads from the
            // start even if the stream was read before. ContentType keeps its previous value, and
            // a null stream leaves every field unchanged.
            this.length = (int)stream.Length;
            this.content = new byte[length];
            stream.Position = 0;
            stream.Read(this.content, 0, this.length);
        }

        /// <summary>
        /// 刷新图片内容
        /// </summary>
        /// <param name="postedFile">Asp.Net页面http请求类，它可通过streamReader类读取图片的输入流，从而得到图片内容</param>
        public void RefreshImage(HttpPostedFile postedFile)
        {
            if (postedFile == null)
            {
                return;
            }

            // Length and ContentType come from the upload, and the input stream is read from its
            // current position. A null file leaves the object unchanged.
            this.length = postedFile.ContentLength;
            this.contentType = postedFile.ContentType;
            this.content = new byte[this.length];
            postedFile.InputStream.Read(this.content, 0, this.length);
        }
    }
}
