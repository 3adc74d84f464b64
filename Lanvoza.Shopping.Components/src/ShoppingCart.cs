/*
 * Models a shopping cart and its line items, and stores them for each visitor.
 * ShoppingCartProvider.CreateProvider picks a cookie-backed store for visitors who are not members
 * and a database-backed store for members; each store is one shared instance. The cookie store
 * keeps a small XML document, URL-encoded in a single cookie, that lists each line's id, identity,
 * quantity, type and attribute fill. Reading the cart parses that XML and passes the product and
 * gift identities to ShoppingDataProvider, which fills a ShoppingCartInfo. Every change re-reads
 * the cookie, edits the XML and writes the whole cookie back.
 */
using System;
using System.Xml;
using System.Web;
using System.Globalization;
using Lanvoza.SystemServices;
using System.Text;
using System.Collections.Generic;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Promotions.Components;

namespace Lanvoza.Shopping.Components
{
    /// <summary>
    /// Holds the loaded line items plus one cart-level discount and fee-free settings, and derives
    /// totals, item count and weight from the items each time they are read.
    /// </summary>
    public class ShoppingCartInfo
    {
        private string discountName;
        private decimal discountAmount;
        private decimal discountValue;
        private int discountActivityId;
        private int feeFreeId;
        private string feeFreeName;
        private decimal feeFreeAmount;
        private bool packingChargeFree;
        private bool serviceChargeFree;
        private bool shipChargeFee;
        private DiscountValueType discountValueType;

        /// <summary>
        /// Created on first read of LineItems and never replaced, so callers add and remove items
        /// through that list.
        /// </summary>
        private IList<ShoppingCartItemInfo> lineItems;

        /// <summary>
        /// Only ever goes from false to true; nothing in this class sets it back.
        /// </summary>
        private bool isPromoteUpdated = false;

        public int DiscountActivityId
        {
            get { return discountActivityId; }
            set { discountActivityId = value; }
        }

        public string DiscountName
        {
            get { return discountName; }
            set { discountName = value; }
        }

        public decimal DiscountAmount {
            get { return discountAmount; }
            set { discountAmount = value; }
        }

        public decimal DiscountValue {
            get { return discountValue; }
            set { discountValue = value; }
        }

        public DiscountValueType DiscountValueType {
            get { return discountValueType; }
            set { discountValueType = value; }
        }

        public int FeeFreeId {
            get { return feeFreeId; }
            set { feeFreeId = value; }
        }

        public string FeeFreeName
        {
            get { return feeFreeName; }
            set { feeFreeName = value; }
        }

        public decimal FeeFreeAmount {
            get { return feeFreeAmount; }
            set { feeFreeAmount = value; }
        }

        public bool ShipChargeFee {
            get { return shipChargeFee; }
            set { shipChargeFee = value; }
        }

        public bool PackingChargeFree {
            get { return packingChargeFree; }
            set { packingChargeFree = value; }
        }

        public bool ServiceChargeFree {
            get { return serviceChargeFree; }
            set { serviceChargeFree = value; }
        }

        /// <summary>
        /// There is no setter. Callers must go through this getter, which creates the list lazily
        /// and so never returns null.
        /// </summary>
        public IList<ShoppingCartItemInfo> LineItems {
            get {
                if (lineItems == null) {
                    lineItems = new List<ShoppingCartItemInfo>();
                }
                return lineItems;
            }
        }

        /// <summary>
        /// Applies the cart discount to product lines only, then adds every non-product line at its
        /// own subtotal. For example, products 200 and gifts 10: a non-减现 discount of 8 gives 200 *
        /// 0.8 + 10 = 170, and a 减现 discount of 30 gives 200 - 30 + 10 = 180.
        /// </summary>
        public decimal GetTotal()
        {
            decimal total =this.GetProductAmount();
            // DiscountAmount only has to be positive to let the discount apply; the amount that is
            // subtracted or multiplied comes from DiscountValue. An unnamed discount, or a value
            // type outside the enum, leaves the product total unchanged.
            if (!string.IsNullOrEmpty(this.DiscountName) && this.DiscountAmount > 0 && this.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), DiscountValueType))
            {
                if (this.DiscountValueType == DiscountValueType.减现)
                {
                    total -= this.DiscountValue;
                }
                else
                {
                    // Every defined type other than 减现 is read as a rate out of ten, so a
                    // DiscountValue of 8 multiplies by 0.8.
                    total *= this.DiscountValue / 10M;
                }
            }
            total += this.GetOtherAmount();//加(非商品、赠品)
            return total;
        }

        /// <summary>
        /// Counts only Product lines, so gifts and any other item type are left out of the amount
        /// that gets discounted.
        /// </summary>
        public decimal GetProductAmount() {
            decimal total = 0M;
            foreach (ShoppingCartItemInfo item in LineItems) {
                if (item.ItemType == CartItemType.Product) {
                    total += item.SubTotal;
                }
            }
            return total;
        }

        /// <summary>
        /// 计算赠品总价格
        /// </summary>
        /// <returns></returns>
        public decimal GetGiftAmount()
        {
            decimal total = 0M;
            foreach (ShoppingCartItemInfo item in LineItems)
            {
                if (item.ItemType == CartItemType.Gift)
                {
                    total += item.SubTotal;
                }
            }
            return total;
        }

        /// <summary>
        /// Goes on scanning after a match. The result is true when at least one line has the Gift
        /// type.
        /// </summary>
        public bool  hasGift()
        {
            bool hasGiftItem = false;
            foreach (ShoppingCartItemInfo item in LineItems)
            {
                if (item.ItemType == CartItemType.Gift)
                {
                    hasGiftItem= true;
                }
            }
            return hasGiftItem;
        }

        /// <summary>
        /// Covers every type that is not Product, not just gifts, which is why GetTotal adds it
        /// after the discount.
        /// </summary>
        public decimal GetOtherAmount() {
            decimal total = 0M;
            foreach (ShoppingCartItemInfo item in LineItems) {
                if (item.ItemType != CartItemType.Product) {
                    total += item.SubTotal;
                }
            }
            return total;
        }

        /// <summary>
        /// Adds up the ordered quantities only; the free GiveQuantity units are not counted here,
        /// although Weight does count them.
        /// </summary>
        public int Quantity {
            get {
                int q = 0;
                foreach (ShoppingCartItemInfo item in LineItems) {
                    q +=item.Quantity;
                }
                return q;
            }
        }

        /// <summary>
        /// 购物车促销更新
        /// </summary>
        public void PromoteUpdated() {
            isPromoteUpdated = true;
        }
        
        public bool IsPromoteUpdated {
            get {
                return isPromoteUpdated;
            }
        }

        /// <summary>
        /// Uses each line's GetSubWeight, so the free units count toward shipping weight even
        /// though they add nothing to the price.
        /// </summary>
        public int Weight {
            get {
                int weight = 0;
                foreach (ShoppingCartItemInfo item in LineItems) {
                    weight += item.GetSubWeight();
                }
                return weight;
            }
        }


    }

    /// <summary>
    /// One cart line. Price is BasePrice plus SkuPrice, SubTotal charges for the ordered quantity
    /// only, and ShippQuantity and GetSubWeight also count the free GiveQuantity.
    /// </summary>
    public class ShoppingCartItemInfo {
        int cartItemId = 0;
        int itemId = 0;
        /// <summary>
        /// The cookie provider reads this as a string for Product lines and as an int for every
        /// other type, so it must hold a value of the matching type.
        /// </summary>
        object identity = null;
        string imageUrl = null;
        string name = null;
        int quantity = 0;
        decimal basePrice = 0;
        decimal skuPrice = 0;
        /// <summary>
        /// Null means the stock is unknown. CheckQuantity then reports no shortage for a product
        /// line, and for a gift it reports one only when the stock is exactly 0.
        /// </summary>
        int? stock = null;
        int weight = 0;
        string remark = null;
        int minQuantity = 0;
        int quantityLimit = 0;
        CartItemType itemType = CartItemType.Product;
        string attributeFill = string.Empty;

        IList<string> skus;

        int giveQuantity = 0;

        /// <summary>
        /// When set, this is a rate out of ten that SubTotal applies; null means no line-level
        /// discount.
        /// </summary>
        decimal? discountRate = null;

        int needPoint = 0;

        decimal costPrice = 0;

        public int CartItemId {
            get { return cartItemId; }
            set { cartItemId = value; }
        }

        /// <summary>
        /// Created lazily, like LineItems, so SkuList can read Count without a null check.
        /// </summary>
        public IList<string> Skus {
            get {
                if (skus == null) {
                    skus = new List<string>();
                }
                return skus;
            }
        }

        public int ItemId {
            get { return itemId; }
            set { itemId = value; }
        }

        public string AttributeFill
        {
            get { return attributeFill; }
            set { attributeFill = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int QuantityLimit {
            get { return quantityLimit; }
            set { quantityLimit = value; }
        }

        public int MinQuantity {
            get { return minQuantity; }
            set { minQuantity = value; }
        }

        public object Identity {
            get { return identity; }
            set { identity = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public decimal CostPrice
        {
            get { return costPrice; }
            set { costPrice = value; }
        }

        public decimal Price {
            get { return BasePrice + SkuPrice; }
        }

        public decimal BasePrice
        {
            get { return basePrice; }
            set { basePrice = value; }
        }

        public decimal SkuPrice
        {
            get { return skuPrice; }
            set { skuPrice = value; }
        }

        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; }
        }

        public string Remark {
            get { return remark; }
            set { remark = value; }
        }

        public int? Stock {
            get { return stock; }
            set { stock = value; }
        }

        public int GiveQuantity {
            get { return giveQuantity; }
            set { giveQuantity = value; }
        }

        public int ShippQuantity {
            get { return Quantity + GiveQuantity; }
        }

        public decimal? DiscountRate
        {
            get { return discountRate; }
            set { discountRate = value; }
        }

        public CartItemType ItemType {
            get { return itemType; }
            set { itemType = value; }
        }

        public int NeedPoint {
            get { return needPoint; }
            set { needPoint = value; }
        }

        /// <summary>
        /// Charges Price * Quantity and then applies DiscountRate out of ten, e.g. price 50,
        /// quantity 2 and rate 9 give 100 * 0.9 = 90. GiveQuantity is never charged.
        /// </summary>
        public decimal SubTotal {
            get {
                decimal rtn= Price * Quantity;
                if (DiscountRate != null)
                {
                    rtn *= DiscountRate.Value /10;
                }
                return rtn;
            }
        }

        /// <summary>
        /// Joins the SKU strings with ", " and then cuts the trailing separator, so ["red", "L"]
        /// gives "red, L". With no SKUs it returns an empty string, not null.
        /// </summary>
        public string SkuList {
            get {
                if (Skus.Count > 0) {
                    StringBuilder sb = new StringBuilder();
                    foreach (string sku in Skus) {
                        sb.Append(sku).Append(", ");
                    }
                    sb.Remove(sb.Length - 2, 2);
                    return sb.ToString();
                } else {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Weight of one unit times both the ordered and the free units, e.g. 200 * (3 + 1) = 800.
        /// </summary>
        public int GetSubWeight()
        {
            return Weight * ( Quantity + GiveQuantity );
        }
    }

    public abstract class ShoppingCartProvider
    {
        public abstract ShoppingCartInfo GetShoppingCart();

        public abstract void AddLineItem(ShoppingCartItemInfo lineItem);

        public abstract void RemoveLineItem(int lineItemId);

        public abstract void UpdateLineItemQuantity(int lineItemId, int quantity);

        public abstract void ClearShoppingCart();

        /// <summary>
        /// Non-members keep their cart in a cookie, and members keep it through
        /// ShoppingDataProvider. Both results are shared static instances, so the providers hold no
        /// state for a single request.
        /// </summary>
        public static ShoppingCartProvider CreateProvider()
        {
            if (!HiContext.Current.User.IsMember)
            {
                return CookieProvider.Instance();
            }
            return DatabaseProvider.Instance();
        }

        /// <summary>
        /// Gathers every problem as an HTML fragment ending in "&lt;br /&gt;". An empty return
        /// means all lines passed, so callers can test the result with string.IsNullOrEmpty.
        /// </summary>
        public string CheckQuantity(ShoppingCartInfo shoppingCart)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ShoppingCartItemInfo item in shoppingCart.LineItems)
            {
                if (item.ItemType == CartItemType.Gift)
                {
                    // A gift line may only have quantity 1. A null gift stock does not trigger the
                    // stock message, because only an exact 0 does.
                    if (item.Quantity>1)
                    {
                        sb.Append(string.Format("礼品[{0}]，赠送礼品的数量只能为1件<br />", item.Name));
                    }
                    if (item.Stock == 0)
                    {
                        sb.Append(string.Format("礼品[{0}]库存不足。<br />", item.Name, item.Stock));
                    }
                }
                else
                {
                    // When Stock is null, this lifted comparison is false, so no shortage is
                    // reported.
                    if (item.Quantity > item.Stock)
                    {
                        sb.Append(string.Format("[{0}]商品库存为{1}，商品库存不足。<br />", item.Name, item.Stock));
                    }

                    // A limit of 0 means no maximum; the same holds for MinQuantity below, where 0
                    // means no minimum.
                    if (item.Quantity > item.QuantityLimit && item.QuantityLimit != 0)
                    {
                        sb.Append(string.Format("[{0}]商品最大购买数量为{1}，购买数量大于商品最大购买数量。<br />", item.Name + "  " + item.SkuList, item.QuantityLimit));
                    }

                    if (item.Quantity < item.MinQuantity && item.MinQuantity != 0)
                    {
                        sb.Append(string.Format("[{0}]商品最小购买数量为{1}，购买数量小于商品最小购买数量。<br />", item.Name + "  " + item.SkuList, item.MinQuantity));
                    }
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Keeps the cart as XML of the form &lt;sc lid&gt;&lt;lis&gt;&lt;l i s q t
    /// a/&gt;&lt;/lis&gt;&lt;/sc&gt; in one URL-encoded cookie. i is the line id, s the identity, q
    /// the quantity, t the item type and a the attribute fill.
    /// </summary>
    public class CookieProvider : ShoppingCartProvider
    {
        private const string CartDataCookieName = "Lanvoza_ShoppingCart_Data_New";
        private static readonly CookieProvider DefaultInstance = new CookieProvider();
        
        private CookieProvider() { }

        public static CookieProvider Instance()
        {
            return DefaultInstance;
        }

        /// <summary>
        /// Sends the product nodes and the gift nodes to separate loaders. Lines of any other type
        /// found in the cookie are not loaded.
        /// </summary>
        public override ShoppingCartInfo GetShoppingCart()
        {
            System.Xml.XmlDocument doc = GetShoppingCartData();
            ShoppingCartInfo cart = new ShoppingCartInfo();

            //加载商品
            XmlNodeList products = doc.SelectNodes("//l[@t='" + ((int)CartItemType.Product).ToString() + "']");
            // The "//" path finds l elements anywhere in the document, and t is compared with the
            // enum's integer value as text.
            XmlNodeList gifts = doc.SelectNodes("//l[@t='" + ((int)CartItemType.Gift).ToString() + "']");

            if (products != null && products.Count > 0)
            {
                StringBuilder skus = new StringBuilder();
                // These dictionaries are keyed by the s attribute, so two product nodes with the
                // same s would make Dictionary.Add throw. AddLineItem prevents this by merging
                // quantities into an existing node.
                Dictionary<object, int> cartitemids = new Dictionary<object, int>();
                Dictionary<object, int> quantitys = new Dictionary<object, int>();
                Dictionary<object, string> attributeFills = new Dictionary<object, string>();
                foreach (XmlNode node in products)
                {
                    // Builds a comma-separated identity list with a trailing comma, e.g. "a1,b2,".
                    // LoadCartProduct receives it together with the per-identity line ids,
                    // quantities and attribute fills.
                    skus.AppendFormat("{0},", node.Attributes["s"].Value);
                    cartitemids.Add(node.Attributes["s"].Value, int.Parse(node.Attributes["i"].Value));
                    quantitys.Add(node.Attributes["s"].Value, int.Parse(node.Attributes["q"].Value));
                    attributeFills.Add(node.Attributes["s"].Value, node.Attributes["a"].Value);
                }
                ShoppingDataProvider.Instance().LoadCartProduct(cart, cartitemids, quantitys,attributeFills, skus.ToString());
            }

            //加载赠品
            if (gifts != null && gifts.Count > 0)
            {
                StringBuilder giftSql = new StringBuilder();
                Dictionary<int, int> cartitemids = new Dictionary<int, int>();
                Dictionary<int, int> quantitys = new Dictionary<int, int>();
                foreach (XmlNode node in gifts)
                {
                    // Gift identities are parsed as integers, so a gift node whose s is not
                    // numeric makes int.Parse throw.
                    giftSql.AppendFormat("{0},", int.Parse(node.Attributes["s"].Value));
                    cartitemids.Add(int.Parse(node.Attributes["s"].Value), int.Parse(node.Attributes["i"].Value));
                    quantitys.Add(int.Parse(node.Attributes["s"].Value), int.Parse(node.Attributes["q"].Value));
                }
                ShoppingDataProvider.Instance().LoadCartGift(cart, cartitemids, quantitys, giftSql.ToString());
            }

            return cart;
        }

        /// <summary>
        /// Adding an identity that is already in the cart with the same type increases that line's
        /// quantity and does not create a second line.
        /// </summary>
        public override void AddLineItem(ShoppingCartItemInfo lineItem)
        {
            // Zero or negative quantities become 1 before they are stored or merged.
            if (lineItem.Quantity <= 0) {
                lineItem.Quantity = 1;
            }
            XmlDocument doc = GetShoppingCartData();
            XmlNode root = doc.SelectSingleNode("//lis");
            XmlNode node = null;
            if (lineItem.ItemType == CartItemType.Product)
            {
                // The identity is cast straight to string for products and unboxed to int for
                // other types, so a boxed value of another type throws InvalidCastException.
                node = root.SelectSingleNode("l[@s='" + (string)lineItem.Identity + "' and @t='" + ((int)CartItemType.Product).ToString() + "']");
            }
            else
            {
                node = root.SelectSingleNode("l[@s='" + ((int)lineItem.Identity).ToString(CultureInfo.InvariantCulture)
                    + "' and @t='" + ((int)lineItem.ItemType).ToString() + "']");
            }
            
            if (node == null)
            {
                // The new line gets its id from the document's lid counter, so the id can only be
                // read after this node is created.
                node = CreateLineItemNode(doc, lineItem);
                if (lineItem.ItemType == CartItemType.Product)
                {
                    // New products go first in the list and other types go last. The order in the
                    // XML is the order in which GetShoppingCart reads the nodes.
                    root.InsertBefore(node, root.FirstChild);//商品添加至顶部
                }
                else
                { root.AppendChild(node); }
            }
            else
            {
                // Merging adds the quantities, e.g. stored 2 plus added 3 gives 5. The stored
                // attribute fill "a" is kept, and the new item's AttributeFill is ignored.
                node.Attributes["q"].Value = (int.Parse(node.Attributes["q"].Value) + lineItem.Quantity).ToString(CultureInfo.InvariantCulture);
            }
            SaveShoppingCartData(doc);
        }

        /// <summary>
        /// Lines are found by the generated id i, not by identity. An unknown id leaves the cookie
        /// untouched.
        /// </summary>
        public override void RemoveLineItem(int lineItemId)
        {
            XmlDocument doc = GetShoppingCartData();
            XmlNode root = doc.SelectSingleNode("//lis");
            XmlNode node = root.SelectSingleNode("l[@i='" + lineItemId + "']");
            if (node != null) {
                root.RemoveChild(node);
                SaveShoppingCartData(doc);
            }
        }

        public override void UpdateLineItemQuantity(int lineItemId, int quantity)
        {
            // A quantity of zero or less means removal. Otherwise the new value replaces the old
            // one instead of being added to it.
            if (quantity <= 0) {
                RemoveLineItem(lineItemId);
                return;
            }
            XmlDocument doc = GetShoppingCartData();
            XmlNode root = doc.SelectSingleNode("//lis");
            XmlNode node = root.SelectSingleNode("l[@i='" + lineItemId + "']");
            if (node != null) {
                node.Attributes["q"].Value = quantity.ToString(CultureInfo.InvariantCulture);
                SaveShoppingCartData(doc);
            }
        }

        /// <summary>
        /// Empties the cart by sending the cookie back with a null value, an expiry date in the
        /// past and path "/".
        /// </summary>
        public override void ClearShoppingCart()
        {
            HiContext.Current.Context.Response.Cookies[CartDataCookieName].Value = null;
            HiContext.Current.Context.Response.Cookies[CartDataCookieName].Expires = new DateTime(1999, 10, 12);
            HiContext.Current.Context.Response.Cookies[CartDataCookieName].Path = "/";
        }

        /// <summary>
        /// Setting XmlResolver to null means the parser fetches no external resources named in the
        /// cookie XML. A missing or empty cookie gives an empty cart.
        /// </summary>
        private XmlDocument GetShoppingCartData() {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies[CartDataCookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value)) {
                doc = CreateEmptySchema();
            }
            else {
                try {
                    doc.LoadXml(Globals.UrlDecode(cookie.Value));
                }
                catch {
                    ClearShoppingCart();
                    doc = CreateEmptySchema();
                }
            }
            return doc;
        }

        /// <summary>
        /// Writes the whole document back on every change and moves the expiry to three days from
        /// now, so the cart lasts three days after its last edit.
        /// </summary>
        private void SaveShoppingCartData(XmlDocument doc) {
            if (doc == null) {
                ClearShoppingCart();
                return;
            }
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies[CartDataCookieName];
            if (cookie == null) {
                cookie = new HttpCookie(CartDataCookieName);
            }
            cookie.Value = Globals.UrlEncode(doc.OuterXml);
            cookie.Expires = DateTime.Now.AddDays(3);
            HiContext.Current.Context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// The new document has no lid attribute yet; GenerateLastItemId adds one when the first
        /// line is created.
        /// </summary>
        private static XmlDocument CreateEmptySchema() {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<sc><lis></lis></sc>");
            return xmlDoc;
        }

        private static XmlNode CreateLineItemNode(XmlDocument doc, ShoppingCartItemInfo lineItem) {
            XmlNode node = doc.CreateElement("l");
            XmlAttribute iNode = doc.CreateAttribute("i");
            int id = GenerateLastItemId(doc);
            iNode.Value = id.ToString(CultureInfo.InvariantCulture);
            XmlAttribute sNode = doc.CreateAttribute("s");
            // Uses Convert.ToInt32 for non-product identities, while AddLineItem unboxes with
            // (int); the two conversions accept different input types.
            sNode.Value = lineItem.ItemType == CartItemType.Product ? (string)lineItem.Identity : Convert.ToInt32(lineItem.Identity).ToString(CultureInfo.InvariantCulture);
            XmlAttribute qNode = doc.CreateAttribute("q");
            qNode.Value = lineItem.Quantity.ToString(CultureInfo.InvariantCulture);
            XmlAttribute tNode = doc.CreateAttribute("t");
            tNode.Value = ((int)lineItem.ItemType).ToString(CultureInfo.InvariantCulture);
            XmlAttribute aNode = doc.CreateAttribute("a");
            aNode.Value = lineItem.AttributeFill;
            node.Attributes.Append(iNode);
            node.Attributes.Append(sNode);
            node.Attributes.Append(qNode);
            node.Attributes.Append(tNode);
            node.Attributes.Append(aNode);
            return node;
        }

        /// <summary>
        /// Keeps the counter in the root's lid attribute: the first call sets it to 1, and after
        /// that lid 4 becomes 5 and 5 is returned. The counter is never lowered, so ids of removed
        /// lines are not given out again.
        /// </summary>
        private static int GenerateLastItemId(XmlDocument doc) {
            int lastItemId;
            XmlNode xn = doc.SelectSingleNode("/sc");
            XmlAttribute xa = xn.Attributes["lid"];
            if (xa == null)
            {
                xa = doc.CreateAttribute("lid");
                xn.Attributes.Append(xa);
                lastItemId = 1;
            }
            else
            {
                lastItemId = int.Parse(xa.Value);
                lastItemId += 1;
            }
            xa.Value = lastItemId.ToString(CultureInfo.InvariantCulture);
            return lastItemId;
        }
    }

    /// <summary>
    /// Passes each cart operation on to the ShoppingDataProvider instance.
    /// </summary>
    public class DatabaseProvider : ShoppingCartProvider
    {
        private static readonly DatabaseProvider DefaultInstance = new DatabaseProvider();
        
        private DatabaseProvider() { }

        public static DatabaseProvider Instance()
        {
            return DefaultInstance;
        }

        public override ShoppingCartInfo GetShoppingCart() {
            ShoppingDataProvider data = ShoppingDataProvider.Instance();
            return data.GetShoppingCart();
        }

        public override void AddLineItem(ShoppingCartItemInfo lineItem)
        {
            ShoppingDataProvider data = ShoppingDataProvider.Instance();
            // Zero or negative quantities become 1 before they are stored, as in the cookie
            // provider.
            if (lineItem.Quantity <= 0) {
                lineItem.Quantity = 1;
            }
            data.AddLineItem(lineItem);
        }

        public override void RemoveLineItem(int lineItemId)
        {
            ShoppingDataProvider data = ShoppingDataProvider.Instance();
            data.RemoveLineItem(lineItemId);
        }

        /// <summary>
        /// Passes the quantity on unchanged. Unlike the cookie provider, it does not turn a zero or
        /// negative quantity into a removal.
        /// </summary>
        public override void UpdateLineItemQuantity(int lineItemId, int quantity)
        {
            ShoppingDataProvider data = ShoppingDataProvider.Instance();
            data.UpdateLineItemQuantity(lineItemId, quantity);
        }

        public override void ClearShoppingCart()
        {
            ShoppingDataProvider data = ShoppingDataProvider.Instance();
            data.ClearShoppingCart();
        }
    }
}
