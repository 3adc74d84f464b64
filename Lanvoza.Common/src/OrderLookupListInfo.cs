/*
 * Describes a lookup list with an id, name, select mode and description, and holds no logic. The
 * three constructors allow building an empty instance, a full one, or one with only the id set.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 订单/商品属性
	/// </summary>
	public class OrderLookupListInfo
	{
		private int lookupListId;
		private string name;
		private SelectModeTypes selectMode;
		private string description;

		public OrderLookupListInfo()
		{ }

		public OrderLookupListInfo(int lookupListId, string name, SelectModeTypes selectMode, string description)
		{
			this.lookupListId = lookupListId;
			this.name = name;
			this.selectMode = selectMode;
			this.description = description;
		}

		/// <summary>
		/// Name and Description stay null and SelectMode stays at its default enum value until set.
		/// </summary>
		public OrderLookupListInfo(int lookupListId)
		{
			this.lookupListId = lookupListId;
		}

		/// <summary>
		/// 属性编号
		/// </summary>
		public int LookupListId
		{
			get { return lookupListId; }
			set { lookupListId = value; }
		}

		/// <summary>
		/// 选择类型
		/// </summary>
		public SelectModeTypes SelectMode
		{
			get { return selectMode; }
			set { selectMode = value; }
		}

		/// <summary>
		/// 属性名
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// 属性说明
		/// </summary>
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
	}
}
