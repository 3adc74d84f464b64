/*
 * Applies and clears promotions on a shopping cart. Each promotion kind is read from the active
 * promotions table by its PromoteType value and filled in by the promotion data provider.
 * ResetShoppingCart clears the per-item discount rate, the gift quantity, the remarks and the
 * cart-level discount. ProcessShoppingCart then applies quantity discounts, buy-and-get gifts and
 * the cart discount in that order. Free-shipping rules and present gifts are handled by their own
 * public methods. Wherever several rules qualify, the one with the highest threshold the cart
 * reaches wins.
 */
namespace Lanvoza.Shopping.Components
{
    using Lanvoza.Promotions.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public sealed class ShoppingCartPromoteProcessor
    {
        /// <summary>
        /// Clears every promotion effect that ProcessShoppingCart can set. Remarks are rebuilt by
        /// appending, so a cart that is processed again without a reset first would collect
        /// duplicate promotion links.
        /// </summary>
        public static void ResetShoppingCart(ShoppingCartInfo shoppingCart)
        {
            ResetShoppingCartQuantityDiscount(shoppingCart);
            ResetShoppingCartGive(shoppingCart);
            ResetShoppingCartDiscount(shoppingCart);
        }

        /// <summary>
        /// A null line item ends the whole loop, so items after it keep their old values.
        /// </summary>
        private static void ResetShoppingCartQuantityDiscount(ShoppingCartInfo shoppingCart)
        {
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                if (lineItem == null)
                {
                    return;
                }
                // A rate of 10 means full price: ConvertShoppingCartToOrder multiplies the price
                // by DiscountRate / 10.
                lineItem.DiscountRate = new decimal?(10M);
                lineItem.Remark = string.Empty;
            }
        }

        private static void ResetShoppingCartGive(ShoppingCartInfo shoppingCart)
        {
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                if (lineItem == null)
                {
                    return;
                }
                lineItem.GiveQuantity = 0;
                // Clearing the remark a second time is harmless, because both item resets blank
                // the same field.
                lineItem.Remark = string.Empty;
            }
        }

        private static void ResetShoppingCartDiscount(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                shoppingCart.DiscountAmount = 0M;
                shoppingCart.DiscountValue = 0M;
                shoppingCart.DiscountName = string.Empty;
            }
        }

        /// <summary>
        /// Copies the columns shared by every promotion kind from a promotions-table row. A DBNull
        /// Description is skipped and the property keeps its default value. The other columns are
        /// cast directly, so a null in any of them throws.
        /// </summary>
        private static void SetPrometeCommonData(PromoteSalesInfo promote, DataRow row)
        {
            promote.ActivityId = (int)row["ActivityId"];
            promote.Name = (string)row["Name"];
            promote.PromoteType = (PromoteType)((int)row["PromoteType"]);
            if (row["Description"] != DBNull.Value)
            {
                promote.Description = (string)row["Description"];
            }
            promote.StartTime = (DateTime)row["StartTime"];
            promote.ClosingTime = (DateTime)row["ClosingTime"];
        }

        /// <summary>
        /// For each product line, picks the quantity-discount rule with the largest Quantity
        /// threshold that the line's quantity reaches. For example, with thresholds 3, 5 and 10 and
        /// a line quantity of 7, the rule with threshold 5 wins. A threshold of 0 is never chosen,
        /// because maxQuantity starts at 0 and the comparison is strict. When two rules share a
        /// threshold, the earlier one in the list is kept.
        /// </summary>
        private static void ProcessShoppingCartQuantityDiscount(ShoppingCartInfo shoppingCart)
        {
            IList<QuantityDiscountInfo> quantityDiscounts = GetQuantityDiscounts();
            if ((quantityDiscounts != null) && (quantityDiscounts.Count > 0))
            {
                foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
                {
                    int maxQuantity = 0;
                    QuantityDiscountInfo quantityDiscount = null;
                    foreach (QuantityDiscountInfo discount in quantityDiscounts)
                    {
                        if (((lineItem.ItemType == CartItemType.Product) && (lineItem.Quantity >= discount.Quantity)) && (discount.Quantity > maxQuantity))
                        {
                            // A rule matches when the item is in IncludeList, or when
                            // DisIncludeList is non-empty and does not contain the item.
                            if (((discount.DisIncludeList.Count > 0) && (!discount.DisIncludeList.Contains(lineItem.ItemId) || discount.IncludeList.Contains(lineItem.ItemId))) || discount.IncludeList.Contains(lineItem.ItemId))
                            {
                                maxQuantity = discount.Quantity;
                                quantityDiscount = discount;
                            }
                        }
                    }
                    if (quantityDiscount != null)
                    {
                        QuantityDiscountItem(lineItem, quantityDiscount);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the line's discount rate with the rule's DiscountValue. It then appends an HTML
        /// link to the promotion's details page to the remark, with a line break before it when a
        /// remark is already present.
        /// </summary>
        private static void QuantityDiscountItem(ShoppingCartItemInfo lineItem, QuantityDiscountInfo quantityDiscount)
        {
            if (lineItem != null)
            {
                lineItem.DiscountRate = new decimal?(quantityDiscount.DiscountValue);
                if (!string.IsNullOrEmpty(lineItem.Remark))
                {
                    lineItem.Remark = lineItem.Remark + "<br/>";
                }
                string remark = lineItem.Remark;
                // The site URL named "FavourableDetails" is used as a format string, and the
                // activity id is put into it.
                string[] parts = new string[] { remark, "[<a target=\"_blank\" href=\"", string.Format(Globals.GetSiteUrls().UrlData.FormatUrl("FavourableDetails"), quantityDiscount.ActivityId), "\" >", quantityDiscount.Name, "</a>]" };
                lineItem.Remark = string.Concat(parts);
            }
        }

        /// <summary>
        /// Builds quantity-discount rules from the active-promotion rows whose PromoteType is 5.
        /// Returns null instead of an empty list when the table is null or no row matches, so
        /// callers must check for null.
        /// </summary>
        public static IList<QuantityDiscountInfo> GetQuantityDiscounts()
        {
            DataTable allEngatedPromotes = Promotion.GetAllEngatedPromotes();
            if (allEngatedPromotes == null)
            {
                return null;
            }
            DataRow[] rows = allEngatedPromotes.Select(string.Concat(new object[] { "PromoteType = ", 5 }));
            if (rows.Length == 0)
            {
                return null;
            }
            IList<QuantityDiscountInfo> list = new List<QuantityDiscountInfo>();
            foreach (DataRow row in rows)
            {
                QuantityDiscountInfo promote = new QuantityDiscountInfo();
                SetPrometeCommonData(promote, row);
                PromotionDataProvider.Instance().FillQuantityDiscount(promote);
                list.Add(promote);
            }
            return list;
        }

        /// <summary>
        /// Uses the same selection rule as the quantity discount, applied to BuyQuantity: the
        /// largest threshold the line quantity reaches, among rules that match the item.
        /// </summary>
        private static void ProcessShoppingCartGive(ShoppingCartInfo shoppingCart)
        {
            IList<GiveInfo> giveDiscounts = GetGiveDiscounts();
            if ((giveDiscounts != null) && (giveDiscounts.Count > 0))
            {
                foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
                {
                    int maxBuyQuantity = 0;
                    GiveInfo give = null;
                    foreach (GiveInfo discount in giveDiscounts)
                    {
                        if (((lineItem.ItemType == CartItemType.Product) && (lineItem.Quantity >= discount.BuyQuantity)) && (discount.BuyQuantity > maxBuyQuantity))
                        {
                            if (((discount.DisIncludeList.Count > 0) && (!discount.DisIncludeList.Contains(lineItem.ItemId) || discount.IncludeList.Contains(lineItem.ItemId))) || discount.IncludeList.Contains(lineItem.ItemId))
                            {
                                maxBuyQuantity = discount.BuyQuantity;
                                give = discount;
                            }
                        }
                    }
                    if (give != null)
                    {
                        GiveItem(lineItem, give);
                    }
                }
            }
        }

        /// <summary>
        /// Integer division grants one GiveQuantity batch per full BuyQuantity bought. For example,
        /// a quantity of 7 with BuyQuantity 3 and GiveQuantity 1 gives (7 / 3) * 1 = 2. BuyQuantity
        /// is above 0 here, because the selection loop only keeps rules with BuyQuantity greater
        /// than 0. Unlike QuantityDiscountItem, no line break is inserted before the link.
        /// </summary>
        private static void GiveItem(ShoppingCartItemInfo lineItem, GiveInfo give)
        {
            if (lineItem != null)
            {
                lineItem.GiveQuantity = (lineItem.Quantity / give.BuyQuantity) * give.GiveQuantity;
                string remark = lineItem.Remark;
                string[] parts = new string[] { remark, "[<a target=\"_blank\" href=\"", string.Format(Globals.GetSiteUrls().UrlData.FormatUrl("FavourableDetails"), give.ActivityId), "\" >", give.Name, "</a>]" };
                lineItem.Remark = string.Concat(parts);
            }
        }

        /// <summary>
        /// Same shape as GetQuantityDiscounts, but reads rows whose PromoteType is 4 and fills them
        /// as gift rules.
        /// </summary>
        public static IList<GiveInfo> GetGiveDiscounts()
        {
            DataTable allEngatedPromotes = Promotion.GetAllEngatedPromotes();
            if (allEngatedPromotes == null)
            {
                return null;
            }
            DataRow[] rows = allEngatedPromotes.Select(string.Concat(new object[] { "PromoteType = ", 4 }));
            if (rows.Length == 0)
            {
                return null;
            }
            IList<GiveInfo> list = new List<GiveInfo>();
            foreach (DataRow row in rows)
            {
                GiveInfo give = new GiveInfo();
                SetPrometeCommonData(give, row);
                PromotionDataProvider.Instance().FillGive(give);
                list.Add(give);
            }
            return list;
        }

        /// <summary>
        /// Chooses the single cart-level discount with the highest Amount threshold that the
        /// product amount reaches. For example, with thresholds 100 and 200 and a product amount of
        /// 150, the 100 rule applies. A threshold of 0 is never chosen.
        /// </summary>
        private static void ProcessShoppingCartDiscount(ShoppingCartInfo shoppingCart)
        {
            IList<DiscountInfo> discounts = GetDiscounts();
            if ((discounts != null) && (discounts.Count > 0))
            {
                decimal maxAmount = 0M;
                decimal productAmount = shoppingCart.GetProductAmount();
                DiscountInfo discount = null;
                foreach (DiscountInfo item in discounts)
                {
                    if ((productAmount >= item.Amount) && (item.Amount > maxAmount))
                    {
                        maxAmount = item.Amount;
                        discount = item;
                    }
                }
                if (discount != null)
                {
                    Discount(shoppingCart, discount);
                }
            }
        }

        /// <summary>
        /// Reads rows whose PromoteType is 2. Returns null when the table or the selection is
        /// empty.
        /// </summary>
        private static IList<DiscountInfo> GetDiscounts()
        {
            DataTable allEngatedPromotes = Promotion.GetAllEngatedPromotes();
            if (allEngatedPromotes == null)
            {
                return null;
            }
            DataRow[] rows = allEngatedPromotes.Select(string.Concat(new object[] { "PromoteType = ", 2 }));
            if (rows.Length == 0)
            {
                return null;
            }
            IList<DiscountInfo> list = new List<DiscountInfo>();
            foreach (DataRow row in rows)
            {
                DiscountInfo promote = new DiscountInfo();
                SetPrometeCommonData(promote, row);
                PromotionDataProvider.Instance().FillDiscount(promote);
                list.Add(promote);
            }
            return list;
        }

        /// <summary>
        /// Copies the winning rule onto the cart's discount fields. ResetShoppingCartDiscount
        /// clears only DiscountAmount, DiscountValue and DiscountName; DiscountValueType and
        /// DiscountActivityId keep their previous values.
        /// </summary>
        private static void Discount(ShoppingCartInfo shoppingCart, DiscountInfo discount)
        {
            if (shoppingCart != null)
            {
                shoppingCart.DiscountAmount = discount.Amount;
                shoppingCart.DiscountName = discount.Name;
                shoppingCart.DiscountValue = discount.DiscountValue;
                shoppingCart.DiscountValueType = discount.ValueType;
                shoppingCart.DiscountActivityId = discount.ActivityId;
            }
        }

        /// <summary>
        /// Reads rows whose PromoteType is 1 and fills them as present rules.
        /// </summary>
        private static IList<PresentInfo> GetPresents()
        {
            DataTable allEngatedPromotes = Promotion.GetAllEngatedPromotes();
            if (allEngatedPromotes == null)
            {
                return null;
            }
            DataRow[] rows = allEngatedPromotes.Select(string.Concat(new object[] { "PromoteType = ", 1 }));
            if (rows.Length == 0)
            {
                return null;
            }
            IList<PresentInfo> list = new List<PresentInfo>();
            foreach (DataRow row in rows)
            {
                PresentInfo promote = new PresentInfo();
                SetPrometeCommonData(promote, row);
                PromotionDataProvider.Instance().FillPresent(promote);
                list.Add(promote);
            }
            return list;
        }

        /// <summary>
        /// Reads rows whose PromoteType is 3. Unlike the other readers, it also returns null for a
        /// table with no rows before running the selection.
        /// </summary>
        private static IList<FeeFreeInfo> GetFeeFreeDiscounts()
        {
            DataTable allEngatedPromotes = Promotion.GetAllEngatedPromotes();
            if ((allEngatedPromotes == null) || (allEngatedPromotes.Rows.Count == 0))
            {
                return null;
            }
            DataRow[] rows = allEngatedPromotes.Select(string.Concat(new object[] { "PromoteType = ", 3 }));
            if (rows.Length == 0)
            {
                return null;
            }
            IList<FeeFreeInfo> list = new List<FeeFreeInfo>();
            foreach (DataRow row in rows)
            {
                FeeFreeInfo promote = new FeeFreeInfo();
                SetPrometeCommonData(promote, row);
                PromotionDataProvider.Instance().FillFeeFree(promote);
                list.Add(promote);
            }
            return list;
        }

        /// <summary>
        /// Each step loads the active promotions again through its own Get method. The quantity
        /// discount runs before the gift step, so the gift link lands after the discount link in
        /// the remark.
        /// </summary>
        public static void ProcessShoppingCart(ShoppingCartInfo shoppingCart)
        {
            ProcessShoppingCartQuantityDiscount(shoppingCart);
            ProcessShoppingCartGive(shoppingCart);
            ProcessShoppingCartDiscount(shoppingCart);
        }

        /// <summary>
        /// Selects the free-charge rule with the highest Amount that the cart's GetTotal reaches,
        /// then copies its flags onto the cart. GetTotal is evaluated again for every rule. When
        /// nothing qualifies, the cart's fee-free fields are left unchanged, not cleared.
        /// </summary>
        public static void ProcessShoppingCartFeeFree(ShoppingCartInfo shoppingCart)
        {
            IList<FeeFreeInfo> feeFreeDiscounts = GetFeeFreeDiscounts();
            if ((feeFreeDiscounts != null) && (feeFreeDiscounts.Count != 0))
            {
                decimal maxAmount = 0M;
                FeeFreeInfo feeFree = null;
                foreach (FeeFreeInfo item in feeFreeDiscounts)
                {
                    if ((shoppingCart.GetTotal() >= item.Amount) && (item.Amount > maxAmount))
                    {
                        maxAmount = item.Amount;
                        feeFree = item;
                    }
                }
                if (feeFree != null)
                {
                    shoppingCart.FeeFreeId = feeFree.ActivityId;
                    shoppingCart.FeeFreeName = feeFree.Name;
                    shoppingCart.FeeFreeAmount = feeFree.Amount;
                    shoppingCart.ServiceChargeFree = feeFree.ServiceChargeFree;
                    shoppingCart.PackingChargeFree = feeFree.PackingChargeFree;
                    shoppingCart.ShipChargeFee = feeFree.ShipChargeFree;
                }
            }
        }

        /// <summary>
        /// Returns the present rule with the highest Amount that the given amount reaches. The
        /// amount is taken from the caller, not from the cart. When there are no present rules at
        /// all, or none qualifies, the cart's first gift line is deleted both in storage and in
        /// memory, and null is returned.
        /// </summary>
        public static PresentInfo GetPresentGifts(decimal amount, ShoppingCartInfo shoppingCart)
        {
            decimal maxAmount = 0M;
            IList<PresentInfo> presents = GetPresents();
            if (presents == null)
            {
                ShoppingCartProvider provider = ShoppingCartProvider.CreateProvider();
                foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
                {
                    if (lineItem.ItemType == CartItemType.Gift)
                    {
                        provider.RemoveLineItem(lineItem.CartItemId);
                        shoppingCart.LineItems.Remove(lineItem);
                        // Breaking right after Remove stops the enumeration before it continues
                        // over the changed collection, so only the first gift line is removed.
                        break;
                    }
                }
                return null;
            }
            PresentInfo present = null;
            foreach (PresentInfo item in presents)
            {
                if ((amount >= item.Amount) && (item.Amount > maxAmount))
                {
                    maxAmount = item.Amount;
                    present = item;
                }
            }
            if (present == null)
            {
                ShoppingCartProvider cartProvider = ShoppingCartProvider.CreateProvider();
                foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
                {
                    if (lineItem.ItemType == CartItemType.Gift)
                    {
                        cartProvider.RemoveLineItem(lineItem.CartItemId);
                        shoppingCart.LineItems.Remove(lineItem);
                        break;
                    }
                }
            }
            return present;
        }
    }
}
