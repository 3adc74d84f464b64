/*
 * Link record that ties one gift to one promotion activity by their ids, with a price for the gift
 * in that activity; it is marked Serializable. All three values can be set through the constructor
 * or through the properties.
 */
using System;

namespace Lanvoza.Promotions.Components
{
    [Serializable]
    public class PromoteSalesGiftInfo
    {
        private int activityId;
        private int giftId;
        /// <summary>
        /// The price is stored per link, so the same GiftId can carry a different price in each
        /// activity.
        /// </summary>
        private decimal giftPrice;

        public PromoteSalesGiftInfo()
        {
        }

        public PromoteSalesGiftInfo(int activityId, int giftId, decimal giftPrice)
        {
            this.activityId = activityId;
            this.giftId = giftId;
            this.giftPrice = giftPrice;
        }

        /// <summary>
        /// 活动编号
        /// </summary>
        public int ActivityId
        {
            get { return activityId; }
            set { activityId = value; }
        }

        /// <summary>
        /// 礼品编号
        /// </summary>
        public int GiftId
        {
            get { return giftId; }
            set { giftId = value; }
        }

        /// <summary>
        /// 礼品价格
        /// </summary>
        public decimal GiftPrice
        {
            get { return giftPrice; }
            set { giftPrice = value; }
        }
    }
}
