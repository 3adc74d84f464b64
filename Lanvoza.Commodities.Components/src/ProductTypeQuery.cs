/*
 * Extends Pagination with a type-name filter, so one object carries both the paging settings and
 * the search text that ProductTypes.GetProductTypes passes to the data provider.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品类型查询
    /// </summary>
    public class ProductTypeQuery : Pagination
    {
        private string typeName;
        /// <summary>
        /// 类型名称（模糊匹配）
        /// </summary>
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }
    }
}
