/*
 * Declares the abstract data-access contract for products, SKUs, images, accessories, suppliers,
 * arrival notices and imports. It also provides one shared instance and static helpers that turn
 * data reader rows into entities. The static constructor reads the provider registered under
 * ProductDataProviderName from HiConfiguration and creates it through
 * DataProviders.CreateInstance; Instance() then returns that same object to every caller. Methods
 * that take a DbTransaction let a caller chain several writes in one transaction.
 */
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
	public abstract class ProductDataProvider
	{
		/// <summary>
		/// Provider Name registered in configuration file
		/// </summary>
		public const string ProductDataProviderName = "ProductDataProvider";

		/// <summary>
		/// Singleton - the provider instance created from configuration
		/// </summary>
		private static readonly ProductDataProvider _defaultInstance;

		/// <summary>
		/// Returns an int where the neighbouring writes return bool, and the related writes below
		/// take productId as a separate argument. The product, price, SKU, attribute, image,
		/// accessory and related-product writes all accept the caller's DbTransaction;
		/// AddKidRankPrice does not.
		/// </summary>
		public abstract int AddProduct(ProductInfo product, DbTransaction dbTran);

		public abstract bool AddProductPrice(ProductInfo product, DbTransaction dbTran);

		public abstract bool AddKidRankPrice(ProductInfo product);

		public abstract bool AddProductSKUs(int productId, SKUItemCollection skus, DbTransaction dbTran);

		public abstract bool ExitsSKUs(SKUItemCollection skus, DbTransaction dbTran);

		public abstract bool DeleteProductSKUS(int productId, DbTransaction dbTran);

		public abstract bool AddProductAttributes(int productId, IList<AttributeValueInfo> attributes, DbTransaction dbTran);

		public abstract bool AddProductImanges(int productId, ArrayList images, DbTransaction dbTran);

		public abstract bool AddProductAccessories(int productId, IList<ProductAccessoriesInfo> accessories, DbTransaction dbTran);

		public abstract bool AddRelatedProduct(int productId, IList<int> relatedProducts, DbTransaction dbTran);

		public abstract int GetMaxSequence();

		public abstract DbQueryResult GetUnclassifiedProducts(ProductQuery query);

		public abstract bool UpdateProductCategory(int productId, int newCategoryId);

		public abstract ProductInfo GetProductDetails(int productId, bool includeExtra);

		/// <summary>
		/// Two overloads: a single product id gives a list of strings, and a list of ids gives an
		/// untyped ArrayList.
		/// </summary>
		public abstract IList<string> GetProductImages(int productId);

		public abstract ArrayList GetProductImages(IList<int> productIdList);

		public abstract DbQueryResult GetProducts(ProductQuery query);

		public abstract DbQueryResult GetProductSkus(ProductQuery query);

		public abstract IList<ProductInfo> GetProducts(int categoryId);

		public abstract IList<ProductInfo> GetProducts(IList<int> productIds);

		public abstract DataTable GetVistiedProducts(IList<int> productIds);

		public abstract DataTable GetProducts(IList<string> skus);

		public abstract IList<int> GetProductIds(ProductQuery query);

		public abstract DbQueryResult GetSKUProducts(ProductQuery query);

		public abstract DbQueryResult GetGroupByProductList(ProductBrowseQuery query);

		public abstract DbQueryResult GetCountDownProductList(ProductBrowseQuery query);

		public abstract DbQueryResult GetDefaultCountDownProductList(SubjectListQuery query);

		public abstract DbQueryResult GetDefaultGroupBuyProductList(SubjectListQuery query);

		public abstract bool CreateUpdateDeleteSupplier(SupplierInfo supplier, DataProviderAction action);

		public abstract IList<SupplierInfo> GetSuppliers(int pageIndex, int pageSize, out int total);

		public abstract SupplierInfo GetSupplier(int supplierId);

		public abstract DbQueryResult GetNoProductCheck();

		public abstract bool UpdateProduct(ProductInfo product, DbTransaction dbTran);

		public abstract bool DeleteProductAccessory(int productId, string accessorySKU);

		public abstract bool DeleteRelatedProduct(int productId, int relateProductId);

		public abstract bool DeleteProductImage(int productId, string imageUrl);

		public abstract bool UpdateSaleSelect(int productId, string selectName);

		public abstract bool UpdateProductStock(int productId, int? stock);

		/// <summary>
		/// The bulk delete, up-shelf and off-shelf calls take id lists and return int rather than
		/// bool.
		/// </summary>
		public abstract int DeleteProduct(IList<int> productIdList);

		public abstract int UpShelfProduct(IList<int> productIdList);

		public abstract int OffShelfProduct(IList<int> productIdList);

		public abstract int ReSetProductPrice();

		public abstract ProductBrowseInfo GetProductBrowseDetails(int productId);

		public abstract int GetProductIdBySku(string sku);

		public abstract DataTable GetSubjectList(SubjectListQuery query);

		public abstract DataTable GetPriceList(SubjectListQuery query);

		public abstract DbQueryResult GetBrowseProductList(ProductBrowseQuery query);

		public abstract DbQueryResult GetCategoryProductList(ProductBrowseQuery page, int categoryId);

		public abstract bool IsExistSku(string Sku);

		public abstract DataSet GetDataByTableName(string tableName);

		public abstract DataSet GetProductByQuery(string query);

		/// <summary>
		/// UploadProduct and this UpdateProduct overload take SKUs, attributes and images as
		/// DataTables and take no DbTransaction, unlike the UpdateProduct that takes a ProductInfo
		/// and a transaction.
		/// </summary>
		public abstract bool UploadProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages);

		public abstract bool UpdateProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages);

		public abstract IList<ProductNotifyInfo> ProductNotifyGet(int productId);

		public abstract void DeleteProductNotify(int productId);

		public abstract DataTable GetGroupBuyProducts(ProductQuery query);

		public abstract IList<AttributeInfo> GetAttributeInfoByCategoryId(int categoryId);

		public abstract DataTable GetBrandsByCategoryId(int categoryId);

		public abstract DbQueryResult GetETaoFeedProducts(ProductQuery query);

		public abstract ArrayList GetProductImagesByID(int productId);

		public abstract DataSet GetExportProducts(ProductQuery query);

		/// <summary>
		/// Two ImportProducts overloads; the longer one adds flags for cost price, stock and
		/// images.
		/// </summary>
		public abstract bool ImportProducts(DataTable productData, int categoryId, bool upselling);

		public abstract bool ImportProducts(DataTable table, int categoryId, bool upselling, bool includeCostPrice, bool includeStock, bool includeImages);

		#region Static constructor
		/// <summary>
		/// Static constructor
		/// </summary>
		static ProductDataProvider()
		{
			// Runs once, before the type is first used. If anything here throws, the type
			// initializer fails and every later use of ProductDataProvider throws
			// TypeInitializationException. If the created object is not a ProductDataProvider, the
			// as cast stores null, and Instance() then returns null.
			HiConfiguration config = HiConfiguration.GetConfig();
			Provider p = (Provider) config.Providers[ProductDataProviderName];
			_defaultInstance = DataProviders.CreateInstance(p) as ProductDataProvider;
		}
		#endregion

		#region Instance Property

		/// <summary>
		/// Allows consumers to obtain a reference to the 
		/// data access provider by calling the default 
		/// data provider's Instance method: 
		/// e.g.
		/// ProductDataProvider pr = ProductDataProvider.Instance()
		/// </summary>
		public static ProductDataProvider Instance()
		{
			// Returns the object built in the static constructor, the same one for every caller
			// and request, so implementations are shared across all concurrent users.
			return _defaultInstance;
		}
		#endregion

		/// <summary>
		/// 根据IDataReader创建一个商品实体（读取 Lanvoza_Products 的各列，可为空的列为空时保持默认值）
		/// </summary>
		public static ProductInfo PopulateProductFromDataReader(IDataRecord reader)
		{
			// A null reader gives null rather than an exception; every Populate helper here does
			// the same.
			if (reader == null)
				return null;
			ProductInfo product = new ProductInfo();
			// ProductId is read without a DBNull check, so it must be non-null. Each cast here is
			// an unboxing that needs the exact CLR type: Weight must arrive as int and prices as
			// decimal, or an InvalidCastException is thrown.
			product.ProductId = (int)reader["ProductId"];
			// Every column named here must be in the result set even when its value is null,
			// because the indexer throws for an unknown column name.
			if (reader["CategoryId"] != DBNull.Value)
				product.CategoryId = (int)reader["CategoryId"];
			if (reader["TypeId"] != DBNull.Value)
				product.TypeId = (int)reader["TypeId"];
			if (reader["BrandId"] != DBNull.Value)
				product.BrandId = (int)reader["BrandId"];
			if (reader["SupplierId"] != DBNull.Value)
				product.SupplierId = (int)reader["SupplierId"];
			if (reader["SKU"] != DBNull.Value)
				product.SKU = (string)reader["SKU"];
			if (reader["ProductName"] != DBNull.Value)
				product.ProductName = (string)reader["ProductName"];
			if (reader["ShortDescription"] != DBNull.Value)
				product.ShortDescription = (string)reader["ShortDescription"];
			if (reader["Unit"] != DBNull.Value)
				product.Unit = (string)reader["Unit"];
			if (reader["Weight"] != DBNull.Value)
				product.Weight = (int)reader["Weight"];
			if (reader["Description"] != DBNull.Value)
				product.Description = (string)reader["Description"];
			if (reader["Title"] != DBNull.Value)
				product.Title = (string)reader["Title"];
			if (reader["Meta_Description"] != DBNull.Value)
				product.Meta_Description = (string)reader["Meta_Description"];
			if (reader["Meta_Keywords"] != DBNull.Value)
				product.Meta_Keywords = (string)reader["Meta_Keywords"];
			if (reader["ThumbnailsUrl"] != DBNull.Value)
				product.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
			if (reader["InFocusImageUrl"] != DBNull.Value)
				product.InFocusImageUrl = (string)reader["InFocusImageUrl"];
			// The flags go through Convert.ToBoolean instead of a cast, so bit, integer and
			// "True"/"False" string values all work, and a nonzero integer reads as true.
			if (reader["Recommended"] != DBNull.Value)
				product.Recommended = Convert.ToBoolean(reader["Recommended"]);
			if (reader["Latest"] != DBNull.Value)
				product.Latest = Convert.ToBoolean(reader["Latest"]);
			if (reader["Hotsale"] != DBNull.Value)
				product.Hotsale = Convert.ToBoolean(reader["Hotsale"]);
			if (reader["SpecialOffer"] != DBNull.Value)
				product.SpecialOffer = Convert.ToBoolean(reader["SpecialOffer"]);
			if (reader["CostPrice"] != DBNull.Value)
				product.CostPrice = (decimal)reader["CostPrice"];
			if (reader["MarketPrice"] != DBNull.Value)
				product.MarketPrice = (decimal)reader["MarketPrice"];
			if (reader["SalePrice"] != DBNull.Value)
				product.SalePrice = (decimal)reader["SalePrice"];
			if (reader["Upselling"] != DBNull.Value)
				product.Upselling = Convert.ToBoolean(reader["Upselling"]);
			if (reader["Stock"] != DBNull.Value)
				product.Stock = (int)reader["Stock"];
			if (reader["QuantityLimit"] != DBNull.Value)
				product.QuantityLimit = (int)reader["QuantityLimit"];
			if (reader["MinQuantity"] != DBNull.Value)
				product.MinQuantity = (int)reader["MinQuantity"];
			if (reader["AddedDate"] != DBNull.Value)
				product.AddedDate = (DateTime)reader["AddedDate"];
			if (reader["VistiCounts"] != DBNull.Value)
				product.VistiCounts = (int)reader["VistiCounts"];
			if (reader["DisplaySequence"] != DBNull.Value)
				product.DisplaySequence = (int)reader["DisplaySequence"];
			return product;
		}

		/// <summary>
		/// 根据 Lanvoza_SKUs 的一行创建一个商品规格；规格名称与规格值各以逗号分隔，按位置配对
		/// </summary>
		public static SKUItem PopulateSKUFromReader(IDataRecord reader)
		{
			if (reader == null)
				return null;
			// Null names or values become empty strings, and Split on an empty string returns one
			// empty element, so SKUItem always gets arrays of at least one element. For example,
			// "Color,Size" with "Red,XL" gives Color=Red and Size=XL.
			string names = (reader["AttributeNames"] == DBNull.Value) ? string.Empty : (string)reader["AttributeNames"];
			string values = (reader["AttributeValues"] == DBNull.Value) ? string.Empty : (string)reader["AttributeValues"];
			SKUItem sku = new SKUItem(names.Split(','), values.Split(','));
			// SKU has no DBNull check, so a null SKU throws InvalidCastException; a null Stock or
			// Price leaves SKUItem's own value in place.
			sku.SKU = (string)reader["SKU"];
			if (reader["Stock"] != DBNull.Value)
				sku.Stock = (int)reader["Stock"];
			if (reader["Price"] != DBNull.Value)
				sku.Price = (decimal)reader["Price"];
			return sku;
		}

		/// <summary>
		/// 根据 Lanvoza_ProductAttributes 的一行创建一个商品属性值
		/// </summary>
		public static AttributeValueInfo PopulateAttributeValueFromDataReader(IDataRecord reader)
		{
			if (reader == null)
				return null;
			AttributeValueInfo attributeValue = new AttributeValueInfo();
			// AttributeId is required and must be an int; a null ValueStr is left unset.
			attributeValue.AttributeId = (int)reader["AttributeId"];
			if (reader["ValueStr"] != DBNull.Value)
				attributeValue.ValueStr = (string)reader["ValueStr"];
			return attributeValue;
		}

		/// <summary>
		/// 根据 Lanvoza_Suppliers 的一行创建一个供货商实体
		/// </summary>
		public static SupplierInfo PopulateSupplierFromDataReader(IDataRecord reader)
		{
			if (reader == null)
				return null;
			SupplierInfo supplier = new SupplierInfo();
			// SupplierId and Name are read without DBNull checks and must be present; the phone,
			// address, contact and remark columns are optional.
			supplier.SupplierId = (int)reader["SupplierId"];
			supplier.Name = (string)reader["Name"];
			if (reader["TelPhone"] != DBNull.Value)
				supplier.TelPhone = (string)reader["TelPhone"];
			if (reader["CellPhone"] != DBNull.Value)
				supplier.CellPhone = (string)reader["CellPhone"];
			if (reader["Address"] != DBNull.Value)
				supplier.Address = (string)reader["Address"];
			if (reader["Contact"] != DBNull.Value)
				supplier.Contact = (string)reader["Contact"];
			if (reader["Remark"] != DBNull.Value)
				supplier.Remark = (string)reader["Remark"];
			return supplier;
		}

		/// <summary>
		/// 根据 Lanvoza_ProductNotify 的一行创建一个到货通知登记
		/// </summary>
		public static ProductNotifyInfo PopulateProductNotifyFromDataReader(IDataRecord reader)
		{
			if (reader == null)
				return null;
			ProductNotifyInfo notify = new ProductNotifyInfo();
			// ProductId is required; a null Email is left unset.
			notify.ProductId = (int)reader["ProductId"];
			if (reader["Email"] != DBNull.Value)
				notify.Email = (string)reader["Email"];
			// 登记都来自本店前台的到货通知（只记商品和邮箱），属于本店站点
			notify.SiteUrl = HiContext.Current.SiteSettings.SiteUrl;
			// SiteUrl is taken from HiContext.Current rather than from the row, so every notice
			// read in one request carries the same value.
			return notify;
		}
	}
}
