/*
 * Models a promotion that waives fees: it adds an amount and three flags for shipping, packing and
 * service charges to the shared PromoteSalesInfo fields. ProcessOrder writes the promotion name,
 * amount and flags onto an order, and the static ResetOrder sets those same five order fields back
 * to empty, 0 and false. Because the flag names differ on the two sides, the mapping in
 * ProcessOrder is the place to check when adding or renaming a fee flag.
 */
namespace Lanvoza.Common
{
    using System;

	public class FeeFreeInfo : PromoteSalesInfo
	{
		private decimal amount;
		private bool shipChargeFree;
		private bool packingChargeFree;
		private bool serviceChargeFree;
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
		public bool ShipChargeFree
		{
			get
			{
				return this.shipChargeFree;
			}
			set
			{
				this.shipChargeFree = value;
			}
		}
		public bool PackingChargeFree
		{
			get
			{
				return this.packingChargeFree;
			}
			set
			{
				this.packingChargeFree = value;
			}
		}
		public bool ServiceChargeFree
		{
			get
			{
				return this.serviceChargeFree;
			}
			set
			{
				this.serviceChargeFree = value;
			}
		}
		public FeeFreeInfo()
		{
		}
		public FeeFreeInfo(decimal amount, bool shipChargeFree, bool packingChargeFree, bool serviceChargeFree)
		{
			this.amount = amount;
			this.shipChargeFree = shipChargeFree;
			this.packingChargeFree = packingChargeFree;
			this.serviceChargeFree = serviceChargeFree;
		}
        /// <summary>
        /// Base-class fields are set through their public properties, and this class's own fields
        /// directly.
        /// </summary>
        public FeeFreeInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, decimal amount, bool shipChargeFree, bool packingChargeFree, bool serviceChargeFree)
		{
			this.ActivityId = activityId;
			this.Name = name;
			this.PromoteType = promoteType;
			this.Description =  description;
			this.StartTime = startTime;
			this.ClosingTime = closingTime;
			this.amount = amount;
			this.shipChargeFree = shipChargeFree;
			this.packingChargeFree = packingChargeFree;
			this.serviceChargeFree = serviceChargeFree;
		}
            /// <summary>
            /// Maps ServiceChargeFree to ProcedureFeeFree, PackingChargeFree to OrderOptionFree and
            /// ShipChargeFree to EightFree, and copies Name into ActivityName; a null order is
            /// ignored.
            /// </summary>
            public void ProcessOrder(OrderInfo order)
            {
                if (order != null)
                {
                    order.ActivityName = this.Name;
                    order.FeeFreeAmount = this.Amount;
                    order.ProcedureFeeFree = this.ServiceChargeFree;
                    order.OrderOptionFree = this.PackingChargeFree;
                    order.EightFree = this.ShipChargeFree;
                }
            }

            /// <summary>
            /// Static so an order can be cleared without a promotion object; it resets the same
            /// five fields that ProcessOrder sets.
            /// </summary>
            public static void ResetOrder(OrderInfo order)
            {
                if (order != null)
                {
                    order.ActivityName = string.Empty;
                    order.FeeFreeAmount = 0M;
                    order.ProcedureFeeFree = false;
                    order.OrderOptionFree = false;
                    order.EightFree = false;
                }
            }
	}
}
