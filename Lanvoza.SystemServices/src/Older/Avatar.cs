/*
 * Holds a user's picture bytes with their MIME type, size and last-update time; it is
 * Serializable, and CoreServiceDataProvider fills it from a database row.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// The picture of a user kept in the database.
    /// </summary>
    [Serializable]
    public class Avatar
    {
        private byte[] content;
        private string contentType;
        private int length;
        /// <summary>
        /// Defaults to the time the object was created; a row's DateLastUpdated overwrites it when
        /// present.
        /// </summary>
        private DateTime dateLastUpdated = DateTime.Now;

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

        public DateTime DateLastUpdated
        {
            get { return this.dateLastUpdated; }
            set { this.dateLastUpdated = value; }
        }
    }
}
