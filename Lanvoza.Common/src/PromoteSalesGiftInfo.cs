/*
 * A Serializable link between a promotion activity and a gift id, carrying the gift's price within
 * that activity. Every field can be set through the full constructor or the setters.
 */
using System;

namespace Lanvoza.Common
{
    [Serializable]
	public class PromoteSalesGiftInfo
	{
		private int activityId;
		private int giftId;
		private decimal giftPrice;
		public int ActivityId
		{
			get
			{
				return this.activityId;
			}
			set
			{
				this.activityId = value;
			}
		}
		public int GiftId
		{
			get
			{
				return this.giftId;
			}
			set
			{
				this.giftId = value;
			}
		}
		public decimal GiftPrice
		{
			get
			{
				return this.giftPrice;
			}
			set
			{
				this.giftPrice = value;
			}
		}
		public PromoteSalesGiftInfo()
		{
		}
		public PromoteSalesGiftInfo(int activityId, int giftId, decimal giftPrice)
		{
			this.activityId = activityId;
			this.giftId = giftId;
			this.giftPrice = giftPrice;
		}
	}
}
