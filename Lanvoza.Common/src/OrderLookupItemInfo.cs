namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// One choice of an order option list (e.g. a kind of invoice) with what it adds to the order.
    /// </summary>
    [Serializable]
    public class OrderLookupItemInfo
    {
        private int lookupListId;
        private int lookupItemId;
        private string name;
        private bool isUserInputRequired;
        private bool allowInputNothing;
        private string userInputTitle;
        private string userInputContent;
        private decimal? appendMoney;
        private int? calculateMode;
        private string remark;

        public OrderLookupItemInfo()
        {
        }

        public OrderLookupItemInfo(int lookupItemId)
        {
            this.lookupItemId = lookupItemId;
        }

        public int LookupListId
        {
            get { return this.lookupListId; }
            set { this.lookupListId = value; }
        }

        public int LookupItemId
        {
            get { return this.lookupItemId; }
            set { this.lookupItemId = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public bool IsUserInputRequired
        {
            get { return this.isUserInputRequired; }
            set { this.isUserInputRequired = value; }
        }

        public bool AllowInputNothing
        {
            get { return this.allowInputNothing; }
            set { this.allowInputNothing = value; }
        }

        public string UserInputTitle
        {
            get { return this.userInputTitle; }
            set { this.userInputTitle = value; }
        }

        /// <summary>
        /// What the buyer typed for this choice when ordering (not stored with the item itself; it goes
        /// into the order option's CustomerDescription).
        /// </summary>
        public string UserInputContent
        {
            get { return this.userInputContent; }
            set { this.userInputContent = value; }
        }

        public decimal? AppendMoney
        {
            get { return this.appendMoney; }
            set { this.appendMoney = value; }
        }

        /// <summary>
        /// How AppendMoney is charged (a fixed amount or a share of the order).
        /// </summary>
        public int? CalculateMode
        {
            get { return this.calculateMode; }
            set { this.calculateMode = value; }
        }

        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }
    }
}
