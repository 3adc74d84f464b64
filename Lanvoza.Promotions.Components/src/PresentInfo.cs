/*
 * Gift-with-purchase promotion that extends PromoteSalesInfo with an amount, a present count and a
 * list of GiftInfo items, and is marked Serializable. The Gifts list is created empty on first
 * read, so its getter never returns null. The four constructors set different subsets: nothing,
 * ActivityId only, amount and count only, or everything.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 表示满额馈赠实体类
    /// </summary>
    [Serializable]
    public class PresentInfo : PromoteSalesInfo
    {
        private decimal amount;
        
        private int presenteCount;
        private IList<GiftInfo> gifts;
        public PresentInfo()
        {
        }

        /// <summary>
        /// Only ActivityId is set; amount, count and the times keep their defaults, and Gifts is
        /// built on first read.
        /// </summary>
        public PresentInfo(int activityId)
        {
            this.ActivityId = activityId;
        }

        public IList<GiftInfo> Gifts
        {
            get
            {
                // A null stored through the setter is also replaced with a new empty list on the
                // next read.
                if (this.gifts == null)
                {
                    this.gifts = new List<GiftInfo>();
                }
                return gifts; 
            }
            // Stores the caller's list reference as is, so changes to it later are seen here.
            set { gifts = value; }
        }

        public PresentInfo(decimal amount, int presenteCount)
        {
            this.amount = amount;
            this.presenteCount = presenteCount;
        }

        public PresentInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, decimal amount, int presenteCount)
        {
            this.ActivityId = activityId;
            this.Name = name;
            this.PromoteType = promoteType;
            this.Description = description;
            this.StartTime = startTime;
            this.ClosingTime = closingTime;
            this.amount = amount;
            this.presenteCount = presenteCount;
        }

        /// <summary>
        /// 购买金额
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// 赠送个数
        /// </summary>
        public int PresentCount
        {
            get { return presenteCount; }
            set { presenteCount = value; }
        }
    }

}
