/*
 * A serializable holder for one stored image: its bytes, content type, length and creation time,
 * kept as set with no checks tying them together.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// An image kept in the database.
    /// </summary>
    [Serializable]
    public class ImageData
    {
        private int imageId;
        private byte[] content;
        private string contentType;
        /// <summary>
        /// Set separately from Content, so nothing here keeps it equal to Content.Length; a caller
        /// that replaces the bytes has to update this value as well.
        /// </summary>
        private int length;
        private DateTime dateCreated = DateTime.Now;

        public int ImageId
        {
            get { return this.imageId; }
            set { this.imageId = value; }
        }

        public byte[] Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        public string ContentType
        {
            get { return this.contentType; }
            set { this.contentType = value; }
        }

        public int Length
        {
            get { return this.length; }
            set { this.length = value; }
        }

        public DateTime DateCreated
        {
            get { return this.dateCreated; }
            set { this.dateCreated = value; }
        }
    }
}
