/*
 * Reads and writes product prices through an Enterprise Library Database object that is created
 * once for each provider instance. Paged lookups send page settings and a filter clause built by
 * SqlGenerator to stored procedures. They copy the first result set into a table and, when a count
 * is requested, read the total from the next result set. Bulk price changes update a category and
 * its descendant categories, then count the products left with a negative price, and report false
 * when any remain. The optional dbTran lets these writes join a caller's transaction. Price
 * rounding uses the BitMunber site setting, read from HiContext.Current on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Commodities.Data
{
	public class SqlPriceDataProvider : PriceDataProvider
	{
		/// <summary>
		/// Shared by every method; each call builds its own command, so the instance holds no other
		/// state.
		/// </summary>
		private Database database;

		public SqlPriceDataProvider()
		{
			// With no name, CreateDatabase uses the default database from configuration.
			this.database = DatabaseFactory.CreateDatabase();
		}

		/// <summary>
		/// Returns one page of products with their prices for rankId. Data holds the first result
		/// set. TotalRecords is set only when query.Page.IsCount is true and the procedure returns
		/// a second result set; otherwise it keeps DbQueryResult's default.
		/// </summary>
		public override DbQueryResult GetProductPriceSettings(int rankId, ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductPrices_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			this.database.AddInParameter(storedProcCommand, "RankId", DbType.Int32, rankId);
			// The filter is passed as text in a parameter, and the procedure decides how to apply
			// it.
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductQuery(query));
			using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(reader);
				// NextResult moves past the page rows to the count row, and the total is that
				// row's first column.
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dbQueryResult.TotalRecords = reader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Uses the same paging and count handling as the single-rank overload, but sends both
		/// agnetRankId and rankId to the agent procedure.
		/// </summary>
		public override DbQueryResult GetProductPriceSettings(int agnetRankId, int rankId, ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductPricesForAgent_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			this.database.AddInParameter(storedProcCommand, "AgentRankId", DbType.Int32, agnetRankId);
			this.database.AddInParameter(storedProcCommand, "RankId", DbType.Int32, rankId);
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductQuery(query));
			using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(reader);
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dbQueryResult.TotalRecords = reader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Reuses one command and changes only ProductId and SalePrice for each item. Each item is
		/// a separate call outside any transaction. The result counts calls made, not rows changed,
		/// so an empty list returns 0, and a throwing call leaves earlier items already saved.
		/// </summary>
		public override int SaveProductPriceSettings(int rankId, IList<ProductPriceInfo> priceSettings)
		{
			int result = 0;
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductPrices_Set");
			this.database.AddInParameter(storedProcCommand, "RankId", DbType.Int32, rankId);
			this.database.AddInParameter(storedProcCommand, "ProductId", DbType.Int32);
			this.database.AddInParameter(storedProcCommand, "SalePrice", DbType.Currency);
			foreach (ProductPriceInfo priceSetting in priceSettings)
			{
				// Math.Round on a decimal rounds midpoints to even: with 2 places, 10.125 becomes
				// 10.12 and 10.135 becomes 10.14.
				this.database.SetParameterValue(storedProcCommand, "SalePrice", Math.Round(priceSetting.SalePrice, HiContext.Current.SiteSettings.BitMunber));
				this.database.SetParameterValue(storedProcCommand, "ProductId", priceSetting.ProductId);
				this.database.ExecuteNonQuery(storedProcCommand);
				result++;
			}
			return result;
		}

		/// <summary>
		/// Returns null when no row matches both keys, and uses only the first row when several
		/// match. The casts throw if any of the three columns holds DBNull.
		/// </summary>
		public override CategoryRankPriceInfo GetCategoryRankPrice(int rankId, int categoryId)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_CategoryRankPrice WHERE RankId = @RankId AND CategoryId = @CategoryId");
			this.database.AddInParameter(sqlStringCommand, "RankId", DbType.Int32, rankId);
			this.database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, categoryId);
			CategoryRankPriceInfo result = null;
			using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
			{
				if (reader.Read())
				{
					result = new CategoryRankPriceInfo
					{
						CategoryId = categoryId,
						RankId = rankId,
						PriceType = (string)reader["PriceType"],
						PriceOperations = (string)reader["PriceOperations"],
						PriceValue = (decimal)reader["PriceValue"]
					};
				}
			}
			return result;
		}

		/// <summary>
		/// Uses the same paging pattern as GetProductPriceSettings, applied to price-change records
		/// with the filter from BuildCategoryProductPriceGlobalSetQuery.
		/// </summary>
		public override DbQueryResult PriceChangeLogsGetByQuery(PriceChangeLogQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_CategoryProductPriceGlobalSet_Get");
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildCategoryProductPriceGlobalSetQuery(query));
			using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(reader);
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dbQueryResult.TotalRecords = reader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Returns null when no row has recordId; mapping the row to an object is left to the base
		/// class helper.
		/// </summary>
		public override PriceChangeLogInfo PriceChangeLogGetByRecordId(int recordId)
		{
			PriceChangeLogInfo result = null;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_CategoryProductPriceGlobalSetLog WHERE RecordId =@RecordId");
			this.database.AddInParameter(sqlStringCommand, "RecordId", DbType.Int32, recordId);
			using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
			{
				if (reader.Read())
				{
					result = PriceDataProvider.PopupCategoryProductPriceGlobalSet(reader);
				}
			}
			return result;
		}

		/// <summary>
		/// Stamps the entry with the server's current time. With dbTran, the insert runs on that
		/// transaction. Returns true when at least one row was inserted.
		/// </summary>
		public override bool PriceChangeLogAdd(PriceChangeLogInfo set, DbTransaction dbTran)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_PriceChangeLogs(OperateDate,CategoryId,UserId, PriceRemark,Remark) VALUES(@OperateDate,@CategoryId,@UserId, @PriceRemark, @Remark)");
			this.database.AddInParameter(sqlStringCommand, "OperateDate", DbType.DateTime, DataHelper.GetSafeDateTimeFormat(DateTime.Now));
			this.database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, set.CategoryId);
			this.database.AddInParameter(sqlStringCommand, "UserId", DbType.Int32, set.UserId);
			this.database.AddInParameter(sqlStringCommand, "PriceRemark", DbType.String, set.PriceRemark);
			this.database.AddInParameter(sqlStringCommand, "Remark", DbType.String, set.Remark);
			bool result;
			if (dbTran != null)
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand, dbTran) > 0);
			}
			else
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand) > 0);
			}
			return result;
		}

		/// <summary>
		/// Builds one batch of two statements: an UPDATE of the chosen prices over the category and
		/// its descendants, then a SELECT counting products in that same set whose changed prices
		/// are negative. Returns true only when that count is zero. Each new price is the source
		/// column combined with the value parameter by the chosen operator, rounded to BitMunber
		/// places.
		/// </summary>
		public override bool PriceChange(PriceChangeLogInfo set, DbTransaction dbTran)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Collects one negative-price test for each price being changed, joined with "or"; it
			// stays "(" when no price is given.
			string text = "(";
			stringBuilder.Append("update Lanvoza_products set ");
			if (set.MarketPrice.HasValue)
			{
				// Example: with MarketPriceType "SalePrice", operator "*" and BitMunber 2, this
				// emits MarketPrice=Round([SalePrice]*@MarketPriceValue, 2).
				stringBuilder.AppendFormat("MarketPrice=Round({0}{1}{2}, {3})", new object[]
				{
					SqlPriceDataProvider.QuoteColumn(set.MarketPriceType),
					SqlPriceDataProvider.CheckOperator(set.MarketPriceOperate),
					"@MarketPriceValue",
					HiContext.Current.SiteSettings.BitMunber
				});
				text += " MarketPrice < 0 ";
			}
			if (set.SalePrice.HasValue)
			{
				// The comma and "or" are written only when an earlier price clause was already
				// added.
				if (set.MarketPrice.HasValue)
				{
					stringBuilder.Append(",");
					text += " or ";
				}
				text += " SalePrice < 0 ";
				stringBuilder.AppendFormat("SalePrice=Round({0}{1}{2}, {3})", new object[]
				{
					SqlPriceDataProvider.QuoteColumn(set.SalePriceType),
					SqlPriceDataProvider.CheckOperator(set.SalePriceOperate),
					"@SalePriceValue",
					HiContext.Current.SiteSettings.BitMunber
				});
			}
			if (set.CostPrice.HasValue)
			{
				if (set.MarketPrice.HasValue || set.SalePrice.HasValue)
				{
					stringBuilder.Append(",");
					text += " or ";
				}
				text += " CostPrice < 0 ";
				stringBuilder.AppendFormat("CostPrice=Round({0}{1}{2}, {3})", new object[]
				{
					SqlPriceDataProvider.QuoteColumn(set.CostPriceType),
					SqlPriceDataProvider.CheckOperator(set.CostPriceOperate),
					"@CostPriceValue",
					HiContext.Current.SiteSettings.BitMunber
				});
			}
			// Descendants are rows whose path starts with the category's own Path followed by "|".
			// CategoryId is an int, so formatting it into the text adds only digits.
			stringBuilder.AppendFormat(" where Categoryid ={0} or Categoryid in (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' ) ", set.CategoryId);
			// "0=0" lets every following condition begin with "and".
			stringBuilder.AppendFormat(";select count(productId) as Count from Lanvoza_products where 0=0 ", new object[0]);
			if (text != "(")
			{
				// With market and sale prices set, this adds " and ( MarketPrice < 0  or
				// SalePrice < 0  )".
				stringBuilder.AppendFormat(" and {0} )", text);
			}
			stringBuilder.AppendFormat("and ( Categoryid ={0} or Categoryid in (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' )) ", set.CategoryId);
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(stringBuilder.ToString());
			// Parameters are added only for the prices present, so they match the placeholders
			// written above.
			if (set.MarketPrice.HasValue)
			{
				this.database.AddInParameter(sqlStringCommand, "MarketPriceValue", DbType.Decimal, set.MarketPrice.Value);
			}
			if (set.SalePrice.HasValue)
			{
				this.database.AddInParameter(sqlStringCommand, "SalePriceValue", DbType.Decimal, set.SalePrice.Value);
			}
			if (set.CostPrice.HasValue)
			{
				this.database.AddInParameter(sqlStringCommand, "CostPriceValue", DbType.Decimal, set.CostPrice.Value);
			}
			int negativePriceCount = 0;
			// The UPDATE returns no rows, so the first row read comes from the count query.
			using (IDataReader dataReader = (dbTran != null) ? this.database.ExecuteReader(sqlStringCommand, dbTran) : this.database.ExecuteReader(sqlStringCommand))
			{
				if (dataReader.Read())
				{
					negativePriceCount = (int)dataReader["Count"];
				}
			}
			return negativePriceCount <= 0;
		}

		/// <summary>
		/// Wraps a name in brackets and doubles any "]" so it cannot close the bracket early: "a]b"
		/// becomes "[a]]b]", and null becomes "[]".
		/// </summary>
		private static string QuoteColumn(string name)
		{
			return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Accepts only +, -, * or / after trimming; anything else, including null, throws
		/// ArgumentException. In PriceChange this happens while the SQL text is built, before any
		/// command runs.
		/// </summary>
		private static string CheckOperator(string operate)
		{
			string op = (operate ?? string.Empty).Trim();
			switch (op)
			{
				case "+":
				case "-":
				case "*":
				case "/":
					return op;
				default:
					throw new ArgumentException("Unsupported price operation.", "operate");
			}
		}

		/// <summary>
		/// Runs the reset procedure for categoryId, passed as a string, with BitMunber decimal
		/// places. A first-row Count above zero means failure. Any exception is caught and reported
		/// as false.
		/// </summary>
		public override bool RankPriceChange(int categoryId, DbTransaction dbTran)
		{
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductPrices_ReSet");
			this.database.AddInParameter(storedProcCommand, "CategoryId", DbType.String, categoryId.ToString());
			this.database.AddInParameter(storedProcCommand, "BitNumber", DbType.Int32, HiContext.Current.SiteSettings.BitMunber);
			int negativePriceCount = 0;
			bool result;
			try
			{
				using (IDataReader dataReader = (dbTran != null) ? this.database.ExecuteReader(storedProcCommand, dbTran) : this.database.ExecuteReader(storedProcCommand))
				{
					if (dataReader.Read())
					{
						negativePriceCount = (int)dataReader["Count"];
					}
				}
				// When the procedure returns no row, the count stays 0 and the result is true.
				result = (negativePriceCount <= 0);
			}
			catch
			{
				result = false;
			}
			return result;
		}
	}
}
