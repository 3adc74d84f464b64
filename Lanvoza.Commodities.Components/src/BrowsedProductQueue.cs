/*
 * Reads and clears the shopper's recently viewed product ids, which are kept as one comma-joined
 * value in a single cookie. Both methods reach the cookie through HiContext.Current.Context and
 * share only CookieName.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;

using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 最近浏览过的商品：商品编号以逗号连接存于浏览者的 Cookie 中，最近浏览的在前
    /// </summary>
    public static class BrowsedProductQueue
    {
        private const string CookieName = "Lanvoza-BrowedProductList";

        /// <summary>
        /// 最近浏览的商品编号，最多 maxNum 个（maxNum 不大于 0 时全部）；无法识别的编号被忽略
        /// </summary>
        public static IList<int> GetBrowedProductList(int maxNum)
        {
            IList<int> productIds = new List<int>();
            HttpCookie cookie = HiContext.Current.Context.Request.Cookies[CookieName];
            if ((cookie == null) || string.IsNullOrEmpty(cookie.Value))
            {
                return productIds;
            }
            // The value is URL-decoded before splitting, so commas stored as %2C still separate
            // ids.
            foreach (string value in HttpUtility.UrlDecode(cookie.Value).Split(','))
            {
                int productId;
                // Input order is kept and bad entries are dropped. For the decoded value
                // "12,7,abc,12,-3,9", maxNum 2 gives [12, 7] and maxNum 0 gives [12, 7, 9]: "abc"
                // fails to parse, the second 12 is a duplicate and -3 is not positive.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out productId) && (productId > 0) && !productIds.Contains(productId))
                {
                    productIds.Add(productId);
                    if ((maxNum > 0) && (productIds.Count >= maxNum))
                    {
                        break;
                    }
                }
            }
            return productIds;
        }

        /// <summary>
        /// 清空浏览记录
        /// </summary>
        public static void ClearQueue()
        {
            HttpCookie cookie = new HttpCookie(CookieName, string.Empty);
            // A past expiry tells the browser to drop the cookie, and the empty value leaves
            // nothing readable even if the browser keeps it.
            cookie.Expires = DateTime.Now.AddDays(-1);
            HiContext.Current.Context.Response.Cookies.Add(cookie);
        }
    }
}
