using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Commodities.Components
{
	/// <summary>
	///  provides access to your data layer
	/// </summary>
	public abstract class ProductTypeDataProvider
	{
		/// <summary>
		/// Provider Name registered in configuration file
		/// </summary>
		public const string ProductTypeDataProviderName = "ProductTypeDataProvider";

		/// <summary>
		/// Singleton - the provider instance created from configuration
		/// </summary>
		private static readonly ProductTypeDataProvider _defaultInstance;

		public abstract DbQueryResult GetProductTypes(ProductTypeQuery query);

		public abstract IList<ProductTypeInfo> GetProductTypes();

		public abstract ProductTypeInfo GetProductType(int typeId);

		public abstract DataTable GetBrandCategoriesByTypeId(int typeId);

		public abstract int AddProductType(ProductTypeInfo productType);

		public abstract bool DeleteProductTypeBrands(int typeId);

		public abstract void AddProductTypeBrands(int typeId, IList<int> brands);

		public abstract bool UpdateProductType(ProductTypeInfo productType);

		public abstract bool DeleteProducType(int typeId);

		public abstract DbQueryResult GetAttributes(AttributeQuery query);

		public abstract IList<AttributeInfo> GetSpecFields(int typeId);

		public abstract IList<AttributeInfo> GetAttributes(int typeId);

		public abstract AttributeInfo GetAttribute(int attributeId);

		public abstract bool AddAttribute(AttributeInfo attribute);

		public abstract bool UpdateAttribute(AttributeInfo attribute);

		public abstract bool DeleteAttribute(int attributeId);

		public abstract void SwapAttributeSequence(int attributeId, int replaceAttributeId);

		public abstract DataTable GetProductSkuByProductId(int productId);

		public abstract void EnsureMapping(DataSet mappingSet);

		public abstract IList<AttributeInfo> GetAllAttributes(int typeId);

		#region Static constructor
		/// <summary>
		/// Static constructor
		/// </summary>
		static ProductTypeDataProvider()
		{
			HiConfiguration config = HiConfiguration.GetConfig();
			Provider p = (Provider) config.Providers[ProductTypeDataProviderName];
			_defaultInstance = DataProviders.CreateInstance(p) as ProductTypeDataProvider;
		}
		#endregion

		#region Instance Property

		/// <summary>
		/// Allows consumers to obtain a reference to the 
		/// data access provider by calling the default 
		/// data provider's Instance method: 
		/// e.g.
		/// ProductTypeDataProvider pr = ProductTypeDataProvider.Instance()
		/// </summary>
		public static ProductTypeDataProvider Instance()
		{
			return _defaultInstance;
		}
		#endregion

	}
}
