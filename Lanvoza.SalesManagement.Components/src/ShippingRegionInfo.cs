/*
 * Serializable entry tying a region to a shipping mode and a group. CalcFreight compares RegionId
 * with the city id to pick the group.
 */
using System;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ShippingRegionInfo
    {
        private string regionName;
        public string RegionNmae
        {
            get { return regionName; }
            set { regionName = value; }
        }

        private int modeId;

        public int ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }

        private int groupId;

        /// <summary>
        /// CalcFreight tests this for null, but as an int it never is, so any matching region marks
        /// its group as found.
        /// </summary>
        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        private int regionId;

        public int RegionId
        {
            get { return regionId; }
            set { regionId = value; }
        }

    }
}
