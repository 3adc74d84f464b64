/*
 * Search criteria for group buys: one keywords string and paging settings. Page starts as a new
 * Pagination and Keywords as null.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Promotions.Components
{
    public class GroupBuyQuery
    {
        private string keywords;
        private Pagination page=new Pagination();

        public GroupBuyQuery()
        { }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

    }
}
