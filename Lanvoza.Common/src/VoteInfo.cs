/*
 * Holds a poll's settings, its tally and its list of answers as serializable plain properties; the
 * only rule attached is the length check on the name.
 */
namespace Lanvoza.Common
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// A vote (poll) and its answers.
    /// </summary>
    [Serializable]
    public class VoteInfo
    {
        private long voteId;
        private string voteName;
        private bool isBackup;
        private int maxCheck;
        private int voteCounts;
        /// <summary>
        /// Null until assigned: the class never creates the list, so readers must allow for a
        /// missing answer list.
        /// </summary>
        private System.Collections.Generic.IList<VoteItemInfo> voteItems;

        public long VoteId
        {
            get { return this.voteId; }
            set { this.voteId = value; }
        }

        /// <summary>
        /// Enterprise Library's validator accepts a name of 1 to 60 characters and takes its
        /// failure message from the named Resources entry. The attribute has effect only when the
        /// object goes through that library's validation, since the setter stores any value.
        /// </summary>
        [StringLengthValidator(1, 60, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Vote_VoteName_StringLength")]
        public string VoteName
        {
            get { return this.voteName; }
            set { this.voteName = value; }
        }

        public bool IsBackup
        {
            get { return this.isBackup; }
            set { this.isBackup = value; }
        }

        /// <summary>
        /// How many answers a visitor may tick.
        /// </summary>
        public int MaxCheck
        {
            get { return this.maxCheck; }
            set { this.maxCheck = value; }
        }

        public int VoteCounts
        {
            get { return this.voteCounts; }
            set { this.voteCounts = value; }
        }

        public System.Collections.Generic.IList<VoteItemInfo> VoteItems
        {
            get { return this.voteItems; }
            set { this.voteItems = value; }
        }
    }
}
