/*
 * Search criteria for gifts: a list of keywords, a gift type, a SKU, two flags and paging
 * settings. Page starts as a new Pagination. Keywords starts null and is not created on read,
 * unlike the list properties in the promotion classes.
 */
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 表示一个礼品查询
    /// </summary>
    public class GiftQuery
    {
        /// <summary>
        /// Null until set, so readers must check for null before enumerating.
        /// </summary>
        private IList<string> keywords;
        /// <summary>
        /// Holds the enum's zero value unless set.
        /// </summary>
        private GiftTypes giftType;
        private string sku;
        /// <summary>
        /// GetForManage and useChange both default to false.
        /// </summary>
        private bool getForManage;

        private bool useChange;//是否用于积分兑换

        /// <summary>
        /// 分页信息
        /// </summary>
        private Pagination page = new Pagination();

        public GiftQuery()
        {
        }

        /// <summary>
        /// 是否检索全部
        /// </summary>
        public bool GetForManage
        {
            get { return getForManage; }
            set { getForManage = value; }
        }

        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        public IList<string> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        /// <summary>
        /// 礼品类型
        /// </summary>
        public GiftTypes GiftType
        {
            get { return giftType; }
            set { giftType = value; }
        }

        /// <summary>
        /// 商品的编码
        /// </summary>
        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// 是否用于积分兑换
        /// </summary>
        public bool UseChange
        {
            get { return useChange; }
            set { useChange = value; }
        }
    }
}
