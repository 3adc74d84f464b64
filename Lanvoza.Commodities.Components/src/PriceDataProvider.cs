/*
 * Defines the abstract data-access contract for per-rank product prices, category rank prices and
 * price change logs, with one default implementation created from configuration. The static
 * constructor looks up the provider registered under PriceDataProviderName and builds it once;
 * Instance() returns that shared object. Three write operations take a DbTransaction from the
 * caller. PopupCategoryProductPriceGlobalSet maps one price change log row into PriceChangeLogInfo
 * for implementations to reuse.
 */
using System;
using System.Data;

using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Commodities.Components
{
	/// <summary>
	///  provides access to your data layer
	/// </summary>
	public abstract class PriceDataProvider
	{
		/// <summary>
		/// Provider Name registered in configuration file
		/// </summary>
		public const string PriceDataProviderName = "PriceDataProvider";

		/// <summary>
		/// Singleton - the provider instance created from configuration
		/// </summary>
		private static readonly PriceDataProvider _defaultInstance;

		public abstract DbQueryResult GetProductPriceSettings(int rankId, ProductQuery query);

		/// <summary>
		/// This overload takes an agnetRankId ahead of rankId; otherwise its parameters match the
		/// overload above.
		/// </summary>
		public abstract DbQueryResult GetProductPriceSettings(int agnetRankId, int rankId, ProductQuery query);

        public abstract int SaveProductPriceSettings(int rankId, System.Collections.Generic.IList<ProductPriceInfo> priceSettings);



		public abstract CategoryRankPriceInfo GetCategoryRankPrice(int rankId, int categoryId);

		public abstract DbQueryResult PriceChangeLogsGetByQuery(PriceChangeLogQuery query);

		public abstract PriceChangeLogInfo PriceChangeLogGetByRecordId(int recordId);

		/// <summary>
		/// PriceChangeLogAdd, PriceChange and RankPriceChange take the caller's DbTransaction. A
		/// caller can therefore run them against one open transaction and commit or roll them back
		/// together.
		/// </summary>
		public abstract bool PriceChangeLogAdd(PriceChangeLogInfo set, System.Data.Common.DbTransaction dbTran);

		public abstract bool PriceChange(PriceChangeLogInfo set, System.Data.Common.DbTransaction dbTran);



		public abstract bool RankPriceChange(int categoryId, System.Data.Common.DbTransaction dbTran);
		

		#region Static constructor
		/// <summary>
		/// Static constructor
		/// </summary>
		static PriceDataProvider()
		{
			// Runs once, before the first static access. A failure here surfaces as
			// TypeInitializationException on every use of the class.
			HiConfiguration config = HiConfiguration.GetConfig();
			Provider p = (Provider) config.Providers[PriceDataProviderName];

			// The as cast gives null, rather than throwing, if the configured type is not a
			// PriceDataProvider subclass, and Instance() then returns null.
			_defaultInstance = DataProviders.CreateInstance(p) as PriceDataProvider;

		}
		#endregion

		#region Instance Property

		/// <summary>
		/// Allows consumers to obtain a reference to the 
		/// data access provider by calling the default 
		/// data provider's Instance method: 
		/// e.g.
		/// PriceDataProvider pr = PriceDataProvider.Instance()
		/// </summary>
		public static PriceDataProvider Instance()
		{
			return _defaultInstance;
		}
		#endregion

		/// <summary>
		/// 创建商品价格批量变更的实体
		/// </summary>
		/// <param name="reader">IDataRecord的实例</param>
		public static PriceChangeLogInfo PopupCategoryProductPriceGlobalSet(IDataRecord reader)
		{
			// A null record yields null.
			if (reader == null)
				return null;

			PriceChangeLogInfo catagoryProductPriceSet = new PriceChangeLogInfo();
			// RecordId, OperateDate, CategoryId, UserId and Remark are unboxed with no DBNull
			// check, so all five columns must be non-null and of the exact CLR type.
			catagoryProductPriceSet.RecordId = (int)reader["RecordId"];
			catagoryProductPriceSet.OperateDate = (DateTime)reader["OperateDate"];
			catagoryProductPriceSet.CategoryId = (int)reader["CategoryId"];
			catagoryProductPriceSet.UserId = (int)reader["UserId"];
			catagoryProductPriceSet.Remark = (string)reader["Remark"];
			// The three operate columns and the three price columns are optional; a NULL leaves
			// the matching property unset.
			if (reader["MarketPriceOperate"] != DBNull.Value)
			{
				catagoryProductPriceSet.MarketPriceOperate = (string)reader["MarketPriceOperate"];
			}
			if (reader["SalePriceOperate"] != DBNull.Value)
			{
				catagoryProductPriceSet.SalePriceOperate = (string)reader["SalePriceOperate"];
			}
			if (reader["CostPriceOperate"] != DBNull.Value)
			{
				catagoryProductPriceSet.CostPriceOperate = (string)reader["CostPriceOperate"];
			}

			if (reader["MarketPrice"] != DBNull.Value)
			{
				// Prices unbox straight to decimal, so these columns must come back as decimal
				// values rather than float or double.
				catagoryProductPriceSet.MarketPrice = (decimal)reader["MarketPrice"];
			}
			if (reader["SalePrice"] != DBNull.Value)
			{
				catagoryProductPriceSet.SalePrice = (decimal)reader["SalePrice"];
			}
			if (reader["CostPrice"] != DBNull.Value)
			{
				catagoryProductPriceSet.CostPrice = (decimal)reader["CostPrice"];
			}
			return catagoryProductPriceSet;
		}

	}
}
