/*
 * Buy-and-give promotion that extends PromoteSalesInfo with a buy quantity, a give quantity and
 * two lists of int ids, one to include and one to exclude. Both lists are created empty on first
 * read, so their getters never return null and items can be added straight through them.
 * Constructors either set only the two quantities or also fill the shared activity fields.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Promotions.Components
{
    public class GiveInfo : PromoteSalesInfo
    {
        /// <summary>
        /// Nothing links the two counts; either may be 0 or negative, and how they combine is left
        /// to the code that uses them.
        /// </summary>
        private int buyQuantity;
        private int giveQuantity;
        private IList<int> includeList;
        private IList<int> disIncludeList;

        public GiveInfo()
        {
        }

        /// <summary>
        /// Inherited activity fields keep their defaults, such as ActivityId 0.
        /// </summary>
        public GiveInfo(int buyQuantity, int giveQuantity)
        {
            this.buyQuantity = buyQuantity;
            this.giveQuantity = giveQuantity;
        }

        public GiveInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, int buyQuantity, int giveQuantity)
        {
            this.ActivityId = activityId;
            this.Name = name;
            this.PromoteType = promoteType;
            this.Description = description;
            this.StartTime = startTime;
            this.ClosingTime = closingTime;
            this.buyQuantity = buyQuantity;
            this.giveQuantity = giveQuantity;
        }

        public IList<int> IncludeList
        {
            get
            {
                // Lazy creation also covers a null stored through the setter, because the next
                // read replaces it with a new empty list.
                if (this.includeList == null)
                {
                    this.includeList = new List<int>();
                }

                return this.includeList;
            }
            set
            {
                // Stores the caller's list reference, so later changes to that list show through
                // this property.
                includeList = value;  
            }
        }

        public IList<int> DisIncludeList
        {
            get
            {
                // Same lazy creation as IncludeList, so reading this property never gives null.
                if (this.disIncludeList == null)
                {
                    this.disIncludeList = new List<int>();
                }

                return this.disIncludeList;
            }
            set
            {
                disIncludeList = value;  
            }
        }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int BuyQuantity
        {
            get { return buyQuantity; }
            set { buyQuantity = value; }
        }

        /// <summary>
        /// 赠送数量
        /// </summary>
        public int GiveQuantity
        {
            get { return giveQuantity; }
            set { giveQuantity = value; }
        }
    }
}
