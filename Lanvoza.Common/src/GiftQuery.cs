/*
 * Holds the search options for listing gifts: paging, an optional keyword list, gift type, SKU and
 * a flag for the management view. Page starts as a new Pagination, Keywords and SKU as null,
 * GiftType at the enum's zero value and GetForManage at false.
 */
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class GiftQuery
    {
        private Pagination page = new Pagination();
        private IList<string> keywords;
        private GiftTypes giftType;
        private string sku;
        private bool getForManage = false;

        public bool GetForManage
        {
            get { return getForManage; }
            set { getForManage = value; }
        }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public IList<string> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        public GiftTypes GiftType
        {
            get { return giftType; }
            set { giftType = value; }
        }

        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }
    }
}
