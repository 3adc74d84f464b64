/*
 * Represents one node of a region hierarchy: province, city, or district/county. It holds an
 * optional administrative area code, a parent link, a name, a sort order, a path and a depth. Name
 * and sort order carry Enterprise Library validation rules. The three constructors set
 * progressively more fields: first name, order and parent; then also the id; then also path and
 * depth.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
	public class RegionsInfo
	{
		private System.Nullable<int> areaId;
		/// <summary>
		/// 获取或设置行政区码
		/// </summary>
		public System.Nullable<int> AreaId
		{
			get { return areaId; }
			set { areaId = value; }
		}

		private int regionId;
		/// <summary>
		/// 获取或设置省市区/县ID
		/// </summary>
		public int RegionId
		{
			get { return regionId; }
			set { regionId = value; }
		}
		/// <summary>
		/// Nullable, so a region can exist with no parent set.
		/// </summary>
		private System.Nullable<int> parentId;
		/// <summary>
		/// 获取或设置区域上级ID
		/// </summary>
		public System.Nullable<int> ParentId
		{
			get { return parentId; }
			set { parentId = value; }
		}
		/// <summary>
		/// RegionName must be non-null and 1 to 200 characters long.
		/// </summary>
		private string regionName;
		/// <summary>
		/// 区域名称
		/// </summary>
		[StringLengthValidator(1, 200, MessageTemplateResourceName = "IDS_Validation_Regions_RegionName_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
		public string RegionName
		{
			get { return regionName; }
			set { regionName = value; }
		}

		/// <summary>
		/// RangeValidator accepts 1 through 2147483647 (int.MaxValue) inclusive. A sort order of 0,
		/// which is the default when the value is never set, fails, as do negative values.
		/// </summary>
		private int displaySequence;
		/// <summary>
		/// 获取或设置区域排序
		/// </summary>
		[RangeValidator(1, RangeBoundaryType.Inclusive, 2147483647, RangeBoundaryType.Inclusive, MessageTemplateResourceName = "IDS_Validation_Regions_DisplaySequence_Error", MessageTemplateResourceType = typeof(Resources))]
		public int DisplaySequence
		{
			get { return displaySequence; }
			set { displaySequence = value; }
		}
		
		
		private string path;
		/// <summary>
		/// 区域路径
		/// </summary>
		public string Path
		{
			get { return path; }
			set { path = value; }
		}
   
		/// <summary>
		/// Its comment lists 1, 2 and 3 as values, but nothing in this class enforces that range.
		/// </summary>
		private int depth;
		/// <summary>
		/// 区域深度1,2,3
		/// </summary>
		public int Depth
		{
			get { return depth; }
			set { depth = value; }
		}
   
		public RegionsInfo()
		{}
		/// <summary>
		/// Leaves RegionId at 0, Path null and Depth 0.
		/// </summary>
		public RegionsInfo(string regionName,int displaySequence,System.Nullable<int> parentId)
		{
		
			
			this.regionName = regionName;
			this.displaySequence = displaySequence;
			this.parentId = parentId;
		}
		public RegionsInfo(int regionId, string regionName, int displaySequence, System.Nullable<int> parentId)
		{
		
			this.regionId = regionId;
			this.regionName = regionName;
			this.displaySequence = displaySequence;
			this.parentId = parentId;
		}
		public RegionsInfo(int regionId, string regionName, int displaySequence, System.Nullable<int> parentId,string path,int depth)
		{
		
			this.regionId = regionId;
			this.regionName = regionName;
			this.displaySequence = displaySequence;
			this.parentId = parentId;
			this.path = path;
			this.depth = depth;
		}
		
	}
}
