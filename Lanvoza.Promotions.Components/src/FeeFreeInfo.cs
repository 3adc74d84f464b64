/*
 * Fee-free promotion that extends PromoteSalesInfo with an amount and three independent flags for
 * shipping, packing and service charges. Any combination of flags may be set. One constructor sets
 * only these own fields; the other also fills the shared activity fields through the inherited
 * setters.
 */
using System;

namespace Lanvoza.Promotions.Components
{
    public class FeeFreeInfo : PromoteSalesInfo
    {
        private decimal amount;
        /// <summary>
        /// All three flags default to false, so an object from the empty constructor marks no
        /// charge as free.
        /// </summary>
        private bool shipChargeFree;
        private bool packingChargeFree;
        private bool serviceChargeFree;

        public FeeFreeInfo()
        {
        }

        /// <summary>
        /// Inherited fields keep their defaults here: ActivityId 0, Name and Description null, and
        /// both times DateTime.MinValue.
        /// </summary>
        public FeeFreeInfo(decimal amount, bool shipChargeFree, bool packingChargeFree, bool serviceChargeFree)
        {
            this.amount = amount;
            this.shipChargeFree = shipChargeFree;
            this.packingChargeFree = packingChargeFree;
            this.serviceChargeFree = serviceChargeFree;
        }

        public FeeFreeInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, decimal amount, bool shipChargeFree, bool packingChargeFree, bool serviceChargeFree)
        {
            this.ActivityId = activityId;
            this.Name = name;
            this.PromoteType = promoteType;
            this.Description = description;
            this.StartTime = startTime;
            this.ClosingTime = closingTime;
            this.amount = amount;
            this.shipChargeFree = shipChargeFree;
            this.packingChargeFree = packingChargeFree;
            this.serviceChargeFree = serviceChargeFree;
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public bool ShipChargeFree
        {
            get { return shipChargeFree; }
            set { shipChargeFree = value; }
        }

        public bool PackingChargeFree
        {
            get { return packingChargeFree; }
            set { packingChargeFree = value; }
        }

        public bool ServiceChargeFree
        {
            get { return serviceChargeFree; }
            set { serviceChargeFree = value; }
        }

    }
}
