namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// One answer of a vote.
    /// </summary>
    [Serializable]
    public class VoteItemInfo
    {
        private long voteId;
        private long voteItemId;
        private string voteItemName;
        private int itemCount;
        private decimal percentage;

        public long VoteId
        {
            get { return this.voteId; }
            set { this.voteId = value; }
        }

        public long VoteItemId
        {
            get { return this.voteItemId; }
            set { this.voteItemId = value; }
        }

        public string VoteItemName
        {
            get { return this.voteItemName; }
            set { this.voteItemName = value; }
        }

        /// <summary>
        /// How many times the item was chosen.
        /// </summary>
        public int ItemCount
        {
            get { return this.itemCount; }
            set { this.itemCount = value; }
        }

        /// <summary>
        /// The item's share of all votes in percent; not stored, the page showing the vote works it out.
        /// </summary>
        public decimal Percentage
        {
            get { return this.percentage; }
            set { this.percentage = value; }
        }
    }
}
