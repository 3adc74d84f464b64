/*
 * A serializable record of one logged back-office action: who did it, from which IP address and
 * page, under what privilege, with what description and when.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// One back-office action written to the operation log (Lanvoza_Logs).
    /// </summary>
    [Serializable]
    public class OperationLogEntry
    {
        /// <summary>
        /// A long rather than an int, so log ids are not bounded by the Int32 range; it stays 0
        /// until a value is assigned.
        /// </summary>
        private long logId;
        private string pageUrl;
        /// <summary>
        /// Defaults to local time at construction, so the entry records when the object was built
        /// unless a caller overwrites it.
        /// </summary>
        private DateTime addedTime = DateTime.Now;
        private string userName;
        private string ipAddress;
        private Privilege privilege;
        private string description;

        public long LogId
        {
            get { return this.logId; }
            set { this.logId = value; }
        }

        public string PageUrl
        {
            get { return this.pageUrl; }
            set { this.pageUrl = value; }
        }

        public DateTime AddedTime
        {
            get { return this.addedTime; }
            set { this.addedTime = value; }
        }

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        public string IpAddress
        {
            get { return this.ipAddress; }
            set { this.ipAddress = value; }
        }

        public Privilege Privilege
        {
            get { return this.privilege; }
            set { this.privilege = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
    }
}
