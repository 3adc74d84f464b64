/*
 * Quantity discount promotion that extends PromoteSalesInfo with a quantity, a discount value and
 * two lists of int ids, one to include and one to exclude. The lists are built on first read in
 * the same way as in GiveInfo, so their getters never return null and items can be added directly.
 * Constructors set either only the two values or also the shared activity fields.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Promotions.Components
{
    public class QuantityDiscountInfo : PromoteSalesInfo
    {
        private int quantity;
        private decimal discountValue;
        private IList<int> includeList;
        private IList<int> disIncludeList;
        
        public QuantityDiscountInfo()
        {
            
        }

        /// <summary>
        /// Inherited activity fields keep their defaults: ActivityId 0 and both times
        /// DateTime.MinValue.
        /// </summary>
        public QuantityDiscountInfo(int quantity, decimal discountValue)
        {
            this.quantity = quantity;
            this.discountValue = discountValue;
        }

        public QuantityDiscountInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, int quantity, decimal discountValue)
        {
            this.ActivityId = activityId;
            this.Name = name;
            this.PromoteType = promoteType;
            this.Description = description;
            this.StartTime = startTime;
            this.ClosingTime = closingTime;
            this.quantity = quantity;
            this.discountValue = discountValue;
        }

        public IList<int> IncludeList
        {
            get
            {
                // After the setter stores null, the next read replaces it with a new empty list.
                if (this.includeList == null)
                {
                    this.includeList = new List<int>();
                }

                return this.includeList;
            }
            set
            {
                // Keeps the caller's list reference, so changes made to that list later are seen
                // here.
                includeList = value;  
            }
        }

        public IList<int> DisIncludeList
        {
            get
            {
                // Same lazy creation as IncludeList, so this getter never returns null either.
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

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// A decimal with no range check; how it applies to Quantity is left to the callers.
        /// </summary>
        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }
    }
}
