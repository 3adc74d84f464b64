/*
 * Records one product line of an order: ids, quantities, cost, list and actual prices, descriptive
 * text, stock, weight, points and an optional rebate. Only GetSubTotal computes anything, and all
 * other members are plain fields. OutStockQuantity can be read but not set from outside the class.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单项信息表
    /// </summary>
    public class LineItemInfo
    {
        private string orderId;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }
        /// <summary>
        /// The item id is a long, unlike the int product id, so item numbers can go past the int
        /// range.
        /// </summary>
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
        /// 产品编号
        /// </summary>
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
        private string sku;
        /// <summary>
        /// 物品编码
        /// </summary>
        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }
        private int auctionType;
        /// <summary>
        /// 售卖类型
        /// </summary>
        public int AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }
        private int quantity;
        /// <summary>
        /// 下单时数量
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        private int shipmentQuantity;
        /// <summary>
        /// 下单时已发退数量
        /// </summary>
        public int ShipmentQuantity
        {
            get { return shipmentQuantity; }
            set { shipmentQuantity = value; }
        }

        /// <summary>
        /// Cost, list and actual price are kept as separate fields, so margin (actual minus cost)
        /// and discount (list minus actual) can be worked out per line. For example, cost 12, list
        /// 25 and actual 20 give a margin of 8 and a discount of 5.
        /// </summary>
        private decimal itemCostPrice;
        /// <summary>
        /// 下单时的成本价格
        /// </summary>
        public decimal ItemCostPrice
        {
            get { return itemCostPrice; }
            set { itemCostPrice = value; }
        }

        private decimal itemListPrice;
        /// <summary>
        /// 下单时的零售价格
        /// </summary>
        public decimal ItemListPrice
        {
            get { return itemListPrice; }
            set { itemListPrice = value; }
        }
        private decimal itemAdjustedPrice;
        /// <summary>
        /// 下单时的实际售价
        /// </summary>
        public decimal ItemAdjustedPrice
        {
            get { return itemAdjustedPrice; }
            set { itemAdjustedPrice = value; }
        }
        private string itemDescription;
        /// <summary>
        /// 下单时的物品描述
        /// </summary>
        public string ItemDescription
        {
            get { return itemDescription; }
            set { itemDescription = value; }
        }
        private string itemAttribute;
        /// <summary>
        /// 下单时的物品属性
        /// </summary>
        public string ItemAttribute
        {
            get { return itemAttribute; }
            set { itemAttribute = value; }
        }
        private string thumbnailsUrl;
        /// <summary>
        /// 下单时的物品缩略图
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }
        private string remark;
        /// <summary>
        /// 下单时的物品备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        /// <summary>
        /// Null means no stock figure is present, which is different from a stock of 0.
        /// </summary>
        private int? stock;
        /// <summary>
        /// 库存
        /// </summary>
        public int? Stock
        {
            get { return stock; }
            set { stock = value; }
        }
        /// <summary>
        /// 获取小记
        /// </summary>
        /// <returns></returns>
        public decimal GetSubTotal()
        {
            // Uses the actual sale price rather than the list price, so discounts count: 19.90 × 3
            // gives 59.70. Decimal multiplication keeps the cents exact, and ShipmentQuantity
            // plays no part in the result.
            return this.ItemAdjustedPrice * this.Quantity;
        }
        /// <summary>
        /// 缺货数量
        /// </summary>
        public int OutStockQuantity
        {
            // There is no setter, so code outside the class cannot change this count.
            get { return outStockQuantity; }
        }
        private int itemWeight;
        /// <summary>
        /// 物品重量
        /// </summary>
        public int ItemWeight
        {
            get { return itemWeight; }
            set { itemWeight = value; }
        }
        private int points;
        /// <summary>
        /// 积分
        /// </summary>
        public int Points
        {
            get { return points; }
            set { points = value; }
        }
        private int outStockQuantity;



        /// <summary>
        /// Null separates a line with no rebate set from one whose rebate is explicitly 0.
        /// </summary>
        private decimal? deduct;
        /// <summary>
        /// 当前订单项返点
        /// </summary>
        public decimal? Deduct
        {
            get { return deduct; }
            set { deduct = value; }
        }
    }
}
