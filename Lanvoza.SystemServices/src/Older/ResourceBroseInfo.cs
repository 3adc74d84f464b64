/*
 * A serializable flat row pairing a resource (id, name, group) with one operation (id, name), so a
 * listing can show both side by side; the class only stores values.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A back-office resource or one of its operations as the role rights page lists them.
    /// </summary>
    [Serializable]
    public class ResourceBroseInfo
    {
        private int resourceId;
        private string resourceName;
        private int groupId;
        /// <summary>
        /// Ints default to 0 and strings to null, so a row built without operation data has
        /// OperationId 0 and OperationName null.
        /// </summary>
        private int operationId;
        private string operationName;

        public int ResourceId
        {
            get { return this.resourceId; }
            set { this.resourceId = value; }
        }

        public string ResourceName
        {
            get { return this.resourceName; }
            set { this.resourceName = value; }
        }

        public int GroupId
        {
            get { return this.groupId; }
            set { this.groupId = value; }
        }

        public int OperationId
        {
            get { return this.operationId; }
            set { this.operationId = value; }
        }

        public string OperationName
        {
            get { return this.operationName; }
            set { this.operationName = value; }
        }
    }
}
