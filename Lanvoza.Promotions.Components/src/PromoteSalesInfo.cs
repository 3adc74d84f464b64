/*
 * Base class holding the fields that every promotion type here shares: id, name, PromoteType,
 * description, and a start and a closing time. DiscountInfo, FeeFreeInfo, GiveInfo, PresentInfo
 * and QuantityDiscountInfo derive from it and set these fields through the public setters in their
 * constructors. It is marked Serializable.
 */
using System;

namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 促销活动
    /// </summary>
    [Serializable]
    public class PromoteSalesInfo
    {
        private int activityId;
        private string name;
        private PromoteType promoteType;
        private string description;
        /// <summary>
        /// Nothing checks that StartTime comes before ClosingTime; both default to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime startTime;
        private DateTime closingTime;

        public PromoteSalesInfo()
        {
        }

        public int ActivityId
        {
            get { return activityId; }
            set { activityId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public PromoteType PromoteType
        {
            get { return promoteType; }
            set { promoteType = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        public DateTime ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }
    }
}
