/*
 * Links a region group to a shipping mode with a price and an additional price, and keeps the
 * group's list of regions. The region list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Common
{
	/// <summary>
	/// 地区组和配送方式关系实体类
	/// </summary>
    [Serializable]
	public class ShippingModeGroupInfo
	{
		/// <summary>
		/// 地区组编号
		/// </summary>			
		private int groupId;
		private int modeId;
		private decimal price;
		/// <summary>
		/// Kept separate from Price; nothing here combines the two.
		/// </summary>
		private decimal addPrice;

		/// <summary>
		/// 地区组编号
		/// </summary>
		public int GroupId
		{
			get{ return groupId;}
            set { groupId = value; }
        }
		
		public int ModeId
		{
			get{ return modeId;}
            set { modeId = value; }
        }
		
		public decimal Price
		{
			get{ return price;}
            set { price = value; }
        }
		
		public decimal AddPrice
		{
			get{ return addPrice;}
            set { addPrice = value; }
        }

        /// <summary>
        /// 地区组包含的地区列表
        /// </summary>
        private IList<ShippingRegionInfo> modeRegions = new List<ShippingRegionInfo>();

        /// <summary>
        /// The field starts as an empty list, so reading it is non-null until a caller assigns null
        /// through this setter.
        /// </summary>
        public IList<ShippingRegionInfo> ModeRegions
        {
            get { return modeRegions; }
            set { modeRegions = value; }
        }
	}
}
