/*
 * Applies sales promotions to orders and shopping carts, and finds the gift promotion a given
 * amount qualifies for. Every path reads one promotion table from HiCache, filling it from
 * PromoteDataProvider on a miss. It then selects rows of a single PromoteType and turns each row
 * into a typed rule object whose details PromoteDataProvider fills in. ProcessOrder and
 * ProcessShoppingCart run the reset steps first, then the per-line quantity and give rules, then
 * the whole-total rules, and finally call PromoteUpdated on the target. A target whose
 * IsPromoteUpdated is true is skipped. ClearCache drops the shared table so the next read reloads
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    /// <summary>
    /// 促销处理器
    /// </summary>
    public sealed class PromoteProcessor
    {
        /// <summary>
        /// The constructor is private and every member is static, so the class is used only through
        /// its static methods.
        /// </summary>
        private PromoteProcessor()
        {
        }

        /// <summary>
        /// Does nothing for a null order or one whose IsPromoteUpdated is already true; otherwise
        /// it resets, runs the steps, and calls order.PromoteUpdated last.
        /// </summary>
        public static void ProcessOrder(OrderInfo order)
        {
            if (order == null || order.IsPromoteUpdated) return;

            // Reset runs before any rule lookup and regardless of whether rules exist, so every
            // reset step runs even when every list below comes back null.
            ResetOrder(order);

            // Each Get call below reads the cache on its own and builds new rule objects, calling
            // the data provider once per matching row.
            IList<QuantityDiscountInfo> quantityDiscounts = GetQuantityDiscounts();
            if (quantityDiscounts != null && quantityDiscounts.Count > 0)
            {
                ProcessOrderQuantityDiscount(order, quantityDiscounts);
            }

            IList<GiveInfo> giveDiscounts = GetGiveDiscounts();
            if (giveDiscounts != null && giveDiscounts.Count > 0)
            {
                ProcessOrderGive(order, giveDiscounts);
            }

            // The fee-free and discount steps come after the per-line steps, so their amount
            // thresholds are checked against order.GetAmount as the line-item steps left the
            // order.
            IList<FeeFreeInfo> feeFreeDiscounts = GetFeeFreeDiscounts();
            if (feeFreeDiscounts != null && feeFreeDiscounts.Count > 0)
            {
                ProcessOrderFeeFree(order, feeFreeDiscounts);
            }

            IList<DiscountInfo> discounts = GetDiscounts();
            if (discounts != null && discounts.Count > 0)
            {
                ProcessOrderDiscount(order, discounts);
            }

            order.PromoteUpdated();
        }

        private static void ResetOrder(OrderInfo order)
        {
            ResetOrderQuantityDiscount(order);

            ResetOrderGive(order);

            ResetOrderFeeFree(order);

            ResetOrderDiscount(order);
        }

        /// <summary>
        /// Same flow as ProcessOrder but with no fee-free step; the discount threshold is checked
        /// against shoppingCart.GetAmount.
        /// </summary>
        public static void ProcessShoppingCart(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart == null || shoppingCart.IsPromoteUpdated) return;

            ResetShoppingCart(shoppingCart);

            IList<QuantityDiscountInfo> quantityDiscounts = GetQuantityDiscounts();
            if (quantityDiscounts != null && quantityDiscounts.Count > 0)
            {
                ProcessShoppingCartQuantityDiscount(shoppingCart, quantityDiscounts);
            }

            IList<GiveInfo> giveDiscounts = GetGiveDiscounts();
            if (giveDiscounts != null && giveDiscounts.Count > 0)
            {
                ProcessShoppingCartGive(shoppingCart, giveDiscounts);
            }

            IList<DiscountInfo> discounts = GetDiscounts();
            if (discounts != null && discounts.Count > 0)
            {
                ProcessShoppingCartDiscount(shoppingCart, discounts);
            }

            shoppingCart.PromoteUpdated();
        }

        private static void ResetShoppingCart(ShoppingCartInfo shoppingCart)
        {
            ResetShoppingCartQuantityDiscount(shoppingCart);

            ResetShoppingCartGive(shoppingCart);

            ResetShoppingCartDiscount(shoppingCart);
        }

        /// <summary>
        /// Uses direct casts, so a DBNull or wrongly typed value in any column but Description
        /// throws InvalidCastException; a null Description leaves that property unchanged.
        /// </summary>
        private static void SetCommonData(PromoteSalesInfo promote, DataRow row)
        {
            promote.ActivityId = (int)row["ActivityId"];
            promote.Name = (string)row["Name"];
            promote.PromoteType = (PromoteType)((int)row["PromoteType"]);
            if (row["Description"] != DBNull.Value)
                promote.Description = (string)row["Description"];

            promote.StartTime = (DateTime)row["StartTime"];
            promote.ClosingTime = (DateTime)row["ClosingTime"];
        }

        /// <summary>
        /// Returns null rather than an empty list when the table is missing or has no rows of this
        /// type, which is why callers test both null and Count. Each call builds fresh objects, so
        /// no rule objects are kept between calls.
        /// </summary>
        private static IList<QuantityDiscountInfo> GetQuantityDiscounts()
        {
            DataTable data = GetPromoteSales();
            if (data == null) return null;

            // The enum is cast to int so the DataTable.Select filter compares against the integer
            // stored in the PromoteType column.
            DataRow[] rows = data.Select("PromoteType = " + (int)PromoteType.QuantityDiscount);
            if (rows.Length == 0) return null;

            IList<QuantityDiscountInfo> quantityDiscounts = new List<QuantityDiscountInfo>();
            foreach (DataRow row in rows)
            {
                QuantityDiscountInfo quantityDiscount = new QuantityDiscountInfo();
                SetCommonData(quantityDiscount, row);
                PromoteDataProvider.Instance().FillQuantityDiscount(quantityDiscount);

                quantityDiscounts.Add(quantityDiscount);
            }
            return quantityDiscounts;
        }

        private static IList<GiveInfo> GetGiveDiscounts()
        {
            DataTable data = GetPromoteSales();
            if (data == null) return null;

            DataRow[] rows = data.Select("PromoteType = " + (int)PromoteType.Give);
            if (rows.Length == 0) return null;

            IList<GiveInfo> giveDiscounts = new List<GiveInfo>();
            foreach (DataRow row in rows)
            {
                GiveInfo giveDiscount = new GiveInfo();
                SetCommonData(giveDiscount, row);
                PromoteDataProvider.Instance().FillGive(giveDiscount);

                giveDiscounts.Add(giveDiscount);
            }
            return giveDiscounts;
        }

        private static IList<FeeFreeInfo> GetFeeFreeDiscounts()
        {
            DataTable data = GetPromoteSales();
            if (data == null) return null;

            DataRow[] rows = data.Select("PromoteType = " + (int)PromoteType.FeeFree);
            if (rows.Length == 0) return null;

            IList<FeeFreeInfo> feeFreeDiscounts = new List<FeeFreeInfo>();
            foreach (DataRow row in rows)
            {
                FeeFreeInfo feeFreeDiscount = new FeeFreeInfo();
                SetCommonData(feeFreeDiscount, row);
                PromoteDataProvider.Instance().FillFeeFree(feeFreeDiscount);

                feeFreeDiscounts.Add(feeFreeDiscount);
            }
            return feeFreeDiscounts;
        }

        private static IList<DiscountInfo> GetDiscounts()
        {
            DataTable data = GetPromoteSales();
            if (data == null) return null;

            DataRow[] rows = data.Select("PromoteType = " + (int)PromoteType.Discount);
            if (rows.Length == 0) return null;

            IList<DiscountInfo> discounts = new List<DiscountInfo>();
            foreach (DataRow row in rows)
            {
                DiscountInfo discount = new DiscountInfo();
                SetCommonData(discount, row);
                PromoteDataProvider.Instance().FillDiscount(discount);

                discounts.Add(discount);
            }
            return discounts;
        }

        /// <summary>
        /// Shared cache key for the promotion table; GetPromoteSales reads and fills it, and
        /// ClearCache removes it.
        /// </summary>
        private static string cacheKey = "Lanvoza_PromoteSales";

        private static DataTable GetPromoteSales()
        {
            // A cache miss, or an entry that is not a DataTable, reaches the provider call below.
            DataTable data = HiCache.Get(cacheKey) as DataTable;

            if (data == null)
            {
                data = PromoteDataProvider.Instance().GetPromoteSales();
                // A null result is not cached, so the next call asks the provider again.
                if (data != null)
                    HiCache.Insert(cacheKey, data, 24 * 12 * 60);
            }

            return data;
        }

        /// <summary>
        /// For each line item, picks the one rule with the highest Quantity threshold that the
        /// item's Quantity reaches and for which the product qualifies, and applies only that rule.
        /// Example: quantity 7 with thresholds 3, 5 and 10 skips 10, takes 3, then replaces it with
        /// 5. Because the comparison is strict and maxQuantity starts at 0, a threshold of 0 or
        /// below is never chosen, and among equal thresholds the first listed wins.
        /// </summary>
        private static void ProcessOrderQuantityDiscount(OrderInfo order, IList<QuantityDiscountInfo> quantityDiscounts)
        {
            int maxQuantity;
            QuantityDiscountInfo quantityDiscount;
            foreach (LineItemInfo lineItem in order.LineItems)
            {
                maxQuantity = 0;
                quantityDiscount = null;

                foreach (QuantityDiscountInfo currentDiscount in quantityDiscounts)
                {
                    if (lineItem.Quantity >= currentDiscount.Quantity && currentDiscount.Quantity > maxQuantity)
                    {
                        // A product qualifies if the rule has a non-empty DisIncludeList that does
                        // not contain it, or if IncludeList contains it; with an empty
                        // DisIncludeList, only IncludeList members qualify.
                        if ((currentDiscount.DisIncludeList.Count > 0 && !currentDiscount.DisIncludeList.Contains(lineItem.ProductId))
                            || currentDiscount.IncludeList.Contains(lineItem.ProductId))
                        {
                            maxQuantity = currentDiscount.Quantity;
                            quantityDiscount = currentDiscount;
                        }
                    }
                }
                // Line items that match no rule are left as the reset step put them.
                if (quantityDiscount != null)
                    quantityDiscount.ProcessOrderLineItem(lineItem);
            }
        }

        /// <summary>
        /// Called for every line item, whether or not it matched a rule on an earlier run.
        /// </summary>
        private static void ResetOrderQuantityDiscount(OrderInfo order)
        {
            foreach (LineItemInfo lineItem in order.LineItems)
            {
                QuantityDiscountInfo.ResetOrderLineItem(lineItem);
            }
        }

        /// <summary>
        /// Same selection as the quantity discount but keyed on BuyQuantity: the highest
        /// BuyQuantity the item reaches wins, with ties going to the first listed.
        /// </summary>
        private static void ProcessOrderGive(OrderInfo order, IList<GiveInfo> giveDiscounts)
        {
            int maxQuantity;
            GiveInfo giveDiscount;
            foreach (LineItemInfo lineItem in order.LineItems)
            {
                maxQuantity = 0;
                giveDiscount = null;

                foreach (GiveInfo currentDiscount in giveDiscounts)
                {
                    if (lineItem.Quantity >= currentDiscount.BuyQuantity && currentDiscount.BuyQuantity > maxQuantity)
                    {
                        if ((currentDiscount.DisIncludeList.Count > 0 && !currentDiscount.DisIncludeList.Contains(lineItem.ProductId))
                            || currentDiscount.IncludeList.Contains(lineItem.ProductId))
                        {
                            maxQuantity = currentDiscount.BuyQuantity;
                            giveDiscount = currentDiscount;
                        }
                    }
                }
                if (giveDiscount != null)
                    giveDiscount.ProcessOrderLineItem(lineItem);
            }
        }

        private static void ResetOrderGive(OrderInfo order)
        {
            foreach (LineItemInfo lineItem in order.LineItems)
            {
                GiveInfo.ResetOrderLineItem(lineItem);
            }
        }

        /// <summary>
        /// Whole-order rule that picks the single rule with the highest Amount the order total
        /// reaches. Example: a total of 250 with thresholds 100, 200 and 300 picks 200; a total of
        /// 80 picks none, and the order stays as reset.
        /// </summary>
        private static void ProcessOrderFeeFree(OrderInfo order, IList<FeeFreeInfo> feeFreeDiscounts)
        {
            decimal maxAmount = 0;
            // GetAmount is read once, before the loop, so every rule is compared with the same
            // total.
            decimal amount = order.GetAmount();
            FeeFreeInfo feeFreeDiscount = null;


            foreach (FeeFreeInfo currentDiscount in feeFreeDiscounts)
            {
                if (amount >= currentDiscount.Amount && currentDiscount.Amount > maxAmount)
                {
                    maxAmount = currentDiscount.Amount;
                    feeFreeDiscount = currentDiscount;
                }
            }

            if (feeFreeDiscount != null)
                feeFreeDiscount.ProcessOrder(order);
        }

        private static void ResetOrderFeeFree(OrderInfo order)
        {
            FeeFreeInfo.ResetOrder(order);
        }

        /// <summary>
        /// Same highest-reachable-threshold choice as the fee-free step, applied to DiscountInfo
        /// rules; a threshold of 0 or below is never picked.
        /// </summary>
        private static void ProcessOrderDiscount(OrderInfo order, IList<DiscountInfo> discounts)
        {
            decimal maxAmount = 0;
            decimal amount = order.GetAmount();
            DiscountInfo discount = null;


            foreach (DiscountInfo currentDiscount in discounts)
            {
                if (amount >= currentDiscount.Amount && currentDiscount.Amount > maxAmount)
                {
                    maxAmount = currentDiscount.Amount;
                    discount = currentDiscount;
                }
            }

            if (discount != null)
                discount.ProcessOrder(order);
        }

        private static void ResetOrderDiscount(OrderInfo order)
        {
            DiscountInfo.ResetOrder(order);
        }

        /// <summary>
        /// Cart counterpart of the order quantity-discount step, with the same qualifying test and
        /// tie rule, but applying through ProcessShoppingCartItem.
        /// </summary>
        private static void ProcessShoppingCartQuantityDiscount(ShoppingCartInfo shoppingCart, IList<QuantityDiscountInfo> quantityDiscounts)
        {
            int maxQuantity;
            QuantityDiscountInfo quantityDiscount;
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                maxQuantity = 0;
                quantityDiscount = null;

                foreach (QuantityDiscountInfo currentDiscount in quantityDiscounts)
                {
                    if (lineItem.Quantity >= currentDiscount.Quantity && currentDiscount.Quantity > maxQuantity)
                    {
                        if ((currentDiscount.DisIncludeList.Count > 0 && !currentDiscount.DisIncludeList.Contains(lineItem.ProductId))
                            || currentDiscount.IncludeList.Contains(lineItem.ProductId))
                        {
                            maxQuantity = currentDiscount.Quantity;
                            quantityDiscount = currentDiscount;
                        }
                    }
                }
                if (quantityDiscount != null)
                    quantityDiscount.ProcessShoppingCartItem(lineItem);
            }
        }

        private static void ResetShoppingCartQuantityDiscount(ShoppingCartInfo shoppingCart)
        {
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                QuantityDiscountInfo.ResetShoppingCartItem(lineItem);
            }
        }

        /// <summary>
        /// Cart counterpart of the order give step; it chooses by BuyQuantity and applies through
        /// ProcessShoppingCartItem.
        /// </summary>
        private static void ProcessShoppingCartGive(ShoppingCartInfo shoppingCart, IList<GiveInfo> giveDiscounts)
        {
            int maxQuantity;
            GiveInfo giveDiscount;
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                maxQuantity = 0;
                giveDiscount = null;

                foreach (GiveInfo currentDiscount in giveDiscounts)
                {
                    if (lineItem.Quantity >= currentDiscount.BuyQuantity && currentDiscount.BuyQuantity > maxQuantity)
                    {
                        if ((currentDiscount.DisIncludeList.Count > 0 && !currentDiscount.DisIncludeList.Contains(lineItem.ProductId))
                            || currentDiscount.IncludeList.Contains(lineItem.ProductId))
                        {
                            maxQuantity = currentDiscount.BuyQuantity;
                            giveDiscount = currentDiscount;
                        }
                    }
                }
                if (giveDiscount != null)
                    giveDiscount.ProcessShoppingCartItem(lineItem);
            }
        }

        private static void ResetShoppingCartGive(ShoppingCartInfo shoppingCart)
        {
            foreach (ShoppingCartItemInfo lineItem in shoppingCart.LineItems)
            {
                GiveInfo.ResetShoppingCartItem(lineItem);
            }
        }

        /// <summary>
        /// Compares thresholds with shoppingCart.GetAmount, read once before the loop.
        /// </summary>
        private static void ProcessShoppingCartDiscount(ShoppingCartInfo shoppingCart, IList<DiscountInfo> discounts)
        {
            decimal maxAmount = 0;
            decimal amount = shoppingCart.GetAmount();
            DiscountInfo discount = null;


            foreach (DiscountInfo currentDiscount in discounts)
            {
                if (amount >= currentDiscount.Amount && currentDiscount.Amount > maxAmount)
                {
                    maxAmount = currentDiscount.Amount;
                    discount = currentDiscount;
                }
            }

            if (discount != null)
                discount.ProcessShoppingCart(shoppingCart);
        }

        private static void ResetShoppingCartDiscount(ShoppingCartInfo shoppingCart)
        {
            DiscountInfo.ResetShoppingCart(shoppingCart);
        }

        /// <summary>
        /// Returns the gift rule with the highest Amount not above the given amount, or null when
        /// there are no gift rules or none is reached. Example: an amount of 150 with thresholds
        /// 100 and 200 returns the 100 rule. Unlike the order and cart steps, it applies nothing
        /// and calls no PromoteUpdated.
        /// </summary>
        public static PresentInfo GetPresentGifts(decimal amount)
        {
            decimal maxAmount = 0;
            IList<PresentInfo> Presents = GetPresents();

            if (Presents == null) return null;
            PresentInfo present = null;

            foreach (PresentInfo currentPresent in Presents)
            {
                if (amount >= currentPresent.Amount && currentPresent.Amount > maxAmount)
                {
                    maxAmount = currentPresent.Amount;
                    present = currentPresent;
                }
            }
            return present;
                
        }

        /// <summary>
        /// Builds PresentInfo objects from rows of PromoteType.Gifts, each filled by FillPresent;
        /// returns null in the same cases as the other loaders.
        /// </summary>
        private static IList<PresentInfo> GetPresents()
        {
            DataTable data = GetPromoteSales();
            if (data == null) return null;

            DataRow[] rows = data.Select("PromoteType = " + (int)PromoteType.Gifts);
            if (rows.Length == 0) return null;

            IList<PresentInfo> Presents = new List<PresentInfo>();
            foreach (DataRow row in rows)
            {
                PresentInfo present = new PresentInfo();
                SetCommonData(present, row);
                PromoteDataProvider.Instance().FillPresent(present);

                Presents.Add(present);
            }
            return Presents;
        }

        /// <summary>
        /// Removes the shared promotion table so the next GetPromoteSales call reloads it from
        /// PromoteDataProvider; the per-row fill calls run on every rule load whether or not this
        /// is called.
        /// </summary>
        public static void ClearCache()
        {
            HiCache.Remove(cacheKey);
        }
    }
}
