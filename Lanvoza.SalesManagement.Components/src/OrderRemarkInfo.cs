/*
 * Holds one remark recorded on an order: its long id, the writing user, the text, and two separate
 * timestamps, RemarkDate and LastDate.
 */
using System;

namespace Lanvoza.SalesManagement.Components
{
	public class OrderRemarkInfo
	{
        private string orderId;
        public string OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
        }

        private long remarkId;
        public long RemarkId
        {
            get { return this.remarkId; }
            set { this.remarkId = value; }
        }

        private int userId;
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private DateTime remarkDate;
        public DateTime RemarkDate
        {
            get { return this.remarkDate; }
            set { this.remarkDate = value; }
        }

        private string remark;
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// LastDate is stored apart from RemarkDate. This class neither keeps the two in step nor
        /// checks their order, so a caller sets both.
        /// </summary>
        private DateTime lastDate;
        public DateTime LastDate
        {
            get { return this.lastDate; }
            set { this.lastDate = value; }
        }

  }
}
