/*
 * Keeps a visitor's recently viewed product ids in the browser cookie ProductBrowseItem.
 * LoadFromCookie reads the cookie, URL-decodes it and deserializes it into an ArrayList through
 * Serializer. SetProductBrowseRecords loads that list, moves or appends an id so the newest sits
 * at the end, and passes the list to Save. Save serializes and URL-encodes the list and writes the
 * cookie to the response with a 60-day expiry. All state lives in the cookie, so every call needs
 * a current HTTP request through HiContext.
 */
using System.Collections;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public sealed  class ProductBrowseRecordsCookie
    {
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private ProductBrowseRecordsCookie()
        { }

        /// <summary>
        /// 获取浏览历史记录
        /// </summary>
        public static ArrayList LoadFromCookie()
        {
            // A missing or empty cookie yields this empty list, so a first-time visitor starts
            // with no history.
            ArrayList arr = new ArrayList();

            //获取Cookie对象
            HttpCookie shoppingCartCookie = HiContext.Current.Context.Request.Cookies["ProductBrowseItem"];
            if (shoppingCartCookie != null && !string.IsNullOrEmpty(shoppingCartCookie.Value))
            {
                //解码存储至cookie中的数组

                arr = Serializer.ConvertToObject(HiContext.Current.Context.Server.UrlDecode(shoppingCartCookie.Value), typeof(ArrayList)) as ArrayList;

            }
            return arr;
        }

        /// <summary>
        /// 添加商品浏览记录
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="length">保存记录数</param>
        public static void SetProductBrowseRecords(int productId, int length)
        {

            ArrayList productIdList = LoadFromCookie();
            if (productId > 0)
            {
                // At capacity, an id already in the list is taken out and re-added at the end;
                // otherwise the oldest entry at index 0 is dropped first. Example with length 3:
                // adding 5 to [3,5,7] gives [3,7,5], and adding 9 gives [5,7,9].
                if (productIdList.Count >= length)
                {

                    bool isExists = false;
                    for (int i = 0; i < productIdList.Count; i++)
                    {
                        // Entries are compared by their string form through Globals.SafeInt, with
                        // 0 as the fallback, rather than by their stored type.
                        if ((Globals.SafeInt(productIdList[i].ToString(), 0) == productId))
                        {
                            productIdList.RemoveAt(i);
                            isExists = true;
                            break;
                        }
                    }
                    if (isExists)
                    {
                        productIdList.Add(productId);
                    }
                    else if (productIdList.Count > 0)
                    {
                        productIdList.RemoveAt(0);
                        productIdList.Add(productId);
                    }
                    else
                    {
                        productIdList.Add(productId);
                    }
                }
                else if (productIdList.Count != 0)
                {

                    // Below capacity, any earlier copy of the id is removed and the id is then
                    // appended, so it appears once, at the end.
                    for (int i = 0; i < productIdList.Count; i++)
                    {
                        if ((Globals.SafeInt(productIdList[i].ToString(), 0) == productId))
                        {
                            productIdList.RemoveAt(i);
                            break;
                        }
                    }
                    productIdList.Add(productId);

                }
                else
                {
                    productIdList.Add(productId);
                }
            }
            else if (length >= 0)
            {
                // A non-positive productId adds nothing and only trims the oldest entries from the
                // front until at most length remain. For example, [1,2,3,4] with length 2 becomes
                // [3,4].
                while (productIdList.Count > length)
                {
                    productIdList.RemoveAt(0);
                }
            }


            Save(productIdList);
        }

        public static void Save(ArrayList productIdList)
        {
            // Reuses the incoming cookie object when there is one, so its value and expiry are
            // overwritten and the same cookie is sent back on the response.
            HttpCookie Cookie = HiContext.Current.Context.Request.Cookies["ProductBrowseItem"];
            if (Cookie == null)
            {
                Cookie = new HttpCookie("ProductBrowseItem");

            }

            Cookie.Expires = System.DateTime.Now.AddDays(60);
            Cookie.Value = HiContext.Current.Context.Server.UrlEncode(Serializer.ConvertToString(productIdList));
            System.Web.HttpContext.Current.Response.Cookies.Add(Cookie);
        }
    }
}
