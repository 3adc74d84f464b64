/*
 * Holds one lookup-list item attached to an order line: its ids, descriptions, image and per-unit
 * cost, list price, adjusted price and weight. LineItemInfo adds these values into its own
 * per-unit totals, so they count once per unit and are multiplied by quantity only at the order or
 * subtotal level.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 订单项属性
	/// </summary>
	public class OrderItemLookupListItemInfo  
	{
		private long itemId;
		private int cLLItemId;
		private string listDescription;
		private string itemDescription;
		private string imageUrl;
		/// <summary>
		/// Price and weight fields are per unit of the owning line.
		/// </summary>
		private decimal costPrice;
		private decimal listPrice;
		private decimal adjustedPrice;
		private int weight;

		public OrderItemLookupListItemInfo()
		{ }

		/// <summary>
		/// ListPrice and Weight are not constructor parameters and stay at zero until set.
		/// </summary>
		public OrderItemLookupListItemInfo(long itemId, int cLLItemId, string listDescription, string itemDescription, string imageUrl, decimal costPrice, decimal adjustedPrice)
		{
			this.itemId = itemId;
			this.cLLItemId = cLLItemId;
			this.listDescription = listDescription;
			this.itemDescription = itemDescription;
			this.imageUrl = imageUrl;
			this.costPrice = costPrice;
			this.adjustedPrice = adjustedPrice;
		}

		/// <summary>
		/// 订单项编号
		/// </summary>
		public long ItemId
		{
			get { return itemId; }
			set { itemId = value; }
		}

		/// <summary>
		/// 属性编号
		/// </summary>
		public int CLLItemId
		{
			get { return cLLItemId; }
			set { cLLItemId = value; }
		}		

		/// <summary>
		/// 显示栏
		/// </summary>
		public string ListDescription
		{
			get { return listDescription; }
			set { listDescription = value; }
		}

		/// <summary>
		/// 属性
		/// </summary>
		public string ItemDescription
		{
			get { return itemDescription; }
			set { itemDescription = value; }
		}
		
		/// <summary>
		/// 图片地址
		/// </summary>
		public string ImageUrl
		{
			get { return imageUrl; }
			set { imageUrl = value; }
		}

		/// <summary>
		/// 成本价
		/// </summary>
		public decimal CostPrice
		{
			get { return costPrice; }
            set { costPrice = value; }
		}

		/// <summary>
		/// 市场价
		/// </summary>
		public decimal ListPrice
		{
			get { return listPrice; }
			set { listPrice = value; }
		}

		/// <summary>
        /// 调整后价格
		/// </summary>
		public decimal AdjustedPrice
		{
			get { return adjustedPrice; }
			set { adjustedPrice = value; }
		}

		/// <summary>
		/// 重量
		/// </summary>
		public int Weight
		{
			get { return weight; }
			set { weight = value; }
		}
	}
}
