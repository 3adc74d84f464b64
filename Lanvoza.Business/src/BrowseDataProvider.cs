/*
 * Defines the abstract contract for storefront browsing data: product lists, details and related
 * products in agent, member and anonymous variants, plus help, link, vote, promotion and
 * stock-notify queries. A static constructor builds one default implementation from the configured
 * "BrowseDataProvider" provider entry, and the parameterless Instance returns it. The other
 * Instance overload builds implementations for a given provider and keeps them in HiCache keyed by
 * provider name. ProductNotifyDataMapper is a static helper that turns one data record into a
 * ProductNotifyBrowseItem.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Lanvoza.Business
{
	/// <summary>
	/// Concrete subclasses supply all data access; this base class holds only the instance lookup
	/// and a row mapper.
	/// </summary>
	public abstract class BrowseDataProvider
	{
		/// <summary>
		/// Key into the configuration's Providers collection for the default implementation.
		/// </summary>
		private const string BrowseDataProviderName = "BrowseDataProvider";

		/// <summary>
		/// Written once by the static constructor and read by the parameterless Instance.
		/// </summary>
		private static BrowseDataProvider _defaultInstance;

		public abstract RecordSet<int, ProductBrowseItem> GetPanicBuyingProductLists(ProductBrowseQuery query);

		public abstract DataSet GetPackageSalesProductLists(ProductBrowseQuery query);

		public abstract RecordSet<int, ProductBrowseItem> GetGroupPurchaseProductLists(ProductBrowseQuery query);

		public abstract ProductBrowseItem GetProductDetailsByAgent(int productId, int userId);

		public abstract ProductBrowseItem GetProductDetailsByMember(int productId, int userId);

		public abstract ProductBrowseItem GetProductDetailsForAnonymous(int productId);

		public abstract DataSet GetRelatedProductsByAgent(int productId, int userId, int maxnum);

		public abstract DataSet GetRelatedProductsByMember(int productId, int userId, int maxnum);

		public abstract DataSet GetRelatedProductsByAnonymous(int productId, int maxnum);

		public abstract DataSet GetRelatedAutoProductsByAgent(int productId, int userId, ProductBrowseQuery query, int maxnum);

		public abstract DataSet GetRelatedAutoProductsByMember(int productId, int userId, ProductBrowseQuery query, int maxnum);

		public abstract DataSet GetRelatedAutoProductsByAnonymous(int productId, ProductBrowseQuery query, int maxnum);

		public abstract IList<CustomerLookupItemInfo> GetCustomerLookupItems(int cLListId);

		public abstract CustomerLookupItemInfo GetCustomerLookupItem(int cLLItemId);

		public abstract void UpdateProductBrowseTimes(int productId, int vistiCounts);

		public abstract DataSet GetHelps();

		public abstract IList<FriendlyLinksInfo> GetFriendlyLinkList();

		public abstract DataSet GetVoteList();

		public abstract int Vote(long voteItemId);

		public abstract IList<ProductBrowseItem> GetSubjectListForAgent(ProductState state, int? displayNumber, Pagination pagin, int? classId);

		public abstract IList<ProductBrowseItem> GetSubjectListForMember(ProductState state, int? displayNumber, Pagination pagin, int? classId);

		public abstract IList<ProductBrowseItem> GetSubjectListForAnonymous(ProductState state, int? displayNumber, Pagination pagin, int? classId);

		public abstract IList<ProductBrowseItem> GetSaleTopProductListForAgent(RankingsState state, int? displayNumber);

		public abstract IList<ProductBrowseItem> GetSaleTopProductListForMember(RankingsState state, int? displayNumber);

		public abstract IList<ProductBrowseItem> GetSaleTopProductListForAnonymous(RankingsState state, int? displayNumber);

		public abstract IList<ProductBrowseItem> GetProductListItemsForAgent(int productListId, int? displayNumber);

		public abstract IList<ProductBrowseItem> GetProductListItemsForMember(int productListId, int? displayNumber);

		public abstract IList<ProductBrowseItem> GetProductListItemsForAnonymous(int productListId, int? displayNumber);

		public abstract RecordSet<int, ProductBrowseItem> GetBrowseListByAgent(ProductBrowseQuery query);

		public abstract RecordSet<int, ProductBrowseItem> GetBrowseListByMember(ProductBrowseQuery query);

		public abstract RecordSet<int, ProductBrowseItem> GetBroweListByAnonymous(ProductBrowseQuery query);

		public abstract DataSet GetProductAttributeByCategory(int categoryId);

		public abstract DataSet GetProductAttributeByCategoryAndValue(int categoryId, string value);

		public abstract RecordSet<int, ProductBrowseItem> GetProductExpandListByAgent(ProductBrowseQuery query);

		public abstract RecordSet<int, ProductBrowseItem> GetProductExpandListByMember(ProductBrowseQuery query);

		public abstract RecordSet<int, ProductBrowseItem> GetProductExpandListByAnonymous(ProductBrowseQuery query);

		public abstract IList<PromoteSalesInfo> GetPromoteSales();

		public abstract int AddProductNotify(int productId, string email);

		/// <summary>
		/// Runs once, before the first static member is used, so the default instance exists before
		/// any Instance call; an exception thrown here surfaces as TypeInitializationException on
		/// every later static access.
		/// </summary>
		static BrowseDataProvider()
		{
			BrowseDataProvider.CreateDefaultCommonProvider();
		}

		/// <summary>
		/// Protected so instances come only from subclasses created by the provider factory.
		/// </summary>
		protected BrowseDataProvider()
		{
		}

		/// <summary>
		/// Returns null when the configured type did not cast to BrowseDataProvider.
		/// </summary>
		public static BrowseDataProvider Instance()
		{
			return BrowseDataProvider._defaultInstance;
		}

		/// <summary>
		/// Gives one cached instance per provider name, so repeated calls with the same name reuse
		/// the first object built.
		/// </summary>
		public static BrowseDataProvider Instance(Provider dataProvider)
		{
			if (dataProvider == null)
			{
				throw new ArgumentNullException("dataProvider");
			}
			// The "as" cast treats a cache entry of another type like a miss.
			BrowseDataProvider browseDataProvider = HiCache.Get(dataProvider.Name) as BrowseDataProvider;
			if (browseDataProvider == null)
			{
				// If Invoke returns something that is not a BrowseDataProvider, the cast yields
				// null, null is passed to the cache and null is returned.
				browseDataProvider = (DataProviders.Invoke(dataProvider) as BrowseDataProvider);
				HiCache.Max(dataProvider.Name, browseDataProvider);
			}
			return browseDataProvider;
		}

		private static void CreateDefaultCommonProvider()
		{
			Provider defaultProvider = (Provider)HiConfiguration.GetConfig().Providers[BrowseDataProviderName];
			BrowseDataProvider._defaultInstance = (DataProviders.CreateInstance(defaultProvider) as BrowseDataProvider);
		}

		/// <summary>
		/// A null record gives null rather than an exception.
		/// </summary>
		public static ProductNotifyBrowseItem ProductNotifyDataMapper(IDataRecord reader)
		{
			if (reader == null)
			{
				return null;
			}
			ProductNotifyBrowseItem productNotifyBrowseItem = new ProductNotifyBrowseItem();
			// ProductNotifyId, ProductId, Email, ProductName and SalePrice are cast directly, so a
			// DBNull in any of them throws InvalidCastException.
			productNotifyBrowseItem.ProductNotifyId = (int)reader["ProductNotifyId"];
			productNotifyBrowseItem.ProductId = (int)reader["ProductId"];
			productNotifyBrowseItem.Email = (string)reader["Email"];
			productNotifyBrowseItem.ProductName = (string)reader["ProductName"];
			productNotifyBrowseItem.SalePrice = (decimal)reader["SalePrice"];
			// Nullable columns are copied only when not DBNull; otherwise the property keeps its
			// default value.
			if (reader["MarketPrice"] != System.DBNull.Value)
			{
				productNotifyBrowseItem.MarketPrice = (decimal?)reader["MarketPrice"];
			}
			if (reader["ShortDescription"] != System.DBNull.Value)
			{
				productNotifyBrowseItem.ShortDescription = (string)reader["ShortDescription"];
			}
			if (reader["ThumbnailsUrl"] != System.DBNull.Value)
			{
				productNotifyBrowseItem.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
			}
			if (reader["Stock"] != System.DBNull.Value)
			{
				// Example: a row whose Stock is DBNull leaves Stock unassigned, while a row with
				// Stock 12 sets it to 12.
				productNotifyBrowseItem.Stock = new int?((int)reader["Stock"]);
			}
			return productNotifyBrowseItem;
		}
	}
}
