/*
 * Holds one lookup result row for a product offer: two ids, two descriptions, an image URL, three
 * prices and a weight. Each value sits in a private field behind a plain get/set property with no
 * checks.
 */
namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 产品查找时，相关联的产品订购方案类
	/// </summary>
	public class OrderItemLookupListItemInfo
	{
		/// <summary>
		/// ItemId is a long but CLLItemId is an int, so an id from a 64-bit source must be narrowed
		/// before it is stored in CLLItemId.
		/// </summary>
		private long itemId;
		private int cLLItemId;
		/// <summary>
		/// The string fields stay null until set, so readers should not assume a description or URL
		/// is present.
		/// </summary>
		private string listDescription;
		private string itemDescription;
		private string imageUrl;
		/// <summary>
		/// The three prices are independent: setting CostPrice or ListPrice does not recompute
		/// AdjustedPrice, and no ordering between them is enforced.
		/// </summary>
		private decimal costPrice;
		private decimal listPrice;
		private decimal adjustedPrice;
		/// <summary>
		/// Weight defaults to zero when never assigned, which reads the same as a real weight of
		/// zero.
		/// </summary>
		private int weight;

		/// <summary>
		/// 商品ID
		/// </summary>
		public long ItemId
		{
			get
			{
				return this.itemId;
			}
			set
			{
				this.itemId = value;
			}
		}

		/// <summary>
		/// 配置项ID
		/// </summary>
		public int CLLItemId
		{
			get
			{
				return this.cLLItemId;
			}
			set
			{
				this.cLLItemId = value;
			}
		}

		/// <summary>
		/// 列表描述
		/// </summary>
		public string ListDescription
		{
			get
			{
				return this.listDescription;
			}
			set
			{
				this.listDescription = value;
			}
		}

		/// <summary>
		/// 选项描述
		/// </summary>
		public string ItemDescription
		{
			get
			{
				return this.itemDescription;
			}
			set
			{
				this.itemDescription = value;
			}
		}

		/// <summary>
		/// 图片URL
		/// </summary>
		public string ImageUrl
		{
			get
			{
				return this.imageUrl;
			}
			set
			{
				this.imageUrl = value;
			}
		}

		/// <summary>
		/// 成本价
		/// </summary>
		public decimal CostPrice
		{
			get
			{
				return this.costPrice;
			}
			set
			{
				this.costPrice = value;
			}
		}

		/// <summary>
		/// 市场价
		/// </summary>
		public decimal ListPrice
		{
			get
			{
				return this.listPrice;
			}
			set
			{
				this.listPrice = value;
			}
		}

		/// <summary>
		/// 调整后的价格
		/// </summary>
		public decimal AdjustedPrice
		{
			get
			{
				return this.adjustedPrice;
			}
			set
			{
				this.adjustedPrice = value;
			}
		}

		/// <summary>
		/// 重量
		/// </summary>
		public int Weight
		{
			get
			{
				return this.weight;
			}
			set
			{
				this.weight = value;
			}
		}
	}
}
