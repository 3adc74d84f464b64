/*
 * Holds digital inventory data for products. DigitInventoryItemInfo describes one stored card, and
 * DigitInventoryQuery carries the filter and paging for listing such cards. The query starts with
 * a fresh Pagination and unset dates, so a caller sets only the criteria it needs before passing
 * it on.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    /// <summary>
    /// The card is keyed by a long CardId. Its identity, product and dates are fixed at
    /// construction, while Numero and Password can be replaced later through their setters.
    /// </summary>
    public class DigitInventoryItemInfo
    {
        private long cardId;
        private int productId;
        private string numero;
        private string password;
        private DateTime warehousingTime;
        private DateTime dueTime;

        public DigitInventoryItemInfo(long cardId, int productId, string numero, string password, DateTime warehousingTime, DateTime dueTime)
        {
            this.cardId = cardId;
            this.productId = productId;
            this.numero = numero;
            this.password = password;
            this.warehousingTime = warehousingTime;
            this.dueTime = dueTime;
        }

        public long CardId
        {
            get { return cardId; }
        }

        public int ProductId
        {
            get { return productId; }
        }

        public string Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public DateTime WarehousingTime
        {
            get { return warehousingTime; }
        }

        public DateTime DueTime
        {
            get { return dueTime; }
        }
    }

    /// <summary>
    /// ProductId defaults to 0 and both dates default to null until they are assigned.
    /// </summary>
    public class DigitInventoryQuery
    {
        private int productId;
        /// <summary>
        /// Created eagerly so that Page is never null unless a caller assigns null.
        /// </summary>
        private Pagination page = new Pagination();
        private DateTime? warehousingTime;
        private DateTime? dueTime;

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public DateTime? WarehousingTime
        {
            get { return warehousingTime; }
            set { warehousingTime = value; }
        }

        public DateTime? DueTime
        {
            get { return dueTime; }
            set { dueTime = value; }
        }
    }
}
