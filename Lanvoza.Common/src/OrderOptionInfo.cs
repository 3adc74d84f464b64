/*
 * Records one option line on an order: the lookup list and item that were picked, their
 * descriptions, the price adjustment, and the customer's own title and description. The
 * descriptions are held as plain strings beside the ids, so reading them needs no lookup. All
 * members are plain get/set properties with no checks, so nothing here makes the ids match the
 * descriptions.
 */
namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// An order option the customer chose for an order, with its price.
    /// </summary>
    [Serializable]
    public class OrderOptionInfo
    {
        /// <summary>
        /// A string id, unlike the int list and item ids below.
        /// </summary>
        private string orderId;
        private int lookupListId;
        private int lookupItemId;
        private string listDescription;
        private string itemDescription;
        private decimal adjustedPrice;
        private string customerTitle;
        private string customerDescription;

        public string OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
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

        public string ListDescription
        {
            get { return this.listDescription; }
            set { this.listDescription = value; }
        }

        public string ItemDescription
        {
            get { return this.itemDescription; }
            set { this.itemDescription = value; }
        }

        /// <summary>
        /// Any decimal is accepted, zero and negative values included.
        /// </summary>
        public decimal AdjustedPrice
        {
            get { return this.adjustedPrice; }
            set { this.adjustedPrice = value; }
        }

        public string CustomerTitle
        {
            get { return this.customerTitle; }
            set { this.customerTitle = value; }
        }

        public string CustomerDescription
        {
            get { return this.customerDescription; }
            set { this.customerDescription = value; }
        }
    }
}
