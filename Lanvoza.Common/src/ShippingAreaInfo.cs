using System;
using System.Collections.Generic;

namespace Lanvoza.Common
{
	/// <summary>
	/// 配送区域信息实体类
	/// </summary>
    [Serializable]
	public class ShippingAreaInfo
	{
		/// <summary>
		/// 区域编号
		/// </summary>				
		private int areaId;

		/// <summary>
		/// 区域名称
		/// </summary>				
		private string name;

        /// <summary>
        /// 区域下所包含的一级地区
        /// </summary>
        private IList<RegionsInfo> regions;
		

		/// <summary>
		/// 区域编号
		/// </summary>
		public int AreaId
		{
			// Serializable, so RegionsInfo must also be serializable for binary serialization of
			// this class.
			get{ return areaId;}
            set { areaId = value; }
        }

		
		/// <summary>
		/// 区域名称
		/// </summary>
		public string Name
		{
			get{ return name;}
            set { name = value; }
        }

        /// <summary>
        /// 区域下所包含的省市地区
        /// </summary>
        public IList<RegionsInfo> Regions
        {
            // No initial list, so this stays null until assigned. ModeRegions on mode groups
            // starts as an empty list instead.
            get { return regions; }
            set { regions = value; }
        }
	}
}
