/*
 * Keeps the shopping cart in a browser cookie as symmetrically encrypted XML: a LineItems root
 * with an ItemType attribute, LineItem children carrying ItemID, ProductId and Quantity, and
 * optional Option children carrying CLListID and CLLItemId. Each public method reads the request
 * cookie through GetShoppingCartData, edits the XmlDocument and writes it back through
 * SaveShoppingCartData. A cookie that cannot be decrypted or parsed makes the calling method clear
 * the cart. The cookie stores only ids and quantities, so GetShoppingCart rebuilds product and
 * option details, including prices, through ShoppingCartHelper on every read. All cookie access
 * goes through HiContext.Current.Context's Request and Response.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Lanvoza.SystemServices;
using System.Globalization;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public sealed class ShoppingCartProcessor
    {
        private ShoppingCartProcessor() { }

        /// <summary>
        /// One name for reading, saving and expiring the cart; all three paths must use the same
        /// name or the cart would not be found or cleared.
        /// </summary>
        private static string shoppingCartCookieName = "Lanvoza_ShoppingCart_Data";

        /// <summary>
        /// 获取当前用户的购物车
        /// </summary>
        /// <returns>购物车的信息实体</returns>
        public static ShoppingCartInfo GetShoppingCart()
        {
            try
            {
                // Null means there is no cookie or it is empty, and this method then returns null
                // as well, rather than an empty cart.
                XmlDocument doc = GetShoppingCartData();
                if (doc == null) return null;

                ShoppingCartInfo shoppingCart = new ShoppingCartInfo();

                // The // path matches every LineItem in the document; in the shape built here,
                // these are exactly the root's children.
                XmlNodeList nodes = doc.SelectNodes("//LineItem");
                foreach (XmlNode node in nodes)
                {
                    // Product data and price come from ShoppingCartHelper by ProductId. A missing
                    // attribute, a non-numeric value, or a lookup that throws or returns null
                    // raises an exception that lands in the catch below.
                    ShoppingCartItemInfo item = ShoppingCartHelper.GetCartItem(int.Parse(node.Attributes["ProductId"].Value, CultureInfo.InvariantCulture));
                    item.CartItemId = int.Parse(node.Attributes["ItemID"].Value, CultureInfo.InvariantCulture);
                    item.Quantity = int.Parse(node.Attributes["Quantity"].Value, CultureInfo.InvariantCulture);
                    // The adjusted price starts equal to the list price; nothing in this method
                    // applies discounts.
                    item.ItemAdjustedPrice = item.ItemPrice;

                    if (node.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode optionNode in node.ChildNodes)
                        {
                            // Each option is resolved from the product id plus the stored CLListID
                            // and CLLItemId pair.
                            ShoppingCartItemOptionInfo option = ShoppingCartHelper.GetCartOption(item.ProductId, int.Parse(optionNode.Attributes["CLListID"].Value, CultureInfo.InvariantCulture), int.Parse(optionNode.Attributes["CLLItemId"].Value, CultureInfo.InvariantCulture));
                            option.AdjustedPrice = option.Price;
                            item.Options.Add(option);
                        }
                    }
                    shoppingCart.LineItems.Add(item);
                }
                return shoppingCart;
            }
            catch
            {
                // Any failure wipes the cookie, so the next request starts with no cart instead of
                // failing on the same data again.
                ClearShoppingCart();
                return null;
            }
        }

        /// <summary>
        /// Wraps an in-memory item list in a cart without touching the cookie; null or empty input
        /// gives null, as the cookie version does when no cart exists.
        /// </summary>
        public static ShoppingCartInfo GetShoppingCart(IList<ShoppingCartItemInfo> lineItems)
        {
            if (lineItems == null || lineItems.Count == 0)
                return null;
            ShoppingCartInfo shoppingCart = new ShoppingCartInfo();
            for (int i = 0; i < lineItems.Count; i++)
            {
                // Items keep the order of the given list.
                shoppingCart.LineItems.Add(lineItems[i]);
            }
            return shoppingCart;
        }

        /// <summary>
        /// 添加一个项到购物车
        /// </summary>
        /// <param name="lineItem">购物车项</param>
        public static void AddLineItem(ShoppingCartItemInfo lineItem)
        {
            if (lineItem == null)
                return;

            // Group purchase items return here without saving, and the caller is not told.
            if (lineItem.AuctionType == AuctionType.GroupPurchase)
                return;

            XmlDocument doc = null;
            try
            {
                doc = GetShoppingCartData();
            }
            catch
            {
                // An unreadable cookie is cleared and replaced by an empty LineItems document, so
                // the add still goes ahead.
                ClearShoppingCart();
                doc = CreateEmptySchema();
            }

            if (doc == null)
                doc = CreateEmptySchema();

            // Zero or negative quantities are raised to 1, so 0 or -3 is stored as 1; this also
            // changes the caller's object.
            if (lineItem.Quantity <= 0)
                lineItem.Quantity = 1;

            XmlNode root = doc.SelectSingleNode("//LineItems");
            // The first line fixes the cart's ItemType to its ProductType as an integer; for
            // example, Common is stored as 4.
            if (root.ChildNodes.Count == 0)
            {
                XmlAttribute itemType = doc.CreateAttribute("ItemType");
                itemType.Value = ((int)(lineItem.ProductType)).ToString(CultureInfo.InvariantCulture);
                root.Attributes.Append(itemType);

                root.AppendChild(CreateLineItemNode(doc, lineItem));
            }
            else
            {
                // Later lines must have that same type. A different ProductType returns without
                // saving, so the cart keeps a single product type.
                ProductType type = (ProductType)(int.Parse(root.Attributes["ItemType"].Value));
                if (lineItem.ProductType != type)
                    return;
                else
                {
                    // Finds every existing line for this product id, so lines that differ only in
                    // their options can be told apart below.
                    XmlNodeList productNodes = root.SelectNodes("//LineItem[@ProductId='" + lineItem.ProductId + "']");
                    if (productNodes == null || productNodes.Count == 0)
                        root.AppendChild(CreateLineItemNode(doc, lineItem));
                    else
                    {
                        bool hasSameItem = false;
                        foreach (XmlNode productNode in productNodes)
                        {
                            // A line matches only when its option pairs are the same set. A match
                            // adds the quantities (2 in the cookie plus 3 added gives 5); if no
                            // line matches, a new line is appended.
                            bool compare = CompareLineItem(productNode, lineItem);
                            if (compare)
                            {
                                int quantity = int.Parse(productNode.Attributes["Quantity"].Value, CultureInfo.InvariantCulture);
                                quantity += lineItem.Quantity;
                                productNode.Attributes["Quantity"].Value = quantity.ToString(CultureInfo.InvariantCulture);
                                hasSameItem = true;
                                break;
                            }
                        }

                        if (!hasSameItem)
                            root.AppendChild(CreateLineItemNode(doc, lineItem));
                    }
                }
            }

            // Each path that reaches this point re-encrypts the whole document and renews the
            // cookie lifetime.
            SaveShoppingCartData(doc);
        }

        /// <summary>
        /// 删除一项购物车的内容
        /// </summary>
        /// <param name="lineItemId">项的ID</param>
        public static void RemoveLineItem(long lineItemId)
        {
            XmlDocument doc = null;
            try
            {
                doc = GetShoppingCartData();
            }
            catch
            {
                // With an unreadable cookie the cart is cleared and the removal does nothing more.
                ClearShoppingCart();
                return;
            }

            if (doc == null)
                return;
            XmlNode root = doc.SelectSingleNode("//LineItems");
            // An unknown id leaves the document unchanged and nothing is saved.
            XmlNode lineItem = root.SelectSingleNode("//LineItem[@ItemID='" + lineItemId + "']");
            if (lineItem != null)
            {
                // Remaining ItemIDs are not renumbered. New ids continue from the last child: with
                // 1,2,3, removing 2 makes the next id 4, while removing 3 makes the next id 3
                // again.
                root.RemoveChild(lineItem);
                SaveShoppingCartData(doc);
            }
        }

        /// <summary>
        /// 更新购物车内一个项的数量
        /// </summary>
        /// <param name="lineItemId">项的ID</param>
        /// <param name="quantity">数量</param>
        public static void UpdateLineItemQuantity(long lineItemId, int quantity)
        {
            // Zero or a negative quantity means removal, which RemoveLineItem performs with its
            // own read and save of the cookie.
            if (quantity <= 0)
            {
                RemoveLineItem(lineItemId);
                return;
            }

            XmlDocument doc = null;
            try
            {
                doc = GetShoppingCartData();
            }
            catch
            {
                ClearShoppingCart();
                return;
            }

            if (doc == null)
                return;
            XmlNode root = doc.SelectSingleNode("//LineItems");
            XmlNode lineItem = root.SelectSingleNode("//LineItem[@ItemID='" + lineItemId + "']");
            if (lineItem != null)
            {
                // The quantity is replaced, not added as in AddLineItem's merge.
                lineItem.Attributes["Quantity"].Value = quantity.ToString(CultureInfo.InvariantCulture);
                SaveShoppingCartData(doc);
            }
        }

        /// <summary>
        /// 清除购物车的内容
        /// </summary>
        public static void ClearShoppingCart()
        {
            // Clears the cart by sending an empty cookie with an expiry date in the past, so the
            // browser discards it; the path "/" covers the whole site.
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Value = null;
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Expires = new System.DateTime(1999, 10, 12);
            HiContext.Current.Context.Response.Cookies[shoppingCartCookieName].Path = "/";
        }

        #region Private Static Method

        /// <summary>
        /// A bare LineItems root, which is the shape the other methods expect.
        /// </summary>
        private static XmlDocument CreateEmptySchema()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<LineItems></LineItems>");
            return doc;
        }

        private static XmlDocument GetShoppingCartData()
        {

            System.Web.HttpCookie request = HiContext.Current.Context.Request.Cookies[shoppingCartCookieName];

            // A missing or empty cookie yields null. Decryption and XML errors are not caught
            // here, so they reach the callers, which clear the cart.
            if (request == null || (string.IsNullOrEmpty(request.Value)))
                return null;

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources that the decrypted text
            // may reference.
            doc.XmlResolver = null;
            doc.LoadXml(Cryptographer.DecryptSymmetric(request.Value));


            return doc;
        }

        private static void SaveShoppingCartData(XmlDocument doc)
        {
            // A null document clears the cart instead of saving it.
            if (doc == null)
            {
                ClearShoppingCart();
                return;
            }

            //取得现有的Cookie,修改，再存储
            System.Web.HttpCookie response = HiContext.Current.Context.Request.Cookies[shoppingCartCookieName];
            // Reuses the incoming cookie object when there is one, and otherwise creates a new
            // cookie under the same name.
            if (response == null)
                response = new System.Web.HttpCookie(shoppingCartCookieName);

            // The whole document is encrypted into a single cookie value, so its size grows with
            // every line and option.
            response.Value = Cryptographer.EncryptSymmetric(doc.OuterXml);
            // Each save moves the expiry to three days after the server's local current time.
            response.Expires = System.DateTime.Now.AddDays(3);
            HiContext.Current.Context.Response.Cookies.Add(response);
        }

        private static XmlNode CreateLineItemNode(XmlDocument doc, ShoppingCartItemInfo lineItem)
        {
            XmlNode lineItemNode = doc.CreateElement("LineItem");
            XmlAttribute itemId = doc.CreateAttribute("ItemID");
            XmlNode root = doc.SelectSingleNode("//LineItems");
            // Ids start at 1 on an empty root and otherwise take the last child's ItemID plus one,
            // so 7 gives 8. The node is not appended here; the caller's AppendChild then makes it
            // the new last child.
            if (root.ChildNodes.Count == 0)
            {
                itemId.Value = "1";
            }
            else
            {
                int lastId = int.Parse(root.LastChild.Attributes["ItemID"].Value, CultureInfo.InvariantCulture);
                lastId++;
                itemId.Value = lastId.ToString(CultureInfo.InvariantCulture);
            }
            XmlAttribute productId = doc.CreateAttribute("ProductId");
            productId.Value = lineItem.ProductId.ToString(CultureInfo.InvariantCulture);
            XmlAttribute quantity = doc.CreateAttribute("Quantity");
            quantity.Value = lineItem.Quantity.ToString(CultureInfo.InvariantCulture);

            lineItemNode.Attributes.Append(itemId);
            lineItemNode.Attributes.Append(productId);
            lineItemNode.Attributes.Append(quantity);

            // Options are written in list order, each as an Option child that holds only its two
            // ids.
            if (lineItem.Options != null && lineItem.Options.Count > 0)
            {
                XmlNode option = null;
                foreach (ShoppingCartItemOptionInfo clOption in lineItem.Options)
                {
                    option = doc.CreateElement("Option");
                    XmlAttribute clListId = doc.CreateAttribute("CLListID");
                    clListId.Value = clOption.CLListId.ToString(CultureInfo.InvariantCulture);
                    XmlAttribute clItemId = doc.CreateAttribute("CLLItemId");
                    clItemId.Value = clOption.CLLItemId.ToString(CultureInfo.InvariantCulture);

                    option.Attributes.Append(clListId);
                    option.Attributes.Append(clItemId);

                    lineItemNode.AppendChild(option);
                }
            }
            return lineItemNode;
        }

        private static bool CompareLineItem(XmlNode node, ShoppingCartItemInfo lineItem)
        {
            // A line with no options matches an item with no options.
            if (node.ChildNodes.Count == 0 && lineItem.Options.Count == 0)
                return true;
            else
            {
                // Different option counts never match.
                if (node.ChildNodes.Count != lineItem.Options.Count)
                    return false;
            }

            // Every option needs a child with the same CLListID and CLLItemId, in any order:
            // options (1,2),(3,4) match children stored as (3,4),(1,2).
            foreach (ShoppingCartItemOptionInfo opItem in lineItem.Options)
            {
                bool isCompare = false;
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (int.Parse(childNode.Attributes["CLListID"].Value, CultureInfo.InvariantCulture) == opItem.CLListId && int.Parse(childNode.Attributes["CLLItemId"].Value, CultureInfo.InvariantCulture) == opItem.CLLItemId)
                    {
                        isCompare = true;
                    }
                }
                if (!isCompare)
                    return false;
            }


            return true;
        }
        #endregion
    }
}
