/*
 * Models a gift promotion that is marked Serializable: it adds an amount, a present count and a
 * list of gifts to the shared PromoteSalesInfo fields. Gifts is created on first read, and a null
 * assigned through its setter is replaced by a new empty list on the next read.
 */
using System;
using System.Collections.Generic;
using Lanvoza.Common;
namespace Lanvoza.Common
{
    [Serializable]
	public class PresentInfo : PromoteSalesInfo
	{
		private decimal amount;
		/// <summary>
		/// Backing field for PresentCount.
		/// </summary>
		private int presenteCount;
		private IList<GiftInfo> gifts;
		public IList<GiftInfo> Gifts
		{
			get
			{
				// This check also catches a null assigned through the setter, so readers always
				// get a list.
				if(this.gifts == null)
				{
						this.gifts = new List<GiftInfo>();
				}
				return this.gifts;
			}
            set
            {
                this.gifts = value;
            }
        }
		public PresentInfo()
		{
		}

        /// <summary>
        /// Sets only the activity id; every other field keeps its default value.
        /// </summary>
        public PresentInfo(int activityId)
        {
            this.ActivityId = activityId;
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
		
	
		public decimal Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
		public int PresentCount
		{
			get
			{
				return this.presenteCount;
			}
			set
			{
				this.presenteCount = value;
			}
		}
	}
}
