/*
 * Serializable shipping area with an id, a name and the regions it covers.
 */
using System;
using System.Collections.Generic;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ShippingAreaInfo
    {
        private int areaId;

        public int AreaId
        {
            get { return areaId; }
            set { areaId = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Stays null until assigned, unlike the lists on ShippingModeInfo, which are created on
        /// first read.
        /// </summary>
        private IList<RegionInfo> regions;

        public IList<RegionInfo> Regions
        {
            get { return regions; }
            set { regions = value; }
        }
    }
}
