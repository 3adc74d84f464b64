/*
 * Describes one resource group of the older back office's rights pages, as read from storage and
 * handed to callers; it only holds values and checks none of them. Roles.GetMainResourceGroup
 * returns these groups, and Roles.GetResourceDetail(groupId) lists the resources of one of them by
 * its GroupId.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A group of back-office resources (Lanvoza_ResourceGroups), shown as a tree on the role rights page.
    /// </summary>
    [Serializable]
    public class ResourceGroupInfo
    {
        private int groupId;
        private int? parentId;
        private string groupName;
        private int displaySequence;

        public int GroupId
        {
            get { return this.groupId; }
            set { this.groupId = value; }
        }

        /// <summary>
        /// Nullable, so a group can carry no parent id at all; this link is what places a group in
        /// the tree.
        /// </summary>
        public int? ParentId
        {
            get { return this.parentId; }
            set { this.parentId = value; }
        }

        public string GroupName
        {
            get { return this.groupName; }
            set { this.groupName = value; }
        }

        public int DisplaySequence
        {
            get { return this.displaySequence; }
            set { this.displaySequence = value; }
        }
    }
}
