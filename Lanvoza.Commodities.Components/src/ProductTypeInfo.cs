/*
 * Describes a product type by id, name and remark, and lists the brand ids linked to it.
 * ProductTypes.AddProductType and UpdateProductType read Brands to write those brand links.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品类型信息
    /// </summary>
    public class ProductTypeInfo
    {
        private int typeId;
        /// <summary>
        /// 类型编号
        /// </summary>
        public int TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
        }

        private string typeName;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get { return this.typeName; }
            set { this.typeName = value; }
        }

        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// Starts empty rather than null; an empty or null list makes AddProductType skip the brand
        /// insert and makes UpdateProductType leave the type with no brands after it clears the old
        /// ones.
        /// </summary>
        private IList<int> brands = new List<int>();
        /// <summary>
        /// 类型关联的品牌编号
        /// </summary>
        public IList<int> Brands
        {
            get { return this.brands; }
            set { this.brands = value; }
        }
    }
}
