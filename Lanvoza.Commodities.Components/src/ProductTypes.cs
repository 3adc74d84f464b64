/*
 * Static entry point over ProductTypeDataProvider for product types, their brand links, attributes
 * and specification fields. Most methods forward one call to ProductTypeDataProvider.Instance()
 * and return its result unchanged. The type add, update and delete methods instead run several
 * provider calls in a fixed order, so the type row and its brand links are written together.
 */
using System.Collections.Generic;
using System.Data;

using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品类型、属性与规格的业务入口
    /// </summary>
    public static class ProductTypes
    {
        public static DbQueryResult GetProductTypes(ProductTypeQuery query)
        {
            return ProductTypeDataProvider.Instance().GetProductTypes(query);
        }

        public static IList<ProductTypeInfo> GetProductTypes()
        {
            return ProductTypeDataProvider.Instance().GetProductTypes();
        }

        public static ProductTypeInfo GetProductType(int typeId)
        {
            return ProductTypeDataProvider.Instance().GetProductType(typeId);
        }

        public static DataTable GetBrandCategoriesByTypeId(int typeId)
        {
            return ProductTypeDataProvider.Instance().GetBrandCategoriesByTypeId(typeId);
        }

        /// <summary>
        /// 添加商品类型及其关联的品牌，返回新类型的编号（失败为 0）
        /// </summary>
        public static int AddProductType(ProductTypeInfo productType)
        {
            // The provider returns the new type id; only a positive id triggers the brand insert,
            // so an add that returns 0 writes no brand links.
            int typeId = ProductTypeDataProvider.Instance().AddProductType(productType);
            // Null and empty Brands both skip the insert; for example, Brands empty still returns
            // the new id, with no brand rows.
            if ((typeId > 0) && (productType.Brands != null) && (productType.Brands.Count > 0))
            {
                ProductTypeDataProvider.Instance().AddProductTypeBrands(typeId, productType.Brands);
            }
            return typeId;
        }

        /// <summary>
        /// 修改商品类型，并以 Brands 替换其关联的品牌
        /// </summary>
        public static bool UpdateProductType(ProductTypeInfo productType)
        {
            // Returns before touching the brand links when the type update reports failure, so the
            // existing links remain as they were.
            if (!ProductTypeDataProvider.Instance().UpdateProductType(productType))
            {
                return false;
            }
            // Links are replaced, not merged: all existing rows are removed first, then Brands is
            // written back. With old links {1,2} and Brands {2,3}, the result is {2,3}; with
            // Brands null or empty, the type ends with no brands.
            ProductTypeDataProvider.Instance().DeleteProductTypeBrands(productType.TypeId);
            if ((productType.Brands != null) && (productType.Brands.Count > 0))
            {
                ProductTypeDataProvider.Instance().AddProductTypeBrands(productType.TypeId, productType.Brands);
            }
            return true;
        }

        /// <summary>
        /// 删除商品类型及其属性、属性值和品牌关联
        /// </summary>
        public static bool DeleteProductType(int typeId)
        {
            // Brand links are removed before the type itself, and they stay removed even if the
            // type delete then returns false.
            ProductTypeDataProvider.Instance().DeleteProductTypeBrands(typeId);
            return ProductTypeDataProvider.Instance().DeleteProducType(typeId);
        }

        /// <summary>
        /// Paged search that returns a DbQueryResult, whereas the int overload below returns a
        /// plain list for a single type.
        /// </summary>
        public static DbQueryResult GetAttributes(AttributeQuery query)
        {
            return ProductTypeDataProvider.Instance().GetAttributes(query);
        }

        /// <summary>
        /// 类型的属性（不含规格）
        /// </summary>
        public static IList<AttributeInfo> GetAttributes(int typeId)
        {
            return ProductTypeDataProvider.Instance().GetAttributes(typeId);
        }

        /// <summary>
        /// 类型的规格
        /// </summary>
        public static IList<AttributeInfo> GetSpecFields(int typeId)
        {
            return ProductTypeDataProvider.Instance().GetSpecFields(typeId);
        }

        /// <summary>
        /// 类型的全部属性和规格
        /// </summary>
        public static IList<AttributeInfo> GetAllAttributes(int typeId)
        {
            return ProductTypeDataProvider.Instance().GetAllAttributes(typeId);
        }

        public static AttributeInfo GetAttribute(int attributeId)
        {
            return ProductTypeDataProvider.Instance().GetAttribute(attributeId);
        }

        public static bool AddAttribute(AttributeInfo attribute)
        {
            return ProductTypeDataProvider.Instance().AddAttribute(attribute);
        }

        public static bool UpdateAttribute(AttributeInfo attribute)
        {
            return ProductTypeDataProvider.Instance().UpdateAttribute(attribute);
        }

        public static bool DeleteAttribute(int attributeId)
        {
            return ProductTypeDataProvider.Instance().DeleteAttribute(attributeId);
        }

        /// <summary>
        /// Both ids are forwarded unchanged, and nothing is returned, so callers get no success
        /// signal from this method.
        /// </summary>
        public static void SwapAttributeSequence(int attributeId, int replaceAttributeId)
        {
            ProductTypeDataProvider.Instance().SwapAttributeSequence(attributeId, replaceAttributeId);
        }

        /// <summary>
        /// 导入时按映射表补建缺少的类型、属性和属性值
        /// </summary>
        public static void EnsureMapping(DataSet mappingSet)
        {
            // The DataSet is handed over whole; its tables and columns are not checked here.
            ProductTypeDataProvider.Instance().EnsureMapping(mappingSet);
        }
    }
}
