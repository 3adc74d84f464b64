/*
 * Holds the state of one refund request: an order id, a refund flag, a remark, the items to refund
 * and a total balance. It is serializable so it can be stored in the refund cookie.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
namespace Lanvoza.Common
{
	[Serializable]
	public class RefundOrderInfo
	{
		private string orderId;
		private bool isOrderRefund;
		private string remark;
		private ArrayList refundOrderItems;
		private decimal totalBalance;
		public string OrderId
		{
			get
			{
				return this.orderId;
			}
			set
			{
				this.orderId = value;
			}
		}
		public bool IsOrderRefund
		{
			get
			{
				return this.isOrderRefund;
			}
			set
			{
				this.isOrderRefund = value;
			}
		}
		public string Remark
		{
			get
			{
				return this.remark;
			}
			set
			{
				this.remark = value;
			}
		}
		/// <summary>
		/// The getter creates an empty list on first use, so it never returns null. XmlElement
		/// declares RefundOrderItemsInfo as the element type for XML serialization.
		/// </summary>
		[XmlElement(typeof(RefundOrderItemsInfo))]
		public ArrayList RefundOrderItems
		{
			get
			{
				if (this.refundOrderItems == null)
				{
					this.refundOrderItems = new ArrayList();
				}
				return this.refundOrderItems;
			}
			set
			{
				this.refundOrderItems = value;
			}
		}
		public decimal TotalBalance
		{
			get
			{
				return this.totalBalance;
			}
			set
			{
				this.totalBalance = value;
			}
		}
	}
}
