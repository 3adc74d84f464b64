/*
 * Search criteria for promotions: a name, a PromoteType and paging settings, with Page created up
 * front so it is not null by default.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Promotions.Components
{
    public class PromoteSalesQuery
    {
        private Pagination page = new Pagination();
        private string name;
        /// <summary>
        /// Not nullable, so a query always carries some type, defaulting to the enum's zero value.
        /// </summary>
        private PromoteType promoteSalesType;

        public PromoteSalesQuery()
        { }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string Name
        { 
            get{return name;} 
            set{name = value;} 
        }

        public PromoteType PromoteSalesType
        {
            get { return promoteSalesType; }
            set { promoteSalesType = value; }
        }
    }
}
