/*
 * Keeps the shopper's cart entirely in a browser cookie, as URL-encoded XML shaped like sc/lis/l,
 * where each l element carries the attributes i (line id), s (identity), q (quantity) and t (item
 * type). Every public edit reads the cookie afresh through GetShoppingCartData, changes the
 * XmlDocument and writes it back through SaveShoppingCartData. Each save also expires a second
 * cookie that caches the cart total and quantity. GetShoppingCartStatics rebuilds that cache from
 * a full ShoppingCartInfo whenever it is missing. No state lives between requests except these two
 * cookies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;
using Lanvoza.SystemServices;

namespace Lanvoza.Shopping.Components
{
    /// <summary>
    /// 购物车管理器
    /// </summary>
    public sealed class ShoppingCartProcessor
    {
        /// <summary>
        /// Name of the cookie that holds the cart XML; the clearing, reading and saving methods all
        /// address it through this field.
        /// </summary>
        private static string shoppingCartCookieName = "Lanvoza_ShoppingCart_Data";

        /// <summary>
        /// Only static members exist, so the private constructor stops instances from being
        /// created.
        /// </summary>
        private ShoppingCartProcessor()
        {
        }

        /// <summary>
        /// 清空统计数据
        /// </summary>
        private static void FlushStatics()
        {
            // An empty value with a past expiry and root path makes the browser drop the cached
            // totals, so the next GetShoppingCartStatics call recomputes them from the cart.
            HiContext.Current.Context.Response.Cookies["Lanvoza_CartStatics"].Value = null;
            HiContext.Current.Context.Response.Cookies["Lanvoza_CartStatics"].Expires = new DateTime(1999, 10, 12);
            HiContext.Current.Context.Response.Cookies["Lanvoza_CartStatics"].Path = "/";
        }

        /// <summary>
        /// 获得购物车产品金额和数量
        /// </summary>
        public static void GetShoppingCartStatics(out decimal total, out int quantity)
        {
            // Both out values start at zero, so they are always assigned before either branch
            // runs.
            total = 0;
            quantity = 0;

            // The cache cookie holds "total|quantity", for example total 12.5 with 3 items is
            // stored URL-encoded as "12.50|3"; "F" formatting uses the current culture.
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies["Lanvoza_CartStatics"];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                // On a cache miss the whole cart is built and summed, then the result is cached
                // for four hours.
                ShoppingCartInfo cart = GetShoppingCart();
                total = cart.GetTotal();
                quantity = cart.Quantity;

                cookie = new HttpCookie("Lanvoza_CartStatics");
                cookie.Value = Globals.UrlEncode(string.Format("{0}|{1}", total.ToString("F"), quantity.ToString(CultureInfo.InvariantCulture)));
                cookie.Expires = DateTime.Now.AddHours(4);
                HiContext.Current.Context.Response.Cookies.Add(cookie);
            }
            else
            {
                string value = Globals.UrlDecode(cookie.Value);
                // Parsing expects exactly the "total|quantity" format written in the branch above.
                string[] values = value.Split('|');
                // SafeDecimal and SafeInt are given 0 as their fallback values.
                total = Globals.SafeDecimal(values[0], 0M);
                quantity = Globals.SafeInt(values[1], 0);
            }
        }

        /// <summary>
        /// Builds one HTML line per rule broken and returns an empty string when every line passes.
        /// Gifts must have quantity 1 and nonzero stock. Other items must fit within stock and
        /// within QuantityLimit and MinQuantity.
        /// </summary>
        public static string CheckQuantity()
        {
            ShoppingCartInfo cart = GetShoppingCart();
            StringBuilder sb = new StringBuilder();

            foreach (ShoppingCartItemInfo sci in cart.LineItems)
            {
                if (sci.ItemType == CartItemType.Gift)
                {
                    if (sci.Quantity > 1)
                    {
                        sb.Append(string.Format("礼品[{0}]，赠送礼品的数量只能为1件<br />", sci.Name));
                    }
                    if (sci.Stock == 0)
                    {
                        sb.Append(string.Format("礼品[{0}]库存不足。<br />", sci.Name, sci.Stock));
                    }
                }
                else
                {
                    if (sci.Quantity > sci.Stock)
                    {
                        sb.Append(string.Format("[{0}]商品库存为{1}，商品库存不足。<br />", sci.Name, sci.Stock));
                    }
                    // A QuantityLimit of 0 means no upper limit, so that case is skipped.
                    if (sci.Quantity > sci.QuantityLimit && sci.QuantityLimit!=0)
                    {
                        sb.Append(string.Format("[{0}]商品最大购买数量为{1}，购买数量大于商品最大购买数量。<br />", sci.Name, sci.QuantityLimit));
                    }
                    // A MinQuantity of 0 means no minimum; for example, with MinQuantity 2 and
                    // Quantity 1 a message is added.
                    if (sci.Quantity < sci.MinQuantity && sci.MinQuantity != 0)
                    {
                        sb.Append(string.Format("[{0}]商品最小购买数量为{1}，购买数量小于商品最小购买数量。<br />", sci.Name, sci.MinQuantity));
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取购物车，每次使用时都获取一次
        /// </summary>
        /// <returns></returns>
        public static ShoppingCartInfo GetShoppingCart()
        {
            // The cart is rebuilt from the cookie on every call, so changes made to the returned
            // object are not saved back to the cookie.
            var docCart = GetShoppingCartData();//获取购物车数据
            ShoppingCartInfo shoppingCart = new ShoppingCartInfo();
            ShoppingCartHelper.LoadCartData(shoppingCart, docCart);
            return shoppingCart;
        }


        /// <summary>
        /// Returns null, not an empty cart, for a null or empty list; items are added in list
        /// order.
        /// </summary>
        public static ShoppingCartInfo GetShoppingCart(IList<ShoppingCartItemInfo> lineItems)
        {
            if (lineItems == null || lineItems.Count == 0)
                return null;
            ShoppingCartInfo shoppingCart = new ShoppingCartInfo();
            for (int i = 0; i < lineItems.Count; i++)
            {
                shoppingCart.LineItems.Add(lineItems[i]);
            }

            return shoppingCart;
        }
        /// <summary>
        /// 添加到购物车
        /// </summary>
        /// <param name="lineItem"></param>
        public static void AddLineItem(ShoppingCartItemInfo lineItem)
        {
            var doc = GetShoppingCartData();//获取购物车数据
            // A zero or negative quantity is treated as 1.
            if (lineItem.Quantity <= 0)
                lineItem.Quantity = 1;

            XmlNode lineItems = doc.SelectSingleNode("//lis");//获取购物车列表
            XmlNode theItem = null;

            // Products are matched by their string identity. Other types are matched by their
            // identity unboxed as int, which requires a boxed int. Matching also compares the
            // type, so the same id under different types gives separate lines.
            if (lineItem.ItemType == CartItemType.Product)
            {
                theItem = FindLineItemNode(lineItems, Convert.ToString(lineItem.Identity), ((int)CartItemType.Product).ToString());
            }
            else
            {
                theItem = FindLineItemNode(lineItems, ((int)lineItem.Identity).ToString(CultureInfo.InvariantCulture), ((int)lineItem.ItemType).ToString());
            }

            if (theItem == null)
            {
                //创建个新节点
                lineItems.AppendChild(CreateLineItemNode(doc, lineItem));
            }
            else
            {
                // An existing line has its quantity increased rather than a duplicate added; for
                // example, q="2" plus 3 becomes q="5".
                theItem.Attributes["q"].Value = (int.Parse(theItem.Attributes["q"].Value) + lineItem.Quantity).ToString(CultureInfo.InvariantCulture);
            }

            SaveShoppingCartData(doc);
        }

        /// <summary>
        /// Returns the first l child whose s and t both match; nodes missing either attribute are
        /// skipped.
        /// </summary>
        private static XmlNode FindLineItemNode(XmlNode lineItems, string skuId, string itemType)
        {
            foreach (XmlNode node in lineItems.SelectNodes("l"))
            {
                XmlAttribute s = node.Attributes["s"];
                XmlAttribute t = node.Attributes["t"];
                if (s != null && t != null && s.Value == skuId && t.Value == itemType)
                    return node;
            }
            return null;
        }
        /// <summary>
        /// 删除购物车中某一项
        /// </summary>
        /// <param name="lineItemId"></param>
        public static void RemoveLineItem(int lineItemId)
        {
            XmlDocument doc = GetShoppingCartData();

            XmlNode lineItems = doc.SelectSingleNode("//lis");
            // Lines are found by their i attribute; if none matches, nothing is removed or saved.
            XmlNode removeNode = lineItems.SelectSingleNode("l[@i='" + lineItemId + "']");

            if (removeNode != null)
            {
                lineItems.RemoveChild(removeNode);
                SaveShoppingCartData(doc);
            }
        }

        /// <summary>
        /// 更新购物车产品数量
        /// </summary>
        /// <param name="lineItemId"></param>
        /// <param name="quantity"></param>
        public static void UpdateLineItemQuantity(int lineItemId, int quantity)
        {
            // A quantity of zero or less removes the line instead.
            if (quantity <= 0)
            {
                RemoveLineItem(lineItemId);
                return;
            }

            var doc = GetShoppingCartData();

            XmlNode lineItems = doc.SelectSingleNode("//lis");
            XmlNode theItem = lineItems.SelectSingleNode("l[@i='" + lineItemId + "']");

            if (theItem != null)
            {
                // The quantity is replaced, unlike AddLineItem, which adds to it.
                theItem.Attributes["q"].Value = quantity.ToString(CultureInfo.InvariantCulture);
                SaveShoppingCartData(doc);
            }
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        public static void ClearShoppingCart()
        {
            // A past expiry with root path tells the browser to delete the cart cookie; the cached
            // totals are cleared as well.
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Value = null;
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Expires = new DateTime(1999, 10, 12);
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Path = "/";

            FlushStatics();
        }

        /// <summary>
        /// 获取空白的购物车数据格式
        /// </summary>
        /// <returns>XmlDocument</returns>
        private static XmlDocument CreateEmptySchema()
        {
            XmlDocument doc = new XmlDocument();
            // Other methods select //lis, so even an empty cart must contain that element.
            doc.LoadXml("<sc><lis></lis></sc>");
            return doc;
        }

        /// <summary>
        /// 获取购物车数据
        /// </summary>
        /// <returns></returns>
        private static XmlDocument GetShoppingCartData()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, parsing the cookie text fetches no external resources.
            doc.XmlResolver = null;
            
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies[shoppingCartCookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
            {
                doc = CreateEmptySchema();
            }
            else
            {
                try
                {
                    // If the decoded text fails to parse, the cookie is deleted and an empty cart
                    // is used for this request.
                    doc.LoadXml(Globals.UrlDecode(cookie.Value));
                }
                catch
                {
                    ClearShoppingCart();
                    doc = CreateEmptySchema();
                }
                
            }

            return doc;
        }
        /// <summary>
        /// 保存购物车数据
        /// </summary>
        /// <param name="doc"></param>
        private static void SaveShoppingCartData(XmlDocument doc)
        {
            // Saving a null document clears the cart instead.
            if (doc == null)
            {
                ClearShoppingCart();
                return;
            }
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies[shoppingCartCookieName];
            if (cookie == null)
            {
                cookie = new HttpCookie(shoppingCartCookieName);
            }
            cookie.Value = Globals.UrlEncode(doc.OuterXml);
            // Every save resets the expiry to three days from now.
            cookie.Expires = DateTime.Now.AddDays(3);

            // The totals cache is expired so it is recomputed from the newly saved cart.
            FlushStatics();

            HiContext.Current.Context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 创建XmlNode节点
        /// </summary>
        /// <param name="doc">XML文档对象</param>
        /// <param name="lineItem">购物车项</param>
        /// <returns>XmlNode</returns>
        private static XmlNode CreateLineItemNode(XmlDocument doc, ShoppingCartItemInfo lineItem)
        {
            //创建l节点
            XmlNode newNode = doc.CreateElement("l");

            //创建i Attribute
            XmlAttribute idAttr = doc.CreateAttribute("i");
            XmlNode lis = doc.SelectSingleNode("//lis");
            if (lis.ChildNodes.Count == 0)
            {
                idAttr.Value = "1";
            }
            else
            {
                int i = int.Parse(lis.LastChild.Attributes["i"].Value);
                i++;
                idAttr.Value = i.ToString(CultureInfo.InvariantCulture);
            }


            //创建s Attribute产品号
            XmlAttribute skuIdAttr = doc.CreateAttribute("s");
            // Product identities are cast to string, while other types are converted to int before
            // being written.
            skuIdAttr.Value = lineItem.ItemType == CartItemType.Product ? ((string)lineItem.Identity) : Convert.ToInt32(lineItem.Identity).ToString(CultureInfo.InvariantCulture);

            //创建q Attribute(Quantity)
            XmlAttribute quantityAttr = doc.CreateAttribute("q");
            quantityAttr.Value = lineItem.Quantity.ToString(CultureInfo.InvariantCulture);


            //创建t Attribute(Type)
            XmlAttribute typeAttr = doc.CreateAttribute("t");
            typeAttr.Value = ((int)lineItem.ItemType).ToString(CultureInfo.InvariantCulture);

            // Attributes are written in the order i, s, q, t.
            newNode.Attributes.Append(idAttr);
            newNode.Attributes.Append(skuIdAttr);
            newNode.Attributes.Append(quantityAttr);

            newNode.Attributes.Append(typeAttr);

            return newNode;
        }
    }
}
