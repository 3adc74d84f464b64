/*
 * Builds ShoppingCartInfo objects for checkout: a one-line cart priced by a group-buy or countdown
 * promotion, a points-only gift cart, and a cart refilled from cookie XML. Product lines are
 * filled by passing SKU-keyed maps and a comma-terminated SKU list to
 * ShoppingDataProvider.LoadCartProduct, and cookie gift lines go through LoadCartGift. The
 * promotion carts check the SKU row for UpSelling and stock, then look up the promotion, and only
 * then load and reprice the line. The public members are static and the class keeps no state
 * between calls.
 */
namespace Lanvoza.Shopping.Components
{
    using Lanvoza.Promotions.Components;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Xml;

    public sealed class ShoppingCartHelper
    {
        /// <summary>
        /// The private constructor prevents instances, so the class is used only through its static
        /// methods.
        /// </summary>
        private ShoppingCartHelper()
        {
        }

        public static DataTable GetProductAndSku(int productId, string skuOptions)
        {
            return ShoppingDataProvider.Instance().GetProductAndSku(productId, skuOptions);
        }

        public static DataTable GetProductAndSku(int productId)
        {
            return ShoppingDataProvider.Instance().GetProductAndSku(productId);
        }

        public static DataTable GetProductListBySkus(string skus)
        {
            return ShoppingDataProvider.Instance().GetProductListBySkus(skus);
        }

        /// <summary>
        /// Builds a one-line cart for a group buy; returns null if the SKU is unknown, not on sale,
        /// short of stock or has no group buy.
        /// </summary>
        public static ShoppingCartInfo GetGroupBuyShoppingCart(string productSku, int buyAmount, string attributeFill)
        {
            ShoppingCartInfo cart = new ShoppingCartInfo();
            // Only row 0 is read, so if the SKU string matches several rows the others are
            // ignored.
            DataTable productListBySkus = GetProductListBySkus(productSku);
            if ((productListBySkus == null) || (productListBySkus.Rows.Count == 0))
            {
                return null;
            }
            // These direct casts throw if the column holds DBNull or a value of another type.
            bool upSelling = (bool) productListBySkus.Rows[0]["UpSelling"];
            int stock = (int) productListBySkus.Rows[0]["Stock"];
            if (!upSelling)
            {
                return null;
            }
            // Stock must be positive and cover the requested amount.
            if ((stock <= 0) || (stock < buyAmount))
            {
                return null;
            }
            // lineItem is never added to the cart; it only carries the SKU, product id, quantity
            // and attribute fill into the maps passed to LoadCartProduct.
            ShoppingCartItemInfo lineItem = new ShoppingCartItemInfo();
            lineItem.Quantity = buyAmount;
            lineItem.ItemType = CartItemType.Product;
            lineItem.Identity = (string) productListBySkus.Rows[0]["SKU"];
            lineItem.ItemId = (int) productListBySkus.Rows[0]["ProductId"];
            lineItem.AttributeFill = attributeFill;
            // The group buy is looked up by product id, so the price depends on the product and
            // not on which of its SKUs was chosen.
            GroupBuyInfo groupBuy = Promotions.Components.Promotion.GetProductGroupBuyInfo(lineItem.ItemId);
            if (groupBuy == null)
            {
                return null;
            }
            StringBuilder builder = new StringBuilder();
            // These maps are keyed by SKU, and the SKU list passed on is comma-terminated, as
            // LoadCartProduct expects.
            Dictionary<object, int> productIds = new Dictionary<object, int>();
            Dictionary<object, int> quantities = new Dictionary<object, int>();
            Dictionary<object, string> attributes = new Dictionary<object, string>();
            // For SKU "A-01" the list becomes "A-01,", and each map holds that one key.
            builder.AppendFormat("{0},", lineItem.Identity);
            productIds.Add(lineItem.Identity, lineItem.ItemId);
            quantities.Add(lineItem.Identity, lineItem.Quantity);
            attributes.Add(lineItem.Identity, lineItem.AttributeFill);
            ShoppingDataProvider.Instance().LoadCartProduct(cart, productIds, quantities, attributes, builder.ToString());
            // The loaded product's base price is replaced by the group-buy price; this relies on
            // LoadCartProduct having added a line at index 0.
            cart.LineItems[0].BasePrice = groupBuy.Price;
            return cart;
        }

        /// <summary>
        /// Same as the group-buy cart, but priced at the countdown price.
        /// </summary>
        public static ShoppingCartInfo GetCountDownShoppingCart(string productSku, int buyAmount, string attributeFill)
        {
            ShoppingCartInfo cart = new ShoppingCartInfo();
            DataTable productListBySkus = GetProductListBySkus(productSku);
            if ((productListBySkus == null) || (productListBySkus.Rows.Count == 0))
            {
                return null;
            }
            bool upSelling = (bool) productListBySkus.Rows[0]["UpSelling"];
            int stock = (int) productListBySkus.Rows[0]["Stock"];
            if (!upSelling)
            {
                return null;
            }
            if ((stock <= 0) || (stock < buyAmount))
            {
                return null;
            }
            ShoppingCartItemInfo lineItem = new ShoppingCartItemInfo();
            lineItem.Quantity = buyAmount;
            lineItem.ItemType = CartItemType.Product;
            lineItem.Identity = (string) productListBySkus.Rows[0]["SKU"];
            lineItem.ItemId = (int) productListBySkus.Rows[0]["ProductId"];
            lineItem.AttributeFill = attributeFill;
            // Only this lookup and the price source differ from GetGroupBuyShoppingCart. The stock
            // checks, the map building and the provider call are the same.
            CountDownInfo countDown = Promotions.Components.Promotion.GetCountDownInfoByProductId(lineItem.ItemId);
            if (countDown == null)
            {
                return null;
            }
            StringBuilder builder = new StringBuilder();
            Dictionary<object, int> productIds = new Dictionary<object, int>();
            Dictionary<object, int> quantities = new Dictionary<object, int>();
            Dictionary<object, string> attributes = new Dictionary<object, string>();
            builder.AppendFormat("{0},", lineItem.Identity);
            productIds.Add(lineItem.Identity, lineItem.ItemId);
            quantities.Add(lineItem.Identity, lineItem.Quantity);
            attributes.Add(lineItem.Identity, lineItem.AttributeFill);
            ShoppingDataProvider.Instance().LoadCartProduct(cart, productIds, quantities, attributes, builder.ToString());
            // Like the group-buy cart, this assumes LoadCartProduct put the line at index 0 before
            // it is repriced.
            cart.LineItems[0].BasePrice = countDown.CountDownPrice;
            return cart;
        }

        /// <summary>
        /// Builds a points-only gift cart; a gift with NeedPoint of 0 or less is refused, and
        /// BasePrice is 0 since payment is in points.
        /// </summary>
        public static ShoppingCartInfo GetOnlinGiftShoppingCart(int giftId, int buyAmount)
        {
            // An unknown gift id returns null before any cart is built.
            GiftInfo gift = Promotions.Components.Promotion.GetGiftDetails(giftId);
            if (gift == null)
            {
                return null;
            }
            ShoppingCartInfo cart = new ShoppingCartInfo();
            ShoppingCartItemInfo item = new ShoppingCartItemInfo();
            if (gift.NeedPoint <= 0)
            {
                return null;
            }
            // Unlike the product carts, this line is filled wholly from GiftInfo with no provider
            // call. buyAmount is taken as given, with no range or stock check in this method.
            item.Quantity = buyAmount;
            item.ItemType = CartItemType.Gift;
            // For gifts, Identity holds the numeric gift id, not a SKU string.
            item.Identity = giftId;
            item.ItemId = giftId;
            item.BasePrice = 0M;
            item.CostPrice = gift.CostPrice;
            item.ImageUrl = gift.ThumbnailsUrl;
            item.NeedPoint = gift.NeedPoint;
            item.Name = gift.Name;
            item.Weight = gift.Weight;
            item.Stock = gift.Stock;
            cart.LineItems.Add(item);
            return cart;
        }
            /// <summary>
        /// Fills the cart from the cookie data (&lt;sc&gt;&lt;lis&gt;&lt;l i="line id" s="SKU or gift id" q="quantity" t="CartItemType"/&gt;...):
        /// products and gifts are loaded through the provider like the saved cart, keyed by line id.
        /// </summary>
        public static void LoadCartData(ShoppingCartInfo shoppingCart, XmlDocument docCart)
        {
            // A null cart or document leaves everything untouched and returns without a signal.
            if (shoppingCart == null || docCart == null)
            {
                return;
            }
            StringBuilder productSKUString = new StringBuilder();
            Dictionary<object, int> productItemIdList = new Dictionary<object, int>();
            Dictionary<object, int> productItemQuantityList = new Dictionary<object, int>();
            Dictionary<object, string> productItemAttributeFillList = new Dictionary<object, string>();
            StringBuilder giftIdString = new StringBuilder();
            Dictionary<int, int> giftItemIdList = new Dictionary<int, int>();
            Dictionary<int, int> giftItemQuantityList = new Dictionary<int, int>();
            // The XPath "//lis/l" matches l elements under any lis element at any depth in the
            // document.
            foreach (XmlNode node in docCart.SelectNodes("//lis/l"))
            {
                XmlAttribute lineId = node.Attributes["i"];
                XmlAttribute identity = node.Attributes["s"];
                XmlAttribute quantity = node.Attributes["q"];
                XmlAttribute type = node.Attributes["t"];
                int cartItemId;
                int amount;
                int itemType;
                // A line that lacks any of i, s, q or t, or whose i, q or t is not an integer, is
                // skipped. For example, q="2x" drops that line. The a attribute is optional.
                if (lineId == null || identity == null || quantity == null || type == null
                    || !int.TryParse(lineId.Value, out cartItemId) || !int.TryParse(quantity.Value, out amount) || !int.TryParse(type.Value, out itemType))
                {
                    continue;
                }
                // A t value that is neither Product nor Gift falls through both branches, so the
                // line is ignored.
                if (itemType == (int)CartItemType.Product)
                {
                    // If a SKU repeats, the first line wins and later quantities are not added.
                    // Lines s="A-01" q="1" then s="A-01" q="3" load quantity 1.
                    if (productItemIdList.ContainsKey(identity.Value))
                    {
                        continue;
                    }
                    productSKUString.AppendFormat("{0},", identity.Value);
                    // Here the id map stores the cookie line id from i, while the promotion carts
                    // store the product id in the same map.
                    productItemIdList.Add(identity.Value, cartItemId);
                    productItemQuantityList.Add(identity.Value, amount);
                    XmlAttribute attributes = node.Attributes["a"];
                    // A missing a attribute is stored as an empty string rather than null.
                    productItemAttributeFillList.Add(identity.Value, attributes == null ? string.Empty : attributes.Value);
                }
                else if (itemType == (int)CartItemType.Gift)
                {
                    int giftId;
                    // A gift line whose s is not an integer is skipped, and a repeated gift id
                    // keeps only its first line, as with products.
                    if (!int.TryParse(identity.Value, out giftId) || giftItemIdList.ContainsKey(giftId))
                    {
                        continue;
                    }
                    giftIdString.AppendFormat("{0},", giftId);
                    giftItemIdList.Add(giftId, cartItemId);
                    giftItemQuantityList.Add(giftId, amount);
                }
            }
            // Both loads run even when no line of that type was read. In that case the maps are
            // empty and the id list is an empty string. Products are loaded before gifts.
            ShoppingDataProvider.Instance().LoadCartProduct(shoppingCart, productItemIdList, productItemQuantityList, productItemAttributeFillList, productSKUString.ToString());
            ShoppingDataProvider.Instance().LoadCartGift(shoppingCart, giftItemIdList, giftItemQuantityList, giftIdString.ToString());
        }
    }
}
