/*
 * Defines the abstract data-access contract for orders, the shopping cart and product or SKU
 * lookups, with one shared implementation chosen from configuration. The static constructor finds
 * the "ShoppingDataProvider" entry in the configured providers, builds it through the
 * data-provider factory and stores it, and Instance hands that same object to every caller. Each
 * order write takes a caller-supplied DbTransaction, so an order and its line items, gifts,
 * options and coupon record can be written inside one transaction the caller owns. Two static
 * helpers turn the current row of a data reader into a ShoppingCartItemInfo, one for products and
 * one for gifts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices.Configuration;


namespace Lanvoza.Shopping.Components
{
    public abstract class ShoppingDataProvider
    {
        /// <summary>
        /// Key used to look up this provider's entry in the configuration's Providers collection.
        /// </summary>
        private const string CartDataProviderName = "ShoppingDataProvider";
        /// <summary>
        /// Written only by the static constructor; it stays null if the created object is not a
        /// ShoppingDataProvider.
        /// </summary>
        private static ShoppingDataProvider _defaultInstance;

        /// <summary>
        /// The runtime runs this once, before the type is first used; if reading configuration
        /// throws, later uses of the type fail with a TypeInitializationException.
        /// </summary>
        static ShoppingDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider DefaultProvider = (Provider)config.Providers[CartDataProviderName];
            // The "as" cast gives null instead of throwing when the configured type does not
            // derive from this class.
            _defaultInstance = SystemServices.DataProviders.CreateInstance(DefaultProvider) as ShoppingDataProvider;
        }

        /// <summary>
        /// Creates nothing; every call returns the object built by the static constructor.
        /// </summary>
        public static ShoppingDataProvider Instance()
        {
            return _defaultInstance;
        }

        #region 订单事务
        /// <summary>
        /// 生成订单
        /// </summary>
        public abstract bool CreatOrder(OrderInfo orderInfo, DbTransaction dbTran);

        /// <summary>
        /// 生成订单明细
        /// </summary>
        public abstract bool AddOrderLineItems(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran);

        /// <summary>
        /// 生成订单礼品
        /// </summary>
        public abstract bool AddOrderGifts(string orderId, IList<OrderGiftInfo> orderGifts, DbTransaction dbTran);

        /// <summary>
        /// 订单自定义选项(发票，包装，贺卡)
        /// </summary>
        public abstract bool AddOrderOptions(string orderId, IList<OrderOptionInfo> orderOptions, DbTransaction dbTran);

        /// <summary>
        /// 增加优惠券使用记录
        /// </summary>
        public abstract bool AddCouponUseRecord(int userId, string couponCode, DateTime useDate, DbTransaction dbTran);
        #endregion

        #region 购物车

        public abstract ShoppingCartInfo GetShoppingCart();

        public abstract int AddLineItem(ShoppingCartItemInfo lineItem);

        public abstract void RemoveLineItem(int lineItemId);

        public abstract void UpdateLineItemQuantity(int lineItemId, int quantity);

        public abstract void ClearShoppingCart();

        /// <summary>
        /// 加载购物车中将要购买的商品,使用传递进来的值
        /// </summary>
        public abstract void LoadCartProduct(ShoppingCartInfo shoppingCart, Dictionary<object, int> productItemIdList, Dictionary<object, int> productItemQuantityList, Dictionary<object, string> productItemAttributeFillList, string productSKUString);

        /// <summary>
        /// 加载购物车中将要购买的礼品,使用传递进来的值
        /// </summary>
        public abstract void LoadCartGift(ShoppingCartInfo shoppingCart, Dictionary<int, int> giftItemIdList, Dictionary<int, int> giftItemQuantityList, string giftIdString);


  
        #region 数据处理辅助方法

        /// <param name="skuOptions">规格属性[id1,id2]格式示例"[1,2]"</param>
        public abstract DataTable GetProductAndSku(int productId, string skuOptions);

        /// <summary>
        /// 获取SKU商品（新方法 SKU+Id）
        /// </summary>
        /// <param name="skus">包含Id和“|”的SKU字符串</param>
        public abstract DataTable GetProductListBySkus(string skus);

        public abstract DataTable GetProductAndSku(int productId);
        #endregion

        /// <summary>
        /// Reads only the reader's current row, so the caller must already have advanced it. SKU,
        /// ProductId, ProductName, CostPrice, SalePrice and SKUPrice are cast directly, so a DBNull
        /// in any of them throws InvalidCastException.
        /// </summary>
        public static ShoppingCartItemInfo PopulateProductItemFromDataReader(IDataReader reader)
        {
            var lineItem = new ShoppingCartItemInfo();
            // For products the identity is the SKU string, while gift items use their integer
            // GiftId.
            lineItem.Identity = ((string)reader["SKU"]);
            if (reader["ThumbnailsUrl"] != System.DBNull.Value)
            {
                lineItem.ImageUrl = (string)reader["ThumbnailsUrl"];
            }
            lineItem.ItemId = (int)reader["ProductId"];
            lineItem.ItemType = CartItemType.Product;
            lineItem.Name = (string)reader["ProductName"];
            lineItem.CostPrice = (decimal)reader["CostPrice"];
            lineItem.BasePrice = (decimal)reader["SalePrice"];
            lineItem.SkuPrice = (decimal)reader["SKUPrice"];
            if (reader["Stock"] != System.DBNull.Value)
            {
                lineItem.Stock = (int)reader["Stock"];
            }
            // A null QuantityLimit or MinQuantity becomes 0, whereas a null Stock, Weight or
            // ThumbnailsUrl leaves that property at the value the new object already had.
            if (reader["QuantityLimit"] != System.DBNull.Value)
            {
                lineItem.QuantityLimit = (int)reader["QuantityLimit"];
            }
            else
            {
                lineItem.QuantityLimit = 0;
            }
            if (reader["MinQuantity"] != System.DBNull.Value)
            {
                lineItem.MinQuantity = (int)reader["MinQuantity"];
            }
            else
            {
                lineItem.MinQuantity = 0;
            }
            if (reader["Weight"] != System.DBNull.Value)
            {
                lineItem.Weight = (int)reader["Weight"];
            }
            // A DBNull in either attribute column is treated as empty, so attributes are skipped.
            if (!string.IsNullOrEmpty(reader["AttributeNames"] as string) && !string.IsNullOrEmpty(reader["AttributeValues"] as string))
            {
                // Names and values are paired by position, so the two comma lists must have the
                // same order.
                var attributeNames = ((string)reader["AttributeNames"]).Split(',');
                var attributeValues = ((string)reader["AttributeValues"]).Split(',');
                // Example: names "Color,Size" with values "Red,L" add "Color:Red" and then
                // "Size:L" to Skus.
                for (int i = 0; i < attributeNames.Length; i++)
                {
                    lineItem.Skus.Add(attributeNames[i] + ":" + attributeValues[i]);
                }
            }
            return lineItem;
        }

        /// <summary>
        /// Only GiftId and Name are read without a null check. Prices, stock and weight are
        /// optional, and no SKU price, quantity limits or Skus entries are set for gifts.
        /// </summary>
        public static ShoppingCartItemInfo PopulateGiftItemFromDataReader(IDataReader reader)
        {
            var lineItem = new ShoppingCartItemInfo();
            lineItem.Identity = (int)reader["GiftId"];
            if (reader["ThumbnailsUrl"] != System.DBNull.Value)
            {
                lineItem.ImageUrl = (string)reader["ThumbnailsUrl"];
            }
            // GiftId fills both Identity and ItemId.
            lineItem.ItemId = (int)reader["GiftId"];
            lineItem.ItemType = CartItemType.Gift;
            lineItem.Name = (string)reader["Name"];

            if (reader["CostPrice"] != System.DBNull.Value)
            {
                lineItem.CostPrice = (decimal)reader["CostPrice"];
            }
            if (reader["SalePrice"] != System.DBNull.Value)
            {
                lineItem.BasePrice = (decimal)reader["SalePrice"];
            }
            if (reader["Stock"] != System.DBNull.Value)
            {
                lineItem.Stock = (int)reader["Stock"];
            }
            if (reader["Weight"] != System.DBNull.Value)
            {
                lineItem.Weight = (int)reader["Weight"];
            }
            return lineItem;
        }

        #endregion


    }
    /// <summary>
    /// The underlying values run from 0 to 3 in declaration order. The mappers above set only
    /// Product and Gift.
    /// </summary>
    public enum CartItemType
    {
        Product,
        Gift,
        Package,
        Countdown
    }
}
