/*
 * Holds one shipping mode's base pricing and its region groups, and computes freight for a
 * destination region and a total weight. CalcFreight resolves the region to a province ID and
 * counts the extra weight steps above the base weight. It then prices with the first group that
 * lists that province or, failing that, with the mode's own Price and AddPrice. ModeGroup is
 * created on first read, so callers can add groups without assigning a list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Lanvoza.Common
{
	/// <summary>
	/// 运送方式
	/// </summary>
	[Serializable]
	public class ShippingModeInfo
	{
		private int modeId;
		private string name;
		private string description;
		private int weight;
		private int? addWeight;
		private decimal price;
		private decimal? addPrice;
		private int displaySequence;

		/// <summary>
		/// Created lazily by the ModeGroup getter; the constructors leave it null.
		/// </summary>
		private IList<ShippingModeGroupInfo> modeGroup;

		public ShippingModeInfo()
		{
		}

		public ShippingModeInfo(int modeId, string name, string description, int weight, int? addWeight, decimal price, decimal? addPrice, int displaySequence)
		{
			this.modeId = modeId;
			this.name = name;
			this.description = description;
			this.weight = weight;
			this.addWeight = addWeight;
			this.addPrice = addPrice;
			this.price = price;
			this.displaySequence = displaySequence;
		}

        public ShippingModeInfo(int modeId)
        {
            this.modeId = modeId;
        }

        // 配送方式ID
        public int ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }

        // 名称
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        // 预设重量
        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        // 设置默认重量的配送区域中每增加重量
        public int? AddWeight
        {
            get { return addWeight; }
            set { addWeight = value; }
        }

        // 默认配送费用
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }

        // 设置默认重量的配送区域中每增加的价格
        public decimal? AddPrice
        {
            get { return addPrice; }
            set { addPrice = value; }
        }

        // 描述
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public IList<ShippingModeGroupInfo> ModeGroup
        {
			get 
            {
				if(modeGroup == null)
				{
					modeGroup = new List<ShippingModeGroupInfo>();
				}
                
                return modeGroup; 
            }
            set { modeGroup = value; }
        }		
        
        // 显示顺序
        public int DisplaySequence
        {
            get { return displaySequence; }
            set { displaySequence = value; }
        }

        /// <summary>
        /// Both pricing paths use the same formula: within the base weight the charge is Price,
        /// above it extraSteps * AddPrice + Price. Example: Price 10, AddPrice 4 and extraSteps 2
        /// give 18.
        /// </summary>
        public decimal CalcFreight(int regionId, int totalWeight)
        {
            decimal freight = 0M;

			RegionsInfo region = Order.GetRegionsInfo(regionId);
			int provinceId = 0;
			int? groupId = null;

			// For a region below the top level, the second comma-separated entry of Path is taken
			// as the province: a Path of "1,20,300" gives 20. int.Parse throws if that entry is
			// not a number.
			if (region != null && region.Depth > 1)
			{
                string[] regPath = region.Path.Split(',');
				provinceId = int.Parse(regPath[1]);
			}

			// A missing region, a top-level region or a parsed 0 all fall back to using regionId
			// itself as the province.
			if (provinceId == 0)
			{
				provinceId = regionId;
			}

			// This is the number of extra-weight steps, rounded up. Example: Weight 1000,
			// AddWeight 500 and totalWeight 1700 give 700 extra with remainder 200, so extraSteps = 2.
			// Without a positive AddWeight, any excess is charged as one step.
			int extraSteps = 1;

			if (totalWeight > Weight)
			{
				if (AddWeight != null && AddWeight > 0)
				{
					int remainder = (totalWeight - Weight) % AddWeight.Value;
					if (remainder == 0)
					{
						extraSteps = (totalWeight - Weight) / AddWeight.Value;
					}
					else
					{
						extraSteps = (totalWeight - Weight) / AddWeight.Value + 1;
					}
				}
			}

			if (ModeGroup == null || ModeGroup.Count == 0)
			{
				if (totalWeight > Weight)
				{
					freight = ((decimal)extraSteps) * (AddPrice ?? 0) + Price;
				}
				else
				{
					freight = Price;
				}
			}
			else
			{
				// Groups are checked in list order, and the first one whose ModeRegions contains
				// the province wins; its Price and AddPrice are used. The inner break ends only
				// the region scan, so the HasValue check is what stops the outer loop. Only
				// whether GroupId was set matters here, not its value.
				foreach (ShippingModeGroupInfo shippingGroup in ModeGroup)
				{
					foreach (ShippingRegionInfo sRegion in shippingGroup.ModeRegions)
					{
						if (provinceId == sRegion.RegionId)
						{
							groupId = sRegion.GroupId; 
							break;
						}
					}
					if (groupId.HasValue)
					{
						if(totalWeight > Weight)
						{
							freight = ( (decimal)extraSteps ) * shippingGroup.AddPrice + shippingGroup.Price;
						}
						else
						{
							freight = shippingGroup.Price;
						}
						break;
					}
				}

				// No group listed the province, so the mode's own prices apply exactly as in the
				// no-groups case, with a null AddPrice counted as 0.
				if (!groupId.HasValue)
				{
					if (totalWeight > Weight)
					{
						freight = ((decimal)extraSteps) * (AddPrice ?? 0) + Price;
					}
					else
					{
						freight = Price;
					}
				}
			}

			return freight;
        }

    }
}
