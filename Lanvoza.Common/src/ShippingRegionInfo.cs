/*
 * Mutable entry tying a region to a group within a shipping mode. ShippingModeInfo.CalcFreight
 * compares RegionId with the resolved province ID and, on a match, uses GroupId only as a marker
 * that a group was found.
 */
using System;

namespace Lanvoza.Common
{
    [Serializable]
    public class ShippingRegionInfo
    {
		private int modeId;			//快递方式ID
		private int groupId;		//地区对应值
		private int regionId;		//地区ID
		private string regionName;	//地区名称
        
        // 配送方式ID
        public int ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }

		//配送区域组ID
        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

		//配送区域ID
        public int RegionId
        {
            get { return regionId; }
            set { regionId = value; }
        }

		//地区名称
        public string RegionNmae
        {
            get { return regionName; }
            set { regionName = value; }
        }

    }
}
