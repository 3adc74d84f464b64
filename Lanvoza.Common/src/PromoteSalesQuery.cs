/*
 * Carries the criteria for listing promotions: paging, a name and a promotion type.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class PromoteSalesQuery
    {
        /// <summary>
        /// Starts as a fresh Pagination, so Page is non-null until a caller sets it to null.
        /// </summary>
        Pagination page = new Pagination();

        public Lanvoza.SystemServices.Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        private string name;
        /// <summary>
        /// Defaults to the enum's zero value when never set.
        /// </summary>
        private PromoteType promoteSalesType;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public PromoteType PromoteSalesType
        {
            get { return promoteSalesType; }
            set { promoteSalesType = value; }
        }
    }
}
