/*
 * A paging query, built on Pagination, with an optional product type id that stays null when no
 * type is set.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品属性查询
    /// </summary>
    public class AttributeQuery : Pagination
    {
        private int? typeId;
        /// <summary>
        /// 商品类型编号
        /// </summary>
        public int? TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }
    }
}
