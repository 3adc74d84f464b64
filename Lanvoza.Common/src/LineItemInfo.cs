/*
 * Models one order line: its own per-unit cost, list price, selling price and weight, plus
 * attached lookup-list items whose values are added into the derived CostPrice, ListPrice,
 * AdjustedPrice and Weight totals. GetSubTotal multiplies the derived per-unit selling price by
 * Quantity, and OrderInfo sums those subtotals. CheckQuantity loads the product's details and
 * writes OutStockQuantity, so that property holds a meaningful value only after CheckQuantity has
 * run on the current quantities.
 */
using System.Collections.Generic;

namespace Lanvoza.Common
{
	/// <summary>
	/// 订单项类
	/// </summary>
	public class LineItemInfo
	{

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public LineItemInfo()
        {
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="orderId">订单编号</param>
		/// <param name="itemId">订单项编号</param>
		/// <param name="productId">商品编号</param>
		/// <param name="sku">sku编号</param>
		/// <param name="auctionType">拍卖类型</param>
		/// <param name="quantity">购买数量</param>
		/// <param name="shipmentQuantity">已发货数量</param>
		/// <param name="itemCostPrice">商品成本价</param>
		/// <param name="itemDescription">订单项说明</param>
		/// <param name="thumbnailsUrl">缩略图地址</param>
		public LineItemInfo(string orderId, long itemId, int productId, string sku, int auctionType, int quantity, int shipmentQuantity, decimal itemCostPrice, string itemDescription, string thumbnailsUrl, string remark)
		{
			// The constructor sets the cost part only; ItemListPrice, ItemAdjustedPrice,
			// ItemWeight and Points stay at zero until their setters are called, so ListPrice and
			// AdjustedPrice hold only the lookup items' share until then.
			this.orderId = orderId;
			this.itemId = itemId;
			this.productId = productId;
			this.sku = sku;
			this.auctionType = auctionType;
			this.quantity = quantity;
			this.shipmentQuantity = shipmentQuantity;
            this.itemCostPrice = itemCostPrice;
			this.itemDescription = itemDescription;
			this.thumbnailsUrl = thumbnailsUrl;
			this.remark = remark;
		}

		#endregion

		#region 属性
		private string orderId;

		/// <summary>
		/// 订单编号
		/// </summary>
		public string OrderId
		{
			get { return orderId; }
			set { orderId = value; }
		}

		private long itemId;

		/// <summary>
		/// 订单项编号
		/// </summary>
		public long ItemId
		{
			get { return itemId; }
			set { itemId = value; }
		}

		private int productId;

		/// <summary>
		/// 商品编号
		/// </summary>
		public int ProductId
		{
			get { return productId; }
			set { productId = value; }
		}

		private string sku;

		/// <summary>
		/// SKU编号
		/// </summary>
		public string SKU
		{
			get { return sku; }
			set { sku = value; }
		}

		private int auctionType;

		/// <summary>
		/// 拍卖类型
		/// </summary>
		public int AuctionType
		{
			get { return auctionType; }
			set { auctionType = value; }
		}

		private int quantity;

		/// <summary>
		/// 购买数量
		/// </summary>
		public int Quantity
		{
			get { return quantity; }
            set { quantity = value; }
		}

		private int shipmentQuantity;

		/// <summary>
		/// 已发货数量
		/// </summary>
		public int ShipmentQuantity
		{
			get { return shipmentQuantity; }
			set { shipmentQuantity = value; }
		}		

		/// <summary>
		/// 成本价
		/// </summary>
		public decimal CostPrice
		{
			get
			{
				// Per-unit cost: each lookup item's CostPrice plus ItemCostPrice, with no quantity
				// applied; for example, items at 3 and 2 with ItemCostPrice 10 give 15.
				// OrderInfo.CostPrice multiplies this by ShipmentQuantity.
				decimal result = 0;
				foreach (OrderItemLookupListItemInfo item in this.LookupListItems)
				{
					result += item.CostPrice;
				}
				return result += this.ItemCostPrice;
			}
		}
        
        private decimal itemCostPrice;

		public decimal ItemCostPrice
		{
			get { return itemCostPrice; }
			set { itemCostPrice = value; }
		}
		
		/// <summary>
		/// 市场价
		/// </summary>
		public decimal ListPrice
		{
			get
			{
				// Same pattern as CostPrice: each lookup item's ListPrice plus ItemListPrice, per
				// unit.
				decimal result = 0;
				foreach (OrderItemLookupListItemInfo item in this.LookupListItems)
				{
					result += item.ListPrice;
				}
				return result += this.ItemListPrice;
			}
		}

		/// <summary>
		/// 销售价
		/// </summary>
		public decimal AdjustedPrice
		{
			get
			{
				// Per-unit selling price that GetSubTotal and OrderInfo.GetAmount depend on; an
				// attached item priced 5 on a line with ItemAdjustedPrice 20 makes it 25.
				decimal result = 0;
				foreach (OrderItemLookupListItemInfo item in this.LookupListItems)
				{
					result += item.AdjustedPrice;
				}
				return result += this.ItemAdjustedPrice;
			}
		}
		private decimal itemListPrice;

		public decimal ItemListPrice
		{
			get { return itemListPrice; }
			set { itemListPrice = value; }
		}
		private decimal itemAdjustedPrice;

		public decimal ItemAdjustedPrice
		{
			get { return itemAdjustedPrice; }
			set { itemAdjustedPrice = value; }
		}		

		private string itemDescription;
				
		/// <summary>
		/// 订单项说明
		/// </summary>
		public string ItemDescription
		{
			get { return itemDescription; }
			set { itemDescription = value; }
		}

		private string thumbnailsUrl;
				
		/// <summary>
		/// 缩略图地址
		/// </summary>
		public string ThumbnailsUrl
		{
			get { return thumbnailsUrl; }
			set { thumbnailsUrl = value; }
		}

		private string remark;

		public string Remark
		{
			get { return remark; }
			set { remark = value; }
		}
		
		/// <summary>
		/// Created on first read of LookupListItems and never replaced, because the property has no
		/// setter; callers add items to the returned list, and every derived total here iterates
		/// it.
		/// </summary>
		private IList<OrderItemLookupListItemInfo> lookupListItems;

		/// <summary>
		/// 属性
		/// </summary>
		public IList<OrderItemLookupListItemInfo> LookupListItems
		{
			get
			{
				if (lookupListItems == null)
				{
					lookupListItems = new List<OrderItemLookupListItemInfo>();
				}
				return lookupListItems;
			}
		}
		#endregion

		#region 方法

		/// <summary>
		/// 取小计
		/// </summary>
		/// <returns></returns>
		public decimal GetSubTotal()
		{
			// Uses the derived AdjustedPrice, so option prices are included; AdjustedPrice 25 with
			// Quantity 3 gives 75. Quantity is used here, not ShipmentQuantity.
			return this.AdjustedPrice * this.Quantity;
		}

		/// <summary>
		/// 库存检查
		/// </summary>
		/// <returns></returns>
		public void CheckQuantity()
		{
			//获取商品详细信息
			ProductInfo product = ProductCatalog.GetProductDetails(this.ProductId,false);
			// Reset on every call so a result from an earlier check cannot carry over.
			outStockQuantity = 0;
			//库存检查
			if (product.Stock != null)
			{
				// Stock is compared with ShipmentQuantity, not Quantity; stock 4 against a
				// shipment quantity of 6 sets OutStockQuantity to 4. A null Stock skips this
				// check.
				if (product.Stock < this.ShipmentQuantity)
				{
					//可发货量大于库存可填写库存
					outStockQuantity = product.Stock.Value;
				}
			}

			//限购量检查
			if (outStockQuantity == 0)
			{
				// The purchase-limit check runs only while the stock check left zero, so a stock
				// shortfall takes precedence. A stock value of 0 also leaves zero, which lets this
				// check run. Limit 2 against Quantity 5 sets 2.
				if (product.QuantityLimit != null)
				{
					if (product.QuantityLimit < this.Quantity && product.QuantityLimit.HasValue)
					{
						//商品限购量小于购买量则可填限购量
						outStockQuantity = product.QuantityLimit.Value;
					}
				}
			}
		}

		/// <summary>
		/// Written only by CheckQuantity and exposed read-only.
		/// </summary>
		private int outStockQuantity;

		/// <summary>
		/// 缺货量
		/// </summary>
		public int OutStockQuantity
		{
			get { return outStockQuantity; }
		}
		#endregion

		/// <summary>
		/// 重量
		/// </summary>
		public int Weight
		{
			get
			{
				// Per-unit weight: lookup item weights plus ItemWeight. OrderInfo.Weight
				// multiplies it by ShipmentQuantity.
				int result = 0;
				foreach (OrderItemLookupListItemInfo item in this.LookupListItems)
				{
					result += item.Weight;
				}
				return result += this.ItemWeight;
			}
		}

		private int itemWeight;

		public int ItemWeight
		{
			get { return itemWeight; }
			set { itemWeight = value; }
		}

		/// <summary>
		/// Per-unit points; OrderInfo.TotalPoints multiplies them by Quantity.
		/// </summary>
		private int points;

		/// <summary>
		/// 积分
		/// </summary>
		public int Points
		{
			get { return points; }
			set { points = value; }
		}
	}
}
