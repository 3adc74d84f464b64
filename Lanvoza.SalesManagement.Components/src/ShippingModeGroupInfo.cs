/*
 * Prices for one group of regions within a shipping mode. CalcFreight in ShippingModeInfo charges
 * Price for the base weight and adds AddPrice for each further weight step. ModeRegions lists the
 * regions that are matched against the order's city.
 */
using System;
using System.Collections.Generic;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ShippingModeGroupInfo
    {
        private int groupId;

        private int modeId;

        private decimal price;

        private decimal addPrice;



        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        public int ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }

        public decimal AddPrice
        {
            get { return addPrice; }
            set { addPrice = value; }
        }

        /// <summary>
        /// Starts as an empty list so CalcFreight can loop over it directly; if null is assigned,
        /// that loop throws.
        /// </summary>
        private IList<ShippingRegionInfo> modeRegions = new List<ShippingRegionInfo>();
        public IList<ShippingRegionInfo> ModeRegions
        {
            get { return modeRegions; }
            set { modeRegions = value; }
        }
    }
}
