/*
 * Reads and writes product catalogue data, including rank prices, SKUs, attributes, images,
 * accessories, related products and suppliers, through one Enterprise Library Database object
 * created in the constructor and shared by every method. Writers take an optional DbTransaction
 * and most choose the ExecuteNonQuery overload by whether it is null. Many writers batch several
 * statements into one command text with numbered parameters (@RankId1, @SalePrice1, …), so a
 * delete and its inserts travel in one round trip. Paged readers call stored procedures with
 * PageIndex, PageSize, IsCount and a SqlPopulate string, take the first result set as Data and,
 * when asked, read the total from the next set. UploadProduct inserts a product and calls
 * AddProductPrice inside one transaction, adds SKU, attribute and image rows, and then calls
 * AddKidRankPrice after the transaction ends. ImportProducts feeds each exported row to
 * UploadProduct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Commodities.Data
{
	/// <summary>
	/// SQL implementation of the ProductDataProvider members. Rows are mapped by the base class's
	/// static Populate… helpers, so every SELECT whose rows go through them must return the columns
	/// those helpers read.
	/// </summary>
	public class SqlProductDataProvider : ProductDataProvider
	{
		/// <summary>
		/// Set once in the constructor and never replaced. Each method builds its own DbCommand
		/// from it, so no parameter or command text carries over from one call to the next.
		/// </summary>
		private Database database;

		public SqlProductDataProvider()
		{
			// CreateDatabase with no name returns the default database from the Enterprise Library
			// configuration, so this provider always works against that one connection string.
			this.database = DatabaseFactory.CreateDatabase();
		}

		/// <summary>
		/// Inserts the product through the sp_cc_Product_Create stored procedure and returns the id
		/// it writes to the ProductId output parameter. It always uses the transaction overload,
		/// with no null branch, so it is meant to run inside a caller's transaction. Rank prices,
		/// SKUs and the other child rows are written by the other Add… methods afterwards.
		/// </summary>
		public override int AddProduct(ProductInfo product, DbTransaction dbTran)
		{
			int result;
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_cc_Product_Create");
			this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, product.CategoryId);
			this.database.AddInParameter(dbCommand, "TypeId", DbType.Int32, product.TypeId);
			this.database.AddInParameter(dbCommand, "BrandId", DbType.Int32, product.BrandId);
			this.database.AddInParameter(dbCommand, "SKU", DbType.String, product.SKU);
			this.database.AddInParameter(dbCommand, "SupplierId", DbType.Int32, product.SupplierId);
			this.database.AddInParameter(dbCommand, "ProductName", DbType.String, product.ProductName);
			this.database.AddInParameter(dbCommand, "ShortDescription", DbType.String, product.ShortDescription);
			this.database.AddInParameter(dbCommand, "Unit", DbType.String, product.Unit);
			this.database.AddInParameter(dbCommand, "Weight", DbType.Int32, product.Weight);
			this.database.AddInParameter(dbCommand, "Description", DbType.String, product.Description);
			this.database.AddInParameter(dbCommand, "Title", DbType.String, product.Title);
			this.database.AddInParameter(dbCommand, "Meta_Description", DbType.String, product.Meta_Description);
			this.database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, product.Meta_Keywords);
			this.database.AddInParameter(dbCommand, "ThumbnailsUrl", DbType.String, product.ThumbnailsUrl);
			this.database.AddInParameter(dbCommand, "InFocusImageUrl", DbType.String, product.InFocusImageUrl);
			this.database.AddInParameter(dbCommand, "Recommended", DbType.Boolean, product.Recommended);
			this.database.AddInParameter(dbCommand, "Latest", DbType.Boolean, product.Latest);
			this.database.AddInParameter(dbCommand, "Hotsale", DbType.Boolean, product.Hotsale);
			this.database.AddInParameter(dbCommand, "SpecialOffer", DbType.Boolean, product.SpecialOffer);
			this.database.AddInParameter(dbCommand, "CostPrice", DbType.Currency, product.CostPrice);
			this.database.AddInParameter(dbCommand, "MarketPrice", DbType.Currency, product.MarketPrice);
			this.database.AddInParameter(dbCommand, "Upselling", DbType.Boolean, product.Upselling);
			this.database.AddInParameter(dbCommand, "SalePrice", DbType.Currency, product.SalePrice);
			this.database.AddInParameter(dbCommand, "Stock", DbType.Int32, product.Stock);
			this.database.AddInParameter(dbCommand, "QuantityLimit", DbType.Int32, product.QuantityLimit);
			this.database.AddInParameter(dbCommand, "MinQuantity", DbType.Int32, product.MinQuantity);
			this.database.AddInParameter(dbCommand, "AddedDate", DbType.DateTime, product.AddedDate);
			this.database.AddInParameter(dbCommand, "VistiCounts", DbType.Currency, product.VistiCounts);
			this.database.AddInParameter(dbCommand, "DisplaySequence", DbType.Currency, product.DisplaySequence);
			// Size 4 is the byte width of an Int32. The procedure fills this parameter with the
			// new product's id.
			this.database.AddOutParameter(dbCommand, "ProductId", DbType.Int32, 4);
			this.database.ExecuteNonQuery(dbCommand, dbTran);
			// Output values are only available once the command has executed, which is why the id
			// is read after ExecuteNonQuery and not before.
			result = (int)this.database.GetParameterValue(dbCommand, "ProductId");
            return result;
		}

		/// <summary>
		/// Recomputes the per-rank prices of one product. It reads the pricing rules that apply to
		/// the product's category, derives one price per rank from the product's own prices, and
		/// replaces all of the product's Lanvoza_ProductPrices rows in a single DELETE-then-INSERT
		/// batch. The result is whether any row was affected. For a new product with two rules, 0
		/// rows are deleted and 2 inserted, so it returns true. With no rules and no earlier rows
		/// nothing changes and it returns false, which UploadProduct treats as a failure and rolls
		/// back.
		/// </summary>
		public override bool AddProductPrice(ProductInfo product, DbTransaction dbTran)
		{
			bool result;
			// The first SELECT takes the rules set for this category. The UNION adds the rules of
			// ranks not created by members (IsMemberCreated = 0), but only for ranks that have no
			// category-level rule. A category rule therefore overrides the rank's general rule,
			// and each rank appears at most once. CategoryId is an int, so only digits are
			// formatted into the text.
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("SELECT RankId, PriceType, PriceOperations, PriceValue FROM  Lanvoza_CategoryRankPrice WHERE CategoryId = {0}", product.CategoryId) + " UNION SELECT RankId, PriceType, PriceOperations, PriceValue FROM Lanvoza_UserRanks WHERE IsMemberCreated = 0 " + string.Format(" AND RankId NOT IN (SELECT RankId from  Lanvoza_CategoryRankPrice WHERE CategoryId = {0})", product.CategoryId));
			DataTable dt = null;
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(dataReader);
			}
			// The command starts as the DELETE, and the INSERTs are appended after the loop. Old
			// rows are therefore removed before the new ones go in, and all of it runs in one
			// batch.
			DbCommand replacePricesCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductPrices WHERE ProductId = @ProductId");
			StringBuilder stringBuilder = new StringBuilder();
			// Incremented before use, so parameter names start at 1: the first rule yields
			// @RankId1 and @SalePrice1, the second @RankId2 and @SalePrice2.
			int rowIndex = 0;
			if (dt != null)
			{
				foreach (DataRow dataRow in dt.Rows)
				{
					rowIndex++;
					int rankId = (int)dataRow["RankId"];
					string priceType = (string)dataRow["PriceType"];
					string operation = (string)dataRow["PriceOperations"];
					decimal priceValue = (decimal)dataRow["PriceValue"];
					// Stays null when the rule's PriceType is unrecognised, or when the product
					// has no CostPrice or MarketPrice for a rule based on it. An INSERT is still
					// emitted for that rank, and it writes a null SalePrice.
					decimal? price = default(decimal?);
					if (priceType == "CostPrice" && product.CostPrice.HasValue)
					{
						price = new decimal?(this.ApplyPriceOperation(product.CostPrice.Value, priceValue, operation));
					}
					else if (priceType == "MarketPrice" && product.MarketPrice.HasValue)
					{
						price = new decimal?(this.ApplyPriceOperation(product.MarketPrice.Value, priceValue, operation));
					}
					else if (priceType == "SalePrice")
					{
						// SalePrice is not nullable on the product, so a SalePrice rule always
						// yields a price. Example: SalePrice 100 with a "*" rule of 0.9 gives 90.
						price = new decimal?(this.ApplyPriceOperation(product.SalePrice, priceValue, operation));
					}
					// This statement names the @RankIdN and @SalePriceN parameters added below for
					// the same rowIndex, so the text and its parameters stay paired by number.
					stringBuilder.Append(" INSERT INTO Lanvoza_ProductPrices (RankId, ProductId, SalePrice) VALUES (@RankId").Append(rowIndex).Append(", @ProductId, @SalePrice").Append(rowIndex).Append(")");
					if (price.HasValue)
					{
						// Math.Round(decimal, int) rounds halves to even. With BitMunber 2, 12.345
						// becomes 12.34 and 12.355 becomes 12.36. Null prices are left unrounded.
						price = new decimal?(Math.Round(price.Value, HiContext.Current.SiteSettings.BitMunber));
					}
					this.database.AddInParameter(replacePricesCommand, "RankId" + rowIndex, DbType.Int32, rankId);
					this.database.AddInParameter(replacePricesCommand, "SalePrice" + rowIndex, DbType.Currency, price);
				}
			}
            // Added once and shared by the DELETE and every INSERT in the batch.
            this.database.AddInParameter(replacePricesCommand, "ProductId", DbType.Int32, product.ProductId);
			// Appended with += so the DELETE stays at the front of the text.
			replacePricesCommand.CommandText += stringBuilder.ToString();
			// With no transaction the batch runs on its own connection. Otherwise it joins the
			// caller's transaction, as UploadProduct requires, so a later rollback also undoes
			// these prices.
			if (dbTran == null)
			{
				result = (this.database.ExecuteNonQuery(replacePricesCommand) > 0);
			}
			else
			{
				result = (this.database.ExecuteNonQuery(replacePricesCommand, dbTran) > 0);
			}
			return result;
		}

		/// <summary>
		/// Adds price rows for ranks created by members (IsMemberCreated = 1). For each such rank,
		/// the rule can be based on the price the rank's creator would pay for this product,
		/// instead of the product's CostPrice. It returns false when no such rank exists. Otherwise
		/// it returns whether the INSERT batch affected any row. It runs without a transaction.
		/// </summary>
		public override bool AddKidRankPrice(ProductInfo product)
		{
		    // The correlated subquery finds the rank of the rank's CreatorUserId in
		    // Lanvoza_UserProfile and that rank's price row for this product. ISNULL falls back to
		    // the product's own SalePrice when the creator's rank has no row. The result is
		    // returned as the CareatorProductPrice column. ProductId is an int appended to the
		    // text.
		    DbCommand sqlStringCommand =
		        this.database.GetSqlStringCommand(
		            "SELECT RankId, PriceType, PriceOperations, PriceValue, IsMemberCreated, CreatorUserId, (SELECT ISNULL(pp.SalePrice, p.SalePrice) AS RankPrice FROM Lanvoza_Products p left join Lanvoza_ProductPrices pp ON p.ProductId = pp.ProductId AND pp.RankId IN (SELECT UserRank FROM Lanvoza_UserProfile WHERE UserId = CreatorUserId) WHERE p.ProductId = " +
		            product.ProductId + ") AS CareatorProductPrice FROM Lanvoza_UserRanks WHERE IsMemberCreated = 1");
		    DataTable table = null;
		    using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
		    {
		        table = DataHelper.ConverDataReaderToDataTable(reader);
		    }
		    if (((table == null) || (table.Rows.Count == 0)))
		    {
		        return false;
		    }
		    DbCommand command = this.database.GetSqlStringCommand(" ");
		    StringBuilder builder = new StringBuilder();
		    // Numbered from 1, the same way AddProductPrice numbers its parameters, so @RankId1
		    // and @SalePrice1 belong to the first rank.
		    int rowIndex = 0;
		    foreach (DataRow row in table.Rows)
		    {
		        rowIndex++;
		        int rankId = (int) row["RankId"];
		        string priceType = (string) row["PriceType"];
		        string operation = (string) row["PriceOperations"];
		        decimal priceValue = (decimal) row["PriceValue"];
		        decimal? price = null;
		        // A CostPrice rule here is applied to the creator's price. Example: the creator's
		        // rank price is 80 and the rule is "+" 5, so this rank gets 85.
		        if ((priceType == "CostPrice"))
		        {
		            price = new decimal?(this.ApplyPriceOperation((decimal) row["CareatorProductPrice"], priceValue, operation));
		        }
		        else if ((priceType == "MarketPrice"))
		        {
		            // A MarketPrice rule on a product without a MarketPrice leaves price null, and
		            // the rank's row is inserted with a null SalePrice.
		            decimal? marketPrice = product.MarketPrice;
		            if (marketPrice.HasValue)
		            {
		                price = new decimal?(this.ApplyPriceOperation(product.MarketPrice.Value, priceValue, operation));
		            }
		        }
		        else if ((priceType == "SalePrice"))
		        {
		            price = new decimal?(this.ApplyPriceOperation(product.SalePrice, priceValue, operation));
		        }
		        // Only INSERTs are built. Nothing in this method removes rows these ranks already
		        // have for the product.
		        builder.Append(" INSERT INTO Lanvoza_ProductPrices (RankId, ProductId, SalePrice) VALUES (@RankId").Append(
		            rowIndex).Append(", @ProductId, @SalePrice").Append(rowIndex).Append(")");
		        this.database.AddInParameter(command, ("RankId" + rowIndex), DbType.Int32, rankId);
		        this.database.AddInParameter(command, ("SalePrice" + rowIndex), DbType.Currency, price);
		    }
		    this.database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);
		    command.CommandText = builder.ToString();
		    // Unlike AddProductPrice, the prices are not rounded to BitMunber, and the batch runs
		    // outside any transaction.
		    return (this.database.ExecuteNonQuery(command) > 0);
		}

        /// <summary>
        /// Applies one pricing rule to a base price. Examples with price 100 and value 20: "+"
        /// gives 120, "-" 80, "*" 2000, "/" 5. The operator must match one of the four strings
        /// exactly. Any other operator returns 0, and so does "/" with a value of 0.
        /// </summary>
        private decimal ApplyPriceOperation(decimal price,decimal  value,string operation)
        {
            decimal result = 0;
            switch (operation)
            {
                case "+":
                    result = price + value;
                    break;
                case "-":
                    result = price - value;
                    break;
                case "*":
                    result = price * value;
                    break;
                case "/":
                    // Guards against DivideByZeroException, which decimal division throws. A zero
                    // divisor leaves result at its initial 0.
                    if (value != 0)
                    {
                        result = price / value;
                    }
                    break;
                default:
                    break;

            }
            return result;
        }
        
		/// <summary>
		/// Inserts one Lanvoza_SKUs row per item in skus for productId. All rows use one prepared
		/// command, so a call with 3 items runs 3 INSERTs. An empty collection inserts nothing and
		/// returns true.
		/// </summary>
		public override bool AddProductSKUs(int productId, SKUItemCollection skus, DbTransaction dbTran)
		{
			bool result;
			// Parameters are declared without values and filled in for each item. The same
			// DbCommand object is then executed repeatedly with new values.
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_SKUs(SKU, ProductId, Stock, Price, AttributeNames, AttributeValues)VALUES (@SKU, @ProductId, @Stock, @Price, @AttributeNames, @AttributeValues)");
			this.database.AddInParameter(sqlStringCommand, "SKU", DbType.String);
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32);
			this.database.AddInParameter(sqlStringCommand, "Stock", DbType.Int32);
			this.database.AddInParameter(sqlStringCommand, "Price", DbType.Currency);
			this.database.AddInParameter(sqlStringCommand, "AttributeNames", DbType.String);
			this.database.AddInParameter(sqlStringCommand, "AttributeValues", DbType.String);
			try
			{
				// Set once, since every SKU belongs to the same product.
				this.database.SetParameterValue(sqlStringCommand, "ProductId", productId);
				foreach (SKUItem sku in skus)
				{
					this.database.SetParameterValue(sqlStringCommand, "SKU", sku.SKU);
					this.database.SetParameterValue(sqlStringCommand, "Stock", sku.Stock);
					this.database.SetParameterValue(sqlStringCommand, "Price", sku.Price);
					// ToNameString and ToValueString supply the strings stored in AttributeNames
					// and AttributeValues. GetProductDetails later keeps only SKUs where both
					// strings are non-empty.
					this.database.SetParameterValue(sqlStringCommand, "AttributeNames", sku.ToNameString());
					this.database.SetParameterValue(sqlStringCommand, "AttributeValues", sku.ToValueString());
					this.database.ExecuteNonQuery(sqlStringCommand, dbTran);
				}
				result = true;
			}
			catch
			{
				// Any exception becomes false. Rows inserted before the failure are only undone if
				// the caller rolls back dbTran.
				result = false;
			}
			return result;
		}

		public override bool ExitsSKUs(SKUItemCollection skus, DbTransaction dbTran)
		{
			bool result;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(" ");
			string inList = "(";
			int skuIndex = 0;
			foreach (SKUItem sku in skus)
			{
				// Numbering starts at 0 here. With two items the text grows to "(@SKU0,@SKU1,".
				inList = inList + "@SKU" + skuIndex + ",";
				this.database.AddInParameter(sqlStringCommand, "SKU" + skuIndex, DbType.String, sku.SKU);
				skuIndex++;
			}
			// The list is still just "(" when the collection is empty. That case returns false
			// without querying, so an empty set never counts as existing.
			if (inList.Length < 2)
			{
				result = false;
			}
			else
			{
				// Drops the trailing comma and closes the list: "(@SKU0,@SKU1," becomes
				// "(@SKU0,@SKU1)".
				inList = inList.Substring(0, inList.Length - 1) + ")";
				sqlStringCommand.CommandText = "SELECT COUNT(*) FROM Lanvoza_SKUs WHERE SKU IN " + inList;
				object existingCount;
				if (dbTran == null)
				{
					existingCount = this.database.ExecuteScalar(sqlStringCommand);
				}
				else
				{
					existingCount = this.database.ExecuteScalar(sqlStringCommand, dbTran);
				}
				// COUNT(*) comes back as an int, so the cast holds. A null scalar is treated as
				// existing, so the method leans toward true when the count cannot be read.
				result = (existingCount == null || (int)existingCount > 0);
			}
			return result;
		}

		/// <summary>
		/// Removes every SKU row of the product. It returns true whenever the statement runs, even
		/// if no row matched, and false only when an exception is thrown and swallowed.
		/// </summary>
		public override bool DeleteProductSKUS(int productId, DbTransaction dbTran)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_SKUs WHERE ProductId = @ProductId");
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			bool result;
			try
			{
				if (dbTran == null)
				{
					this.database.ExecuteNonQuery(sqlStringCommand);
				}
				else
				{
					this.database.ExecuteNonQuery(sqlStringCommand, dbTran);
				}
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Replaces all attribute values of a product. One batch deletes every existing
		/// Lanvoza_ProductAttributes row for productId and inserts one row per attribute with a
		/// non-empty ValueStr. The product and attribute ids are ints formatted into the text,
		/// while each value string is a parameter.
		/// </summary>
		public override bool AddProductAttributes(int productId, IList<AttributeValueInfo> attributes, DbTransaction dbTran)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("DELETE FROM Lanvoza_ProductAttributes WHERE ProductId = {0}", productId);
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(" ");
			int attributeCount = 0;
			foreach (AttributeValueInfo attributeValue in attributes)
			{
				// Null or empty values are skipped, so clearing a value in the list removes that
				// attribute from the product.
				if (!string.IsNullOrEmpty(attributeValue.ValueStr))
				{
					// Counts only kept attributes, so the parameter numbers stay contiguous:
					// @ValueStr1, @ValueStr2, … even when attributes in between were skipped.
					attributeCount++;
					stringBuilder.AppendFormat(" INSERT INTO Lanvoza_ProductAttributes (ProductId, AttributeId, ValueStr) VALUES ({0}, {1}, @ValueStr{2})", productId, attributeValue.AttributeId, attributeCount);
					this.database.AddInParameter(sqlStringCommand, "ValueStr" + attributeCount, DbType.String, attributeValue.ValueStr);
				}
			}
			bool result;
			// With nothing to insert, only the DELETE runs, and the result is true whether or not
			// any row was removed. Otherwise the result is whether the batch affected any row,
			// which succeeding inserts guarantee.
			if (attributeCount == 0)
			{
				sqlStringCommand.CommandText = stringBuilder.ToString();
				if (dbTran == null)
				{
					this.database.ExecuteNonQuery(sqlStringCommand);
				}
				else
				{
					this.database.ExecuteNonQuery(sqlStringCommand, dbTran);
				}
				result = true;
			}
			else
			{
				sqlStringCommand.CommandText = stringBuilder.ToString();
				if (dbTran == null)
				{
					result = (this.database.ExecuteNonQuery(sqlStringCommand) > 0);
				}
				else
				{
					result = (this.database.ExecuteNonQuery(sqlStringCommand, dbTran) > 0);
				}
			}
			return result;
		}

		public override bool AddProductImanges(int productId, ArrayList images, DbTransaction dbTran)
		{
			StringBuilder stringBuilder = new StringBuilder();
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(" ");
			int rowIndex = 0;
			foreach (string imageUrl in images)
			{
				rowIndex++;
				stringBuilder.AppendFormat(" INSERT INTO Lanvoza_ProductImages (ProductId, ImageUrl) VALUES ({0}, @ImageUrl{1})", productId, rowIndex);
				this.database.AddInParameter(sqlStringCommand, "ImageUrl" + rowIndex, DbType.String, imageUrl);
			}
			sqlStringCommand.CommandText = stringBuilder.ToString();
			bool result;
			if (dbTran == null)
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand) > 0);
			}
			else
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand, dbTran) > 0);
			}
			return result;
		}

		/// <summary>
		/// Links accessories to a product. For each accessory, the batch first deletes any existing
		/// row with the same ProductId and ProductAccessoriesSKU and then inserts it again, so
		/// passing an accessory that is already linked replaces its row instead of duplicating it.
		/// </summary>
		public override bool AddProductAccessories(int productId, IList<ProductAccessoriesInfo> accessories, DbTransaction dbTran)
		{
			StringBuilder stringBuilder = new StringBuilder();
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(" ");
			int rowIndex = 0;
			foreach (ProductAccessoriesInfo accessory in accessories)
			{
				rowIndex++;
				// {0} is the product id, {1} the accessory id and {2} the row number. The {2}
				// placeholder appears twice, so the DELETE and the INSERT share the same
				// @ProductAccessoriesSKUn parameter.
				stringBuilder.AppendFormat(" DELETE FROM Lanvoza_ProductAccessories WHERE ProductId = {0} AND ProductAccessoriesSKU = @ProductAccessoriesSKU{2} INSERT INTO Lanvoza_ProductAccessories (ProductId, ProductAccessoriesId, ProductAccessoriesSKU) VALUES ({0}, {1}, @ProductAccessoriesSKU{2})", new object[]
				{
					productId,
					accessory.ProductAccessoriesId,
					rowIndex
				});
				this.database.AddInParameter(sqlStringCommand, "ProductAccessoriesSKU" + rowIndex, DbType.String, accessory.ProductAccessoriesSKU);
			}
			sqlStringCommand.CommandText = stringBuilder.ToString();
			bool result;
			if (dbTran == null)
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand) > 0);
			}
			else
			{
				result = (this.database.ExecuteNonQuery(sqlStringCommand, dbTran) > 0);
			}
			return result;
		}

		/// <summary>
		/// Links related products with the same delete-then-insert pair for each id, so repeating a
		/// relation keeps only one row. All values are ints formatted into the text, so the command
		/// has no parameters.
		/// </summary>
		public override bool AddRelatedProduct(int productId, IList<int> relatedProducts, DbTransaction dbTran)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (int relatedProductId in relatedProducts)
			{
				stringBuilder.AppendFormat(" DELETE FROM Lanvoza_RelatedProducts WHERE ProductId = {0} AND RelatedProductId = {1} INSERT INTO Lanvoza_RelatedProducts (ProductId, RelatedProductId) VALUES ({0}, {1})", productId, relatedProductId);
			}
			bool result;
			if (dbTran == null)
			{
				result = (this.database.ExecuteNonQuery(this.database.GetSqlStringCommand(stringBuilder.ToString())) > 0);
			}
			else
			{
				result = (this.database.ExecuteNonQuery(this.database.GetSqlStringCommand(stringBuilder.ToString()), dbTran) > 0);
			}
			return result;
		}

		/// <summary>
		/// Returns the highest DisplaySequence in Lanvoza_Products, or 0 when the table is empty.
		/// The cast requires the column to come back as an int.
		/// </summary>
		public override int GetMaxSequence()
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT MAX(DisplaySequence) FROM Lanvoza_Products");
			object maxSequence = this.database.ExecuteScalar(sqlStringCommand);
			int result;
			// MAX over no rows yields NULL, which ExecuteScalar returns as DBNull.Value. An empty
			// catalogue therefore gives 0.
			if (maxSequence != DBNull.Value)
			{
				result = (int)maxSequence;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Pages through products using sp_Products_Get. The filter text comes from
		/// SqlGenerator.BuildUnclassifiedProductBrowseQuery and is passed as SqlPopulate.
		/// </summary>
		public override DbQueryResult GetUnclassifiedProducts(ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_Products_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// The CategoryId parameter is only sent when the query has one.
			if (query.CategoryId.HasValue)
			{
				this.database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, query.CategoryId.Value);
			}
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildUnclassifiedProductBrowseQuery(query));
            using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				// The total is read only when the caller asked for it and the procedure returned a
				// second result set. Otherwise TotalRecords keeps its default.
				if (query.Page.IsCount && dataReader.NextResult())
				{
					// The return value of Read is not checked, so the count set must contain a row
					// before GetInt32(0) reads it.
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		public override bool UpdateProductCategory(int productId, int newCategoryId)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Products SET CategoryId = @CategoryId WHERE ProductId = @ProductId");
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			this.database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, newCategoryId);
			// True only when exactly one row was updated, so an unknown productId gives false.
			return this.database.ExecuteNonQuery(sqlStringCommand) == 1;
		}

		/// <summary>
		/// Loads a product by id. With includeExtra, it also fills the product's SKUs, attribute
		/// values, image URLs, accessory SKUs and related product ids from five more SELECTs in the
		/// same batch. Returns null when no product row exists.
		/// </summary>
		public override ProductInfo GetProductDetails(int productId, bool includeExtra)
		{
			ProductInfo result = null;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Products WHERE ProductId = @ProductId");
			if (includeExtra)
			{
				// Only SKUs with non-empty AttributeNames and AttributeValues are loaded. The
				// default SKU that UploadProduct writes with empty strings is therefore left out
				// of result.SKUs.
				sqlStringCommand.CommandText += " SELECT * FROM Lanvoza_SKUs WHERE ProductId = @ProductId AND AttributeNames IS NOT NULL AND AttributeValues IS NOT NULL AND len(AttributeNames)> 0 AND len(AttributeValues) > 0";
				sqlStringCommand.CommandText += " SELECT * FROM Lanvoza_ProductAttributes WHERE ProductId = @ProductId";
				sqlStringCommand.CommandText += " SELECT * FROM Lanvoza_ProductImages WHERE ProductId = @ProductId";
				sqlStringCommand.CommandText += " SELECT * FROM Lanvoza_ProductAccessories WHERE ProductId = @ProductId";
				sqlStringCommand.CommandText += " SELECT * FROM Lanvoza_RelatedProducts WHERE ProductId = @ProductId";
			}
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			// Result sets arrive in the order the SELECTs were appended. Each NextResult below
			// moves to the next set, so adding or reordering a SELECT above requires the same
			// change in the reads.
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				if (dataReader.Read())
				{
					result = ProductDataProvider.PopulateProductFromDataReader(dataReader);
				}
				if (includeExtra)
				{
					if (dataReader.NextResult())
					{
						while (dataReader.Read())
						{
							result.SKUs.Add(ProductDataProvider.PopulateSKUFromReader(dataReader));
						}
					}
					if (dataReader.NextResult())
					{
						while (dataReader.Read())
						{
							result.Attributes.Add(ProductDataProvider.PopulateAttributeValueFromDataReader(dataReader));
						}
					}
					if (dataReader.NextResult())
					{
						while (dataReader.Read())
						{
							result.Images.Add((string)dataReader["ImageUrl"]);
						}
					}
					if (dataReader.NextResult())
					{
						while (dataReader.Read())
						{
							result.AccessoriesSKUs.Add((string)dataReader["ProductAccessoriesSKU"]);
						}
					}
					if (dataReader.NextResult())
					{
						while (dataReader.Read())
						{
							result.RelatedProducts.Add((int)dataReader["RelatedProductId"]);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the image URLs of one product in the order the reader yields them. The list is
		/// empty when the product has none.
		/// </summary>
		public override IList<string> GetProductImages(int productId)
		{
			IList<string> list = new List<string>();
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT ImageUrl FROM Lanvoza_ProductImages  WHERE ProductId = @ProductId ");
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				while (dataReader.Read())
				{
					list.Add((string)dataReader["ImageUrl"]);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the image URLs of several products as one flat ArrayList, without saying which
		/// URL belongs to which product. Ids are ints joined into an IN list. Example: [5, 7] gives
		/// "(5,7," and then "(5,7)".
		/// </summary>
		public override ArrayList GetProductImages(IList<int> productIdList)
		{
			ArrayList list = new ArrayList();
			string inList = "(";
			foreach (int productId in productIdList)
			{
				inList = inList + productId + ",";
			}
			ArrayList result;
			// An empty id list leaves inList as "(", and the method returns the empty list without
			// querying.
			if (inList.Length <= 1)
			{
				result = list;
			}
			else
			{
				inList = inList.Substring(0, inList.Length - 1) + ")";
				string commandText = "SELECT * FROM Lanvoza_ProductImages WHERE ProductId IN " + inList;
				DbCommand sqlStringCommand = this.database.GetSqlStringCommand(commandText);
				using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
				{
					while (dataReader.Read())
					{
						list.Add((string)dataReader["ImageUrl"]);
					}
				}
				result = list;
			}
			return result;
		}

		/// <summary>
		/// Pages through products with sp_cc_Products_Get. The filter comes from
		/// SqlGenerator.BuildProductQuery, and the total is read the same way as in
		/// GetUnclassifiedProducts.
		/// </summary>
		public override DbQueryResult GetProducts(ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_Products_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductQuery(query));

            using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				if (query.Page.IsCount && dataReader.NextResult())
				{
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Same paging pattern as GetProducts(ProductQuery), but with sp_cc_ProductSKUs_Get and the
		/// filter from SqlGenerator.BuildProductSKUQuery.
		/// </summary>
		public override DbQueryResult GetProductSkus(ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductSKUs_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductSKUQuery(query));
            using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				if (query.Page.IsCount && dataReader.NextResult())
				{
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Returns the products of a category and of every category whose Path contains the id
		/// between commas. Example: for id 12, a category with Path "1,12,30," matches, but one
		/// with "1,120," does not.
		/// </summary>
		public override IList<ProductInfo> GetProducts(int categoryId)
		{
			IList<ProductInfo> list = new List<ProductInfo>();
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand($"SELECT * FROM Lanvoza_Products WHERE Categoryid ={categoryId} OR CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE [Path] LIKE '%,{categoryId},%') ");
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				while (dataReader.Read())
				{
					list.Add(ProductDataProvider.PopulateProductFromDataReader(dataReader));
				}
			}
			return list;
		}

		/// <summary>
		/// Loads the products with the given ids through an IN list of ints. An empty list returns
		/// an empty result without querying.
		/// </summary>
		public override IList<ProductInfo> GetProducts(IList<int> productIds)
		{
			IList<ProductInfo> list = new List<ProductInfo>();
			string inList = "(";
			foreach (int productId in productIds)
			{
				inList = inList + productId + ",";
			}
			IList<ProductInfo> result;
			if (inList.Length <= 1)
			{
				result = list;
			}
			else
			{
				inList = inList.Substring(0, inList.Length - 1) + ")";
				string commandText = "SELECT * FROM Lanvoza_Products WHERE ProductId IN " + inList;
				DbCommand sqlStringCommand = this.database.GetSqlStringCommand(commandText);
				using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
				{
					while (dataReader.Read())
					{
						list.Add(ProductDataProvider.PopulateProductFromDataReader(dataReader));
					}
				}
				result = list;
			}
			return result;
		}


		/// <summary>
		/// Sends the ids as one comma-separated string, such as "3,8,15" with no parentheses, to
		/// sp_cc_ProductVistied_Get, together with the current user's UserRank. Returns null, not
		/// an empty table, when no ids are given.
		/// </summary>
		public override DataTable GetVistiedProducts(IList<int> productIds)
		{
			DataTable dataTable = null;
            string productIdsStr = string.Empty;
			foreach (int productId in productIds)
            {
                productIdsStr = productIdsStr + productId + ",";
            }
			// With no ids the string is empty (length 0), and the method stops here. A single id
			// such as "5," has length 2 and passes.
			if (productIdsStr.Length <= 1)
			{
				return dataTable;
            }
            // Removes only the trailing comma: "3,8,15," becomes "3,8,15".
            productIdsStr = productIdsStr.Substring(0, productIdsStr.Length - 1);
		    DbCommand commandWrapper = this.database.GetStoredProcCommand("sp_cc_ProductVistied_Get");
            this.database.AddInParameter(commandWrapper, "UserRank", DbType.Int32, HiContext.Current.User.UserRank);
		    this.database.AddInParameter(commandWrapper, "ProductIds", DbType.String, productIdsStr);
            using (IDataReader reader = this.database.ExecuteReader(commandWrapper))
            {
                dataTable = DataHelper.ConverDataReaderToDataTable(reader);
            }
			return dataTable;
		}

		public override DataTable GetProducts(IList<string> skus)
		{
			DataTable dataTable = null;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(" ");
			string inList = "(";
			int skuIndex = 0;
			foreach (string sku in skus)
			{
				inList = inList + "@SKU" + skuIndex + ",";
				this.database.AddInParameter(sqlStringCommand, "SKU" + skuIndex, DbType.String, sku);
				skuIndex++;
			}
			DataTable result;
			if (inList.Length <= 1)
			{
				result = dataTable;
			}
			else
			{
				inList = inList.Substring(0, inList.Length - 1) + ")";
                // RealPrice adds the SKU's Price to the product's SalePrice, counting a null SKU
                // Price as 0. Example: SalePrice 50 and SKU Price 5 give 55. The default SKU that
                // UploadProduct writes has Price 0, so its RealPrice equals SalePrice. The filter
                // on s.SKU keeps only rows that have a matching SKU.
                string commandText = "SELECT s.SKU AS RealSKU, s.Stock AS RealStock, ISNULL(s.Price,0) + p.SalePrice AS RealPrice, s.AttributeValues, p.* FROM Lanvoza_Products p left join Lanvoza_SKUs s on p.ProductId = s.ProductId WHERE s.SKU IN " + inList;
				sqlStringCommand.CommandText = commandText;
				using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
				{
					dataTable = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
				result = dataTable;
			}
			return result;
		}

		/// <summary>
		/// Runs the query text from SqlGenerator.BuildProductQuery directly and collects its
		/// ProductId column, so that text must return a ProductId column of type int.
		/// </summary>
		public override IList<int> GetProductIds(ProductQuery query)
		{
			IList<int> list = new List<int>();
            DbCommand sqlStringCommand = this.database.GetSqlStringCommand(SqlGenerator.BuildProductQuery(query));
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				while (dataReader.Read())
				{
					list.Add((int)dataReader["ProductId"]);
				}
			}
			return list;
		}

		/// <summary>
		/// Same paging pattern, with sp_cd_SKUProducts_Get and the filter from
		/// BuildProductSKUQuery. It also passes the current user's UserId.
		/// </summary>
		public override DbQueryResult GetSKUProducts(ProductQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cd_SKUProducts_Get");
			this.database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductSKUQuery(query));
            using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				if (query.Page.IsCount && dataReader.NextResult())
				{
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

        /// <summary>
        /// Pages through group buys with sp_cc_GroupBuyProducts_Get. The query argument only
        /// supplies the paging settings.
        /// </summary>
        public override DbQueryResult GetGroupByProductList(ProductBrowseQuery query)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_GroupBuyProducts_Get");
            DbQueryResult result = new DbQueryResult();
		    // Selects group buys that end after now, have Status 1 ({1} inserts the literal 1) and
		    // belong to products on sale (Upselling = 1). DateTime.Now is formatted with the
		    // current culture into a quoted literal, so the server must be able to read that
		    // format.
		    string sqlPopulate =
                $"SELECT GroupBuyId,ProductId,Price,Count,EndDate FROM Lanvoza_GroupBuy WHERE EndDate>'{DateTime.Now}' AND Status={1} AND ProductId IN(SELECT ProductId FROM Lanvoza_Products WHERE Upselling=1) ORDER BY DisplaySequence DESC";
		    this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
		    this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
		    this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
		    this.database.AddInParameter(storedProcCommand, "sqlPopulate", DbType.String, sqlPopulate);
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    result.TotalRecords = reader.GetInt32(0);
                }
            }
            return result;


        }

        /// <summary>
        /// Same paging pattern with sp_ca_CountDowns_Search. It selects only the CountDownId of
        /// countdowns that have not ended and whose product is on sale.
        /// </summary>
        public override DbQueryResult GetCountDownProductList(ProductBrowseQuery query)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_ca_CountDowns_Search");
            DbQueryResult result = new DbQueryResult();
            string sqlPopulate = $"SELECT CountDownId FROM Lanvoza_CountDown WHERE EndDate>'{DateTime.Now}'  AND ProductId IN(SELECT ProductId FROM Lanvoza_Products WHERE Upselling=1) ORDER BY DisplaySequence DESC";
            this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.database.AddInParameter(storedProcCommand, "sqlPopulate", DbType.String, sqlPopulate);
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    result.TotalRecords = reader.GetInt32(0);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first MaxNum rows of vw_Lanvoza_CountDown that have not ended and whose
        /// product is on sale. There is no paging, and TotalRecords is never set.
        /// </summary>
        public override DbQueryResult GetDefaultCountDownProductList(SubjectListQuery query)
        {
            StringBuilder StrSql = new StringBuilder();
            DbQueryResult result = new DbQueryResult();
            StrSql.AppendFormat("SELECT TOP {0}  *  FROM vw_Lanvoza_CountDown WHERE  EndDate>'{1}' AND ProductId IN(SELECT ProductId FROM Lanvoza_Products WHERE Upselling=1) ",query.MaxNum,DateTime.Now);
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                // SortBy and SortOrder are passed through DataHelper.CleanSearchString before they
                // are placed in the ORDER BY. Without SortBy, no order is given.
                StrSql.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
            }

            DbCommand cmd = this.database.GetSqlStringCommand(StrSql.ToString());
            using (IDataReader reader = this.database.ExecuteReader(cmd))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return result;
        }

        /// <summary>
        /// Returns the first MaxNum active group buys with Status 1 joined to their products.
        /// SalePrice is returned as OldPrice next to the group-buy columns. Sorting is handled as
        /// in GetDefaultCountDownProductList.
        /// </summary>
        public override DbQueryResult GetDefaultGroupBuyProductList(SubjectListQuery query)
        {
            StringBuilder StrSql = new StringBuilder();
            DbQueryResult result = new DbQueryResult();
            StrSql.AppendFormat("SELECT TOP {0}  G.*,ThumbnailsUrl,ProductName,SalePrice as OldPrice  FROM Lanvoza_GroupBuy G,Lanvoza_Products P WHERE  EndDate>'{1}' AND G.ProductId IN(SELECT ProductId FROM Lanvoza_Products WHERE Upselling=1) AND Status={2} AND G.ProductId=P.ProductId ", query.MaxNum, DateTime.Now,1);
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                StrSql.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
            }

            DbCommand cmd = this.database.GetSqlStringCommand(StrSql.ToString());
            using (IDataReader reader = this.database.ExecuteReader(cmd))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return result;
        }

        /// <summary>
        /// Sends one supplier to sp_cc_Supplier_CreateUpdateDelete, with the action passed as its
        /// integer value. Returns whether any row was affected.
        /// </summary>
        public override bool CreateUpdateDeleteSupplier(SupplierInfo supplier, DataProviderAction action)
		{
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_Supplier_CreateUpdateDelete");
			this.database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int)action);
			// On Create there is no id yet, so SupplierId is only sent for Update and Delete.
			if (action != DataProviderAction.Create)
			{
				this.database.AddInParameter(storedProcCommand, "SupplierId", DbType.Int32, supplier.SupplierId);
			}
			// A Delete sends only Action and SupplierId. The other fields are sent only for Create
			// and Update.
			if (DataProviderAction.Delete != action)
			{
				this.database.AddInParameter(storedProcCommand, "Name", DbType.String, supplier.Name);
				// Each optional field is sent only when it is non-empty. Otherwise that parameter
				// is left off the call entirely.
				if (!string.IsNullOrEmpty(supplier.TelPhone))
				{
					this.database.AddInParameter(storedProcCommand, "TelPhone", DbType.String, supplier.TelPhone);
				}
				if (!string.IsNullOrEmpty(supplier.CellPhone))
				{
					this.database.AddInParameter(storedProcCommand, "CellPhone", DbType.String, supplier.CellPhone);
				}
				if (!string.IsNullOrEmpty(supplier.Address))
				{
					this.database.AddInParameter(storedProcCommand, "Address", DbType.String, supplier.Address);
				}
				if (!string.IsNullOrEmpty(supplier.Remark))
				{
					this.database.AddInParameter(storedProcCommand, "Remark", DbType.String, supplier.Remark);
				}
				if (!string.IsNullOrEmpty(supplier.Contact))
				{
					this.database.AddInParameter(storedProcCommand, "Contact", DbType.String, supplier.Contact);
				}
			}
			return this.database.ExecuteNonQuery(storedProcCommand) > 0;
		}

		/// <summary>
		/// Returns one page of suppliers and, through total, the overall count written by the
		/// procedure to its Total output parameter.
		/// </summary>
		public override IList<SupplierInfo> GetSuppliers(int pageIndex, int pageSize, out int total)
		{
			IList<SupplierInfo> list = new List<SupplierInfo>();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_Suppliers_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, pageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, pageSize);
			this.database.AddOutParameter(storedProcCommand, "Total", DbType.Int32, 0);
			using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				while (dataReader.Read())
				{
					list.Add(ProductDataProvider.PopulateSupplierFromDataReader(dataReader));
				}
			}
			// Output parameters of a procedure that returns rows can only be read after the reader
			// is closed. That is why Total is read here, after the using block.
			total = (int)this.database.GetParameterValue(storedProcCommand, "Total");
			return list;
		}

		/// <summary>
		/// Returns the supplier with the given id, or null when there is none.
		/// </summary>
		public override SupplierInfo GetSupplier(int supplierId)
		{
			SupplierInfo result = null;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Suppliers WHERE SupplierId=@SupplierId");
			this.database.AddInParameter(sqlStringCommand, "SupplierId", DbType.Int32, supplierId);
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				if (dataReader.Read())
				{
					result = ProductDataProvider.PopulateSupplierFromDataReader(dataReader);
				}
			}
			return result;
		}

		/// <summary>
		/// Wraps the single result set of sp_cc_NoProductCheck_Get in a DbQueryResult without
		/// paging or a total.
		/// </summary>
		public override DbQueryResult GetNoProductCheck()
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			using (IDataReader dataReader = this.database.ExecuteReader(this.database.GetStoredProcCommand("sp_cc_NoProductCheck_Get")))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Updates a product through sp_cc_Product_Update on the caller's transaction. It sends the
		/// same fields as AddProduct plus ProductId. Returns whether any row was affected.
		/// </summary>
		public override bool UpdateProduct(ProductInfo product, DbTransaction dbTran)
		{
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_Product_Update");
			this.database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, product.CategoryId);
			this.database.AddInParameter(storedProcCommand, "TypeId", DbType.Int32, product.TypeId);
			this.database.AddInParameter(storedProcCommand, "BrandId", DbType.Int32, product.BrandId);
			this.database.AddInParameter(storedProcCommand, "SKU", DbType.String, product.SKU);
			this.database.AddInParameter(storedProcCommand, "SupplierId", DbType.Int32, product.SupplierId);
			this.database.AddInParameter(storedProcCommand, "ProductName", DbType.String, product.ProductName);
			this.database.AddInParameter(storedProcCommand, "ShortDescription", DbType.String, product.ShortDescription);
			this.database.AddInParameter(storedProcCommand, "Unit", DbType.String, product.Unit);
			this.database.AddInParameter(storedProcCommand, "Weight", DbType.Int32, product.Weight);
			this.database.AddInParameter(storedProcCommand, "Description", DbType.String, product.Description);
			this.database.AddInParameter(storedProcCommand, "Title", DbType.String, product.Title);
			this.database.AddInParameter(storedProcCommand, "Meta_Description", DbType.String, product.Meta_Description);
			this.database.AddInParameter(storedProcCommand, "Meta_Keywords", DbType.String, product.Meta_Keywords);
			this.database.AddInParameter(storedProcCommand, "ThumbnailsUrl", DbType.String, product.ThumbnailsUrl);
			this.database.AddInParameter(storedProcCommand, "InFocusImageUrl", DbType.String, product.InFocusImageUrl);
			this.database.AddInParameter(storedProcCommand, "Recommended", DbType.Boolean, product.Recommended);
			this.database.AddInParameter(storedProcCommand, "Latest", DbType.Boolean, product.Latest);
			this.database.AddInParameter(storedProcCommand, "Hotsale", DbType.Boolean, product.Hotsale);
			this.database.AddInParameter(storedProcCommand, "SpecialOffer", DbType.Boolean, product.SpecialOffer);
			this.database.AddInParameter(storedProcCommand, "CostPrice", DbType.Currency, product.CostPrice);
			this.database.AddInParameter(storedProcCommand, "MarketPrice", DbType.Currency, product.MarketPrice);
			this.database.AddInParameter(storedProcCommand, "Upselling", DbType.Boolean, product.Upselling);
			this.database.AddInParameter(storedProcCommand, "SalePrice", DbType.Currency, product.SalePrice);
			this.database.AddInParameter(storedProcCommand, "Stock", DbType.Int32, product.Stock);
			this.database.AddInParameter(storedProcCommand, "QuantityLimit", DbType.Int32, product.QuantityLimit);
			this.database.AddInParameter(storedProcCommand, "MinQuantity", DbType.Int32, product.MinQuantity);
			this.database.AddInParameter(storedProcCommand, "AddedDate", DbType.DateTime, product.AddedDate);
			this.database.AddInParameter(storedProcCommand, "VistiCounts", DbType.Currency, product.VistiCounts);
			this.database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Currency, product.DisplaySequence);
			this.database.AddInParameter(storedProcCommand, "ProductId", DbType.Int32, product.ProductId);
			return this.database.ExecuteNonQuery(storedProcCommand, dbTran) > 0;
		}

		/// <summary>
		/// Removes one accessory link. The SKU goes as a parameter and the product id as formatted
		/// int text. Returns true only when a row was deleted.
		/// </summary>
		public override bool DeleteProductAccessory(int productId, string accessorySKU)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("DELETE FROM Lanvoza_ProductAccessories WHERE ProductId = {0} AND ProductAccessoriesSKU = @ProductAccessoriesSKU", productId));
			this.database.AddInParameter(sqlStringCommand, "ProductAccessoriesSKU", DbType.String, accessorySKU);
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Removes one related-product link and returns true only when a row was deleted.
		/// </summary>
		public override bool DeleteRelatedProduct(int productId, int relateProductId)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("DELETE FROM Lanvoza_RelatedProducts WHERE ProductId = {0} AND RelatedProductId = {1}", productId, relateProductId));
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Removes one image row matched by product and exact URL. Returns true only when a row was
		/// deleted.
		/// </summary>
		public override bool DeleteProductImage(int productId, string imageUrl)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("DELETE FROM Lanvoza_ProductImages WHERE ProductId = {0} AND ImageUrl = @ImageUrl", productId));
			this.database.AddInParameter(sqlStringCommand, "ImageUrl", DbType.String, imageUrl);
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Flips the bit column named by selectName for one product, because ~ turns 1 into 0 and 0
		/// into 1. Calling it twice restores the value. Returns whether the product row was
		/// updated.
		/// </summary>
		public override bool UpdateSaleSelect(int productId, string selectName)
		{
			// The name is wrapped in brackets, and any "]" in it is doubled. Example: "Hotsale"
			// gives SET [Hotsale] = (~[Hotsale]).
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("Update Lanvoza_Products SET [{0}] = (~[{0}]) Where ProductId = @ProductId", selectName.Replace("]", "]]")));
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Writes the given stock to one product. Returns false when no row has that id.
		/// </summary>
		public override bool UpdateProductStock(int productId, int? stock)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("Update Lanvoza_Products SET Stock = @Stock Where ProductId = @ProductId");
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
            this.database.AddInParameter(sqlStringCommand, "Stock", DbType.Int32, stock);
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Deletes the listed products together with their rows in the price, SKU, attribute,
		/// image, accessory, related, consultation and review tables, all in one batch. The
		/// returned number is the sum of rows affected by all nine statements, not the number of
		/// products removed.
		/// </summary>
		public override int DeleteProduct(IList<int> productIdList)
		{
			string inList = "(";
			foreach (int productId in productIdList)
			{
				inList = inList + productId + ",";
			}
			int result;
			// An empty list leaves inList as "(", and 0 is returned without running anything.
			if (inList.Length == 1)
			{
				result = 0;
			}
			else
			{
				// Example: ids [4, 9] give "(4,9)", and every DELETE below reuses that same list.
				inList = inList.Substring(0, inList.Length - 1) + ")";
				DbCommand command = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Products WHERE ProductId IN " + inList);
                command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductPrices WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_SKUs WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductAttributes WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductImages WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductAccessories WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_RelatedProducts WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductConsultations WHERE ProductId IN " + inList;
				command.CommandText = command.CommandText + " DELETE FROM Lanvoza_ProductReviews WHERE ProductId IN " + inList;
				result = this.database.ExecuteNonQuery(command);
			}
			return result;
		}

		/// <summary>
		/// Sets Upselling to 1 for the listed products, which puts them in the storefront queries
		/// of this class that filter on Upselling = 1. Returns the number of rows updated, or 0 for
		/// an empty list.
		/// </summary>
		public override int UpShelfProduct(IList<int> productIdList)
		{
			string inList = "(";
			foreach (int productId in productIdList)
			{
				inList = inList + productId + ",";
			}
			int result;
			if (inList.Length == 1)
			{
				result = 0;
			}
			else
			{
				inList = inList.Substring(0, inList.Length - 1) + ")";
				string commandText = "UPDATE Lanvoza_Products SET Upselling = 1 WHERE ProductId IN " + inList;
				DbCommand command = this.database.GetSqlStringCommand(commandText);
				result = this.database.ExecuteNonQuery(command);
			}
			return result;
		}

		/// <summary>
		/// Sets Upselling to 0 for the listed products, which removes them from the Upselling = 1
		/// listings. Returns the number of rows updated, or 0 for an empty list.
		/// </summary>
		public override int OffShelfProduct(IList<int> productIdList)
		{
			string inList = "(";
			foreach (int productId in productIdList)
			{
				inList = inList + productId + ",";
			}
			int result;
			if (inList.Length == 1)
			{
				result = 0;
			}
			else
			{
				inList = inList.Substring(0, inList.Length - 1) + ")";
				string commandText = "UPDATE Lanvoza_Products SET Upselling = 0 WHERE ProductId IN " + inList;
				DbCommand command = this.database.GetSqlStringCommand(commandText);
				result = this.database.ExecuteNonQuery(command);
			}
			return result;
		}

		/// <summary>
		/// Rounds every product's SalePrice and MarketPrice, and every rank price, to the BitMunber
		/// decimals in site settings. Returns the total rows affected by both UPDATEs.
		/// </summary>
		public override int ReSetProductPrice()
		{
            // SQL ROUND rounds halves away from zero, while AddProductPrice uses Math.Round with
            // halves to even. With 2 decimals, 12.345 becomes 12.35 here but 12.34 there.
            DbCommand cmd = this.database.GetSqlStringCommand($"UPDATE Lanvoza_Products SET SalePrice = Round(SalePrice, {HiContext.Current.SiteSettings.BitMunber}), MarketPrice = Round(MarketPrice, {HiContext.Current.SiteSettings.BitMunber})");
            cmd.CommandText += $" UPDATE Lanvoza_ProductPrices SET SalePrice = Round(SalePrice, {HiContext.Current.SiteSettings.BitMunber})";
			return this.database.ExecuteNonQuery(cmd);
		}

		/// <summary>
		/// Loads everything a product page shows from sp_cc_ProductBrowseDetails_Get: the product
		/// with category, brand, supplier names and rank price, then accessories, related products,
		/// SKUs, attributes, attribute names and images. Each of these comes from its own result
		/// set, in a fixed order.
		/// </summary>
		public override ProductBrowseInfo GetProductBrowseDetails(int productId)
		{
			ProductBrowseInfo productBrowseInfo = new ProductBrowseInfo();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductBrowseDetails_Get");
			this.database.AddInParameter(storedProcCommand, "ProductId", DbType.Int32, productId);
			User user = HiContext.Current.User;
			// RankId is only sent for an agent or member who has a rank. Other users call the
			// procedure without it.
			if (user.IsAgent || user.IsMember)
			{
				int? userRank = user.UserRank;
				if (userRank.HasValue)
				{
					this.database.AddInParameter(storedProcCommand, "RankId", DbType.Int32, user.UserRank.Value);
				}
			}
			using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				if (dataReader.Read())
				{
					productBrowseInfo.Product = ProductDataProvider.PopulateProductFromDataReader(dataReader);
					// Category, brand and supplier names may be NULL and are then left at their
					// defaults. RankPrice has no such check and must be present.
					if (dataReader["Name"] != DBNull.Value)
					{
						productBrowseInfo.CategoryName = (string)dataReader["Name"];
					}
					if (dataReader["BrandName"] != DBNull.Value)
					{
						productBrowseInfo.BrandName = (string)dataReader["BrandName"];
					}
					if (dataReader["SupplierName"] != DBNull.Value)
					{
						productBrowseInfo.SupplierName = (string)dataReader["SupplierName"];
					}
					productBrowseInfo.RankPrice = (decimal)dataReader["RankPrice"];
				}
				if (dataReader.NextResult())
				{
					productBrowseInfo.DbAccessories = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
				if (dataReader.NextResult())
				{
					productBrowseInfo.DbRelatedProducts = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
				// NextResult is called first, and the && only decides whether the set is used. The
				// reader therefore advances past this fallback set even when the first related
				// list had rows, which keeps the later reads on their own sets.
				if (dataReader.NextResult() && (productBrowseInfo.DbRelatedProducts == null || productBrowseInfo.DbRelatedProducts.Rows.Count == 0))
				{
					productBrowseInfo.DbRelatedProducts = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
				// SKUs are added to the Product read from the first set, so this relies on that
				// row having been found.
				if (dataReader.NextResult())
				{
					while (dataReader.Read())
					{
						productBrowseInfo.Product.SKUs.Add(ProductDataProvider.PopulateSKUFromReader(dataReader));
					}
				}
				if (dataReader.NextResult())
				{
					productBrowseInfo.DbAttribute = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
				if (dataReader.NextResult())
				{
					while (dataReader.Read())
					{
						productBrowseInfo.AttributeFill.Add((string)dataReader["Attributename"]);
					}
				}
				if (dataReader.NextResult())
				{
					productBrowseInfo.DbImage = DataHelper.ConverDataReaderToDataTable(dataReader);
				}
			}
			return productBrowseInfo;
		}

		/// <summary>
		/// Returns the id of the product whose main SKU matches. When no row matches, ExecuteScalar
		/// returns null and Convert.ToInt32(null) gives 0.
		/// </summary>
		public override int GetProductIdBySku(string sku)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @SKU");
			this.database.AddInParameter(sqlStringCommand, "SKU", DbType.String, sku);
			return Convert.ToInt32(this.database.ExecuteScalar(sqlStringCommand));
		}

		/// <summary>
		/// Builds a product list for page blocks, optionally with a row window, rank prices for the
		/// current user, a state flag, brand and category filters, and sorting. Only ClassId goes
		/// as a parameter; the other values are formatted into the text.
		/// </summary>
		public override DataTable GetSubjectList(SubjectListQuery query)
		{
		    StringBuilder builder = new StringBuilder();
            StringBuilder subQueryFilter = new StringBuilder();
            User user = HiContext.Current.User;
            // A window is used only when both bounds are positive and EndNumb is at least
            // StartNumb. The window takes EndNumb − StartNumb + 1 rows. Example: StartNumb 11 and
            // EndNumb 20 give TOP 10. Otherwise TOP MaxNum is used.
            if ((query.StartNumb > 0) && (query.EndNumb > 0)
                && ((query.EndNumb >= query.StartNumb)
                    && ((query.EndNumb.HasValue && query.StartNumb.HasValue))))
            {
                builder.AppendFormat("SELECT TOP {0} p.productId,p.sku,p.productname,p.thumbnailsurl,p.marketprice,p.saleprice,p.stock,p.visticounts ", ((query.EndNumb - query.StartNumb) + 1));
            }
            else
            {
                builder.AppendFormat("SELECT TOP {0} p.productId,p.sku,p.productname,p.thumbnailsurl,p.marketprice,p.saleprice,p.stock,p.visticounts ", query.MaxNum);
            }
            // Agents and members with a rank get their rank's price from Lanvoza_ProductPrices,
            // falling back to the product's SalePrice when that rank has no row. Everyone else
            // gets SalePrice as RankPrice.
            if (user.UserRank.HasValue && (user.IsAgent || user.IsMember))
            {
                builder.AppendFormat(" , ISNULL(pp.SalePrice, p.SalePrice) AS RankPrice FROM  Lanvoza_Products p  left outer join Lanvoza_ProductPrices pp ON pp.ProductId = p.ProductId AND pp.RankId = {0} WHERE p.Upselling = 1", user.UserRank.Value);
            }
            else
            {
                builder.Append("  , SalePrice AS RankPrice FROM  Lanvoza_Products p WHERE Upselling = 1");
            }
            // Each filter is written twice: with the p. alias for the main query, and without it
            // into subQueryFilter for the skip subquery. The rows being skipped are therefore
            // chosen from the same filtered set.
            if (query.ProductId.HasValue)
            {
                builder.AppendFormat(" AND p.ProductId<>{0}",query.ProductId.Value);
                subQueryFilter.AppendFormat(" AND ProductId<>{0}", query.ProductId.Value);
            }
            if (query.ProductState == ProductState.RECOMMED)
            {
                builder.Append(" AND Recommended = 1");
                subQueryFilter.Append(" AND Recommended = 1 ");
            }
            else if (query.ProductState == ProductState.HOT)
            {
                builder.Append(" AND Hotsale =1");
                subQueryFilter.Append(" AND Hotsale = 1 ");
            }
            else if (query.ProductState == ProductState.NEW)
            {
                builder.Append(" AND Latest = 1");
                subQueryFilter.Append(" AND Latest = 1 ");
            }
            else if (query.ProductState == ProductState.PROMOTE)
            {
                builder.Append(" AND SpecialOffer = 1");
                subQueryFilter.Append(" AND SpecialOffer = 1 ");
            }
            if (query.BrandId.HasValue)
            {
                builder.AppendFormat(" AND BrandId={0} ", query.BrandId.Value);
                subQueryFilter.AppendFormat(" AND BrandId={0} ", query.BrandId.Value);
            }
            // Matches the category itself and any category whose Path starts with that category's
            // Path followed by "|", which covers all its descendants.
            if (!string.IsNullOrEmpty(query.ClassId))
            {
                builder.Append(" AND (p.CategoryId = @ClassId  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = @ClassId) + '|%'))");
                subQueryFilter.Append(" AND (CategoryId = @ClassId  OR  CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = @ClassId) + '|%')) ");
            }
            // The NOT IN subquery drops the first StartNumb − 1 products of the same filtered and
            // sorted set. In the 11-to-20 example it skips the first 10, so TOP 10 returns rows 11
            // through 20.
            if ((query.StartNumb > 0) && (query.EndNumb > 0) && ((query.EndNumb >= query.StartNumb) && (query.EndNumb.HasValue && query.StartNumb.HasValue)))
            {
                builder.AppendFormat(" and p.productId NOT IN (SELECT TOP {0} ProductId FROM Lanvoza_Products where 0=0 {1} order by {2} {3}) ", query.StartNumb - 1, subQueryFilter.ToString(), DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY p.{0} {1}", DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
            }
            DataTable table = null;
            DbCommand cmd = this.database.GetSqlStringCommand(builder.ToString());
            if (!string.IsNullOrEmpty(query.ClassId))
            {
                this.database.AddInParameter(cmd, "ClassId", DbType.String, query.ClassId);
            }
            using (IDataReader reader = this.database.ExecuteReader(cmd))
            {
                table = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return table;
		}

		/// <summary>
		/// Returns up to MaxNum on-sale products whose RankPrice lies in the requested range.
		/// RankPrice is the current user's rank price, or SalePrice for users without a rank,
		/// optionally within a category and its descendants.
		/// </summary>
		public override DataTable GetPriceList(SubjectListQuery query)
		{
			StringBuilder stringBuilder = new StringBuilder();
			User user = HiContext.Current.User;
			// The inner SELECT is wrapped as the derived table Products, because a column alias
			// such as RankPrice cannot be used in the WHERE of the SELECT that defines it.
			stringBuilder.AppendFormat("SELECT TOP {0} * FROM (", query.MaxNum);
			if (user.UserRank.HasValue && (user.IsAgent || user.IsMember))
			{
				stringBuilder.AppendFormat("SELECT p.*, ISNULL(pp.SalePrice, p.SalePrice) AS RankPrice FROM  Lanvoza_Products p  left outer join Lanvoza_ProductPrices pp ON pp.ProductId = p.ProductId AND pp.RankId = {0} WHERE p.Upselling = 1", user.UserRank.Value);
			}
			else
			{
				stringBuilder.Append("SELECT * , SalePrice AS RankPrice FROM  Lanvoza_Products p WHERE Upselling = 1");
			}
			if (!string.IsNullOrEmpty(query.ClassId))
			{
				stringBuilder.Append(" AND (p.CategoryId = @ClassId  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = @ClassId) + '|%'))");
			}
			stringBuilder.AppendFormat(") AS Products", new object[0]);
			// The lower bound is always applied. MaxPrice is only applied when it is above 0, so 0
			// means no upper limit. Example: MinPrice 10 and MaxPrice 0 keep every product with
			// RankPrice >= 10.
			stringBuilder.AppendFormat(" WHERE RankPrice >= {0}", query.MinPrice.ToString());
			if (query.MaxPrice > 0m)
			{
				stringBuilder.AppendFormat(" AND RankPrice <= {0}", query.MaxPrice.ToString());
			}
			if (!string.IsNullOrEmpty(query.SortBy))
			{
				stringBuilder.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
			}
			DataTable dataTable = null;
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(stringBuilder.ToString());
			if (!string.IsNullOrEmpty(query.ClassId))
			{
				this.database.AddInParameter(sqlStringCommand, "ClassId", DbType.String, query.ClassId);
			}
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				dataTable = DataHelper.ConverDataReaderToDataTable(dataReader);
			}
			return dataTable;
		}

		/// <summary>
		/// Same paging procedure as GetCategoryProductList, with the current user's rank and the
		/// filter from BuildProductBrowseQuerySearch.
		/// </summary>
		public override DbQueryResult GetBrowseProductList(ProductBrowseQuery query)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductBrowseList_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.database.AddInParameter(storedProcCommand, "UserRank", DbType.Int32, HiContext.Current.User.UserRank);
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuerySearch(query));
			using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				// Unlike the other paged readers, the total is read whenever a second result set
				// exists, whether or not IsCount was set.
				if (dataReader.NextResult())
				{
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// Shares sp_cc_ProductBrowseList_Get with GetBrowseProductList. Only the SqlPopulate text
		/// differs, built here for one category.
		/// </summary>
		public override DbQueryResult GetCategoryProductList(ProductBrowseQuery page, int categoryId)
		{
			DbQueryResult dbQueryResult = new DbQueryResult();
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_cc_ProductBrowseList_Get");
			this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, page.Page.PageIndex);
			this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, page.Page.PageSize);
			this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, page.Page.IsCount);
            this.database.AddInParameter(storedProcCommand, "UserRank", DbType.Int32, HiContext.Current.User.UserRank);
            this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildCategoryProductBrowseQuerySearch(page,categoryId));
			using (IDataReader dataReader = this.database.ExecuteReader(storedProcCommand))
			{
				dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(dataReader);
				if (dataReader.NextResult())
				{
					dataReader.Read();
					dbQueryResult.TotalRecords = dataReader.GetInt32(0);
				}
			}
			return dbQueryResult;
		}

		/// <summary>
		/// True when the SKU code belongs to an on-sale product and has stock. A NULL Stock counts
		/// as available, just like a positive one.
		/// </summary>
		public override bool IsExistSku(string Sku)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_Products p join Lanvoza_SKUs s on p.ProductId = s.ProductId WHERE p.Upselling = 1 AND (s.Stock IS NULL OR s.Stock > 0) AND s.SKU = @SKU");
			this.database.AddInParameter(sqlStringCommand, "SKU", DbType.String, Sku);
			object productCount = this.database.ExecuteScalar(sqlStringCommand);
			return productCount != null && (int)productCount > 0;
		}

		/// <summary>
		/// Returns one DataTable per name in a ";"-separated list, in the same order, from a single
		/// batch. Example: "dbo.Products;Orders" runs "SELECT * FROM [dbo].[Products];SELECT * FROM
		/// [Orders];".
		/// </summary>
		public override DataSet GetDataByTableName(string tableName)
		{
			string sql = "";
			string[] tableNames;
			if (tableName.IndexOf(";") >= 0)
			{
				tableNames = tableName.Split(new char[]
				{
					';'
				});
			}
			else
			{
				tableNames = new string[]
				{
					tableName
				};
			}
			for (int i = 0; i < tableNames.Length; i++)
			{
				// Each name is bracket-quoted by QuoteTableName before it is placed in the text.
				sql += $"SELECT * FROM {QuoteTableName(tableNames[i])};";
			}
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(sql);
			return this.database.ExecuteDataSet(sqlStringCommand);
		}

		/// <summary>
		/// Quotes each dot-separated part of a table name. Parts are trimmed, an existing bracket
		/// pair is removed and its doubled "]]" restored to "]", and then the part is wrapped in
		/// brackets with any "]" doubled. Example: "[dbo].My]Table" becomes "[dbo].[My]]Table]".
		/// Already-quoted names come out the same.
		/// </summary>
		private static string QuoteTableName(string name)
		{
			string[] parts = name.Trim().Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i].Trim();
				if (part.Length > 1 && part.StartsWith("[") && part.EndsWith("]"))
				{
					part = part.Substring(1, part.Length - 2).Replace("]]", "]");
				}
				parts[i] = "[" + part.Replace("]", "]]") + "]";
			}
			return string.Join(".", parts);
		}


		/// <summary>
		/// The query text is appended verbatim after "FROM Lanvoza_Products ", so it must be
		/// something that can follow a FROM clause, such as a WHERE clause.
		/// </summary>
		public override DataSet GetProductByQuery(string query)
		{
			DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_Products_GetByQuery");
			this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, "SELECT ProductId " + "FROM Lanvoza_Products " + query);
			return this.database.ExecuteDataSet(storedProcCommand);
		}

		/// <summary>
		/// Creates a product with its rank prices, SKUs, attributes and images in one transaction.
		/// It returns false when any step fails or when AddProductPrice reports no rows. All four
		/// commands are prepared first; the connection and transaction are opened only afterwards.
		/// </summary>
		public override bool UploadProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
		{
			// AddedDate is set on the server with GETUTCDATE(), so product.AddedDate is not used
			// here.
			StringBuilder stringBuilder = new StringBuilder("INSERT INTO Lanvoza_Products (CategoryId, TypeId, BrandId, SKU, SupplierId, ProductName, ShortDescription, Unit, Weight, Description, Title, Meta_Description, Meta_Keywords, ThumbnailsUrl, InFocusImageUrl, Recommended, Latest, Hotsale, SpecialOffer, CostPrice, MarketPrice,Upselling, SalePrice, Stock, MinQuantity, QuantityLimit, AddedDate, VistiCounts, DisplaySequence) VALUES (@CategoryId, @TypeId, @BrandId, @SKU, @SupplierId, @ProductName, @ShortDescription, @Unit, @Weight, @Description, @Title, @Meta_Description, @Meta_Keywords, @ThumbnailsUrl, @InFocusImageUrl, @Recommended, @Latest, @Hotsale, @SpecialOffer, @CostPrice, @MarketPrice, @Upselling, @SalePrice, @Stock, @MinQuantity,  @QuantityLimit, GETUTCDATE(), @VistiCounts, @DisplaySequence);");
			// @@IDENTITY returns the last identity value generated on this connection.
			// ExecuteScalar below reads it as the new product's id.
			stringBuilder.Append("SELECT @@IDENTITY");
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(stringBuilder.ToString());
			this.database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, product.CategoryId);
			this.database.AddInParameter(sqlStringCommand, "TypeId", DbType.Int32, product.TypeId);
			this.database.AddInParameter(sqlStringCommand, "BrandId", DbType.Int32, product.BrandId);
			this.database.AddInParameter(sqlStringCommand, "SKU", DbType.String, product.SKU);
			this.database.AddInParameter(sqlStringCommand, "SupplierId", DbType.Int32, product.SupplierId);
			this.database.AddInParameter(sqlStringCommand, "ProductName", DbType.String, product.ProductName);
			this.database.AddInParameter(sqlStringCommand, "ShortDescription", DbType.String, product.ShortDescription);
			this.database.AddInParameter(sqlStringCommand, "Unit", DbType.String, product.Unit);
			this.database.AddInParameter(sqlStringCommand, "Weight", DbType.Int32, product.Weight);
			this.database.AddInParameter(sqlStringCommand, "Description", DbType.String, product.Description);
			this.database.AddInParameter(sqlStringCommand, "Title", DbType.String, product.Title);
			this.database.AddInParameter(sqlStringCommand, "Meta_Description", DbType.String, product.Meta_Description);
			this.database.AddInParameter(sqlStringCommand, "Meta_Keywords", DbType.String, product.Meta_Keywords);
			this.database.AddInParameter(sqlStringCommand, "ThumbnailsUrl", DbType.String, product.ThumbnailsUrl);
			this.database.AddInParameter(sqlStringCommand, "InFocusImageUrl", DbType.String, product.InFocusImageUrl);
			this.database.AddInParameter(sqlStringCommand, "Recommended", DbType.Boolean, product.Recommended);
			this.database.AddInParameter(sqlStringCommand, "Latest", DbType.Boolean, product.Latest);
			this.database.AddInParameter(sqlStringCommand, "Hotsale", DbType.Boolean, product.Hotsale);
			this.database.AddInParameter(sqlStringCommand, "SpecialOffer", DbType.Boolean, product.SpecialOffer);
			this.database.AddInParameter(sqlStringCommand, "CostPrice", DbType.Currency, product.CostPrice);
			this.database.AddInParameter(sqlStringCommand, "MarketPrice", DbType.Currency, product.MarketPrice);
			this.database.AddInParameter(sqlStringCommand, "Upselling", DbType.Boolean, product.Upselling);
			this.database.AddInParameter(sqlStringCommand, "SalePrice", DbType.Currency, product.SalePrice);
			this.database.AddInParameter(sqlStringCommand, "Stock", DbType.Int32, product.Stock);
			this.database.AddInParameter(sqlStringCommand, "QuantityLimit", DbType.Int32, product.QuantityLimit);
			this.database.AddInParameter(sqlStringCommand, "MinQuantity", DbType.Int32, product.MinQuantity);
			this.database.AddInParameter(sqlStringCommand, "VistiCounts", DbType.Int32, product.VistiCounts);
			// The new product is placed one after the current highest DisplaySequence. The value
			// is computed before the transaction starts.
			this.database.AddInParameter(sqlStringCommand, "DisplaySequence", DbType.Int32, Lanvoza.Commodities.Components.ProductCatalog.GetMaxSequence() + 1);
			// This and the next two commands take their values in the loops below. Each is
			// executed once per row with new parameter values.
			DbCommand dbCommand = this.database.GetSqlStringCommand(@"INSERT INTO Lanvoza_SKUs(SKU, ProductId, Stock, Price, AttributeNames, AttributeValues)VALUES (@SKU, @ProductId, @Stock, @Price, @AttributeNames, @AttributeValues)");
			this.database.AddInParameter(dbCommand, "SKU", DbType.String);
			this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32);
			this.database.AddInParameter(dbCommand, "Stock", DbType.Int32);
			this.database.AddInParameter(dbCommand, "Price", DbType.Currency);
			this.database.AddInParameter(dbCommand, "AttributeNames", DbType.String);
			this.database.AddInParameter(dbCommand, "AttributeValues", DbType.String);
			DbCommand attributeCommand = this.database.GetSqlStringCommand(@"INSERT INTO Lanvoza_ProductAttributes(ProductId, AttributeId, ValueStr) VALUES(@ProductId, @AttributeId, @ValueStr)");
			this.database.AddInParameter(attributeCommand, "ProductId", DbType.Int32);
			this.database.AddInParameter(attributeCommand, "AttributeId", DbType.Int32);
			this.database.AddInParameter(attributeCommand, "ValueStr", DbType.String);
			DbCommand imageCommand = this.database.GetSqlStringCommand(@"INSERT INTO Lanvoza_ProductImages(ProductId, ImageUrl)VALUES (@ProductId,@ImageUrl)");
			this.database.AddInParameter(imageCommand, "ProductId", DbType.Int32);
			// This overload's last argument is the parameter's value, so 255 is only a starting
			// value. SetParameterValue replaces it before every execution.
			this.database.AddInParameter(imageCommand, "ImageUrl", DbType.String, 255);

		    bool retval;
		    using (DbConnection connectionWrapper = this.database.CreateConnection())
		    {
		        connectionWrapper.Open();
		        DbTransaction dbTran = connectionWrapper.BeginTransaction();
                try
                {
                    // @@IDENTITY comes back as a numeric value, not an int, so Convert.ToInt32 is
                    // used rather than a cast.
                    int productId = Convert.ToInt32(this.database.ExecuteScalar(sqlStringCommand, dbTran));//返回新建的商品ID
                    // AddProductPrice and AddKidRankPrice read the id from the product, so it has
                    // to be set before either is called.
                    product.ProductId = productId;
                    // Runs on the same transaction. A false result rolls back the product insert,
                    // and the method returns before AddKidRankPrice is called; the using block
                    // still closes the connection.
                    if (!AddProductPrice(product, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    
                    if (productSKUs != null && productSKUs.Rows.Count > 0)
                    {
                        this.database.SetParameterValue(dbCommand, "ProductId", productId);//返回新建的商品ID
                        foreach (DataRow skuRow in productSKUs.Rows)
                        {
                            this.database.SetParameterValue(dbCommand, "SKU", skuRow["SKU"]);
                            this.database.SetParameterValue(dbCommand, "Stock", skuRow["Stock"]);
                            this.database.SetParameterValue(dbCommand, "Price", skuRow["Price"]);
                            this.database.SetParameterValue(dbCommand, "AttributeNames", skuRow["AttributeNames"]);
                            this.database.SetParameterValue(dbCommand, "AttributeValues", skuRow["AttributeValues"]);
                            this.database.ExecuteNonQuery(dbCommand, dbTran);
                        }
                    }
                    else
                    {
                        // Without SKU rows, one default SKU is written with the product's SKU and
                        // stock, Price 0 and empty attribute strings. This is the row that
                        // UpdateProduct renames and GetProductDetails skips.
                        this.database.SetParameterValue(dbCommand, "ProductId", productId);
                        this.database.SetParameterValue(dbCommand, "SKU", product.SKU);
                        this.database.SetParameterValue(dbCommand, "Stock", product.Stock);
                        this.database.SetParameterValue(dbCommand, "Price", 0m);
                        this.database.SetParameterValue(dbCommand, "AttributeNames", "");
                        this.database.SetParameterValue(dbCommand, "AttributeValues", "");
                        this.database.ExecuteNonQuery(dbCommand, dbTran);
                    }
                    if (productAttributes != null && productAttributes.Rows.Count > 0)
                    {
                        this.database.SetParameterValue(attributeCommand, "ProductId", productId);
                        foreach (DataRow attributeRow in productAttributes.Rows)
                        {
                            this.database.SetParameterValue(attributeCommand, "AttributeId", attributeRow["AttributeId"]);
                            this.database.SetParameterValue(attributeCommand, "ValueStr", attributeRow["ValueStr"]);
                            this.database.ExecuteNonQuery(attributeCommand, dbTran);
                        }
                    }
                    // Supplied image rows take precedence. Only when there are none is a single
                    // image derived from InFocusImageUrl, with "Original" replaced by "Album".
                    if (productImages != null && productImages.Rows.Count > 0)
                    {
                        this.database.SetParameterValue(imageCommand, "ProductId", productId);
                        foreach (DataRow dataRow in productImages.Rows)
                        {
                            this.database.SetParameterValue(imageCommand, "ImageUrl", dataRow["ImageUrl"]);
                            this.database.ExecuteNonQuery(imageCommand, dbTran);
                        }
                    }
                    else if (!string.IsNullOrEmpty(product.InFocusImageUrl))
                    {
                        this.database.SetParameterValue(imageCommand, "ProductId", productId);
                        this.database.SetParameterValue(imageCommand, "ImageUrl", product.InFocusImageUrl.Replace("Original", "Album"));
                        this.database.ExecuteNonQuery(imageCommand, dbTran);
                    }
                    // Commit is reached only after every insert above has succeeded.
                    dbTran.Commit();
                    retval = true;
                }
                catch
                {
                    // Any exception in the steps above undoes all of them and gives false.
                    dbTran.Rollback();
                    retval = false;
                }
                
		        // AddKidRankPrice runs on its own connection after the transaction has ended, on
		        // both the commit and the catch paths, so its inserts are outside the rollback.
		        connectionWrapper.Close();
		        //给新建商品创建子级商品会员等级价格价
		        AddKidRankPrice(product);
		    }
		    return retval;
		}

		/// <summary>
		/// One batch updates the product row and the SKU of its default SKU row. It returns whether
		/// any row was affected. The DataTable arguments are not read.
		/// </summary>
		public override bool UpdateProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
		{
			StringBuilder stringBuilder = new StringBuilder("UPDATE Lanvoza_Products SET CategoryId = @CategoryId, TypeId = @TypeId, BrandId = @BrandId, SKU = @SKU, SupplierId = @SupplierId, ProductName = @ProductName, ShortDescription = @ShortDescription,  Unit = @Unit, Weight = @Weight, Description = @Description, Title = @Title, Meta_Description = @Meta_Description, Meta_Keywords = @Meta_Keywords, ThumbnailsUrl = @ThumbnailsUrl, InFocusImageUrl = @InFocusImageUrl, Recommended = @Recommended, Latest =  @Latest, Hotsale = @Hotsale, SpecialOffer = @SpecialOffer, CostPrice = @CostPrice, MarketPrice = @MarketPrice, Upselling = @Upselling, SalePrice = @SalePrice, Stock = @Stock, MinQuantity = @MinQuantity, QuantityLimit = @QuantityLimit, VistiCounts = @VistiCounts, DisplaySequence = @DisplaySequence WHERE ProductId = @ProductId ");
			// Only the default SKU row, with empty AttributeNames and AttributeValues, takes the
			// product's SKU. SKUs that carry attributes keep their own codes.
			stringBuilder.Append("UPDATE Lanvoza_SKUs SET SKU = @SKU WHERE ProductId = @ProductId AND AttributeNames = '' AND AttributeValues = ''");
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(stringBuilder.ToString());
			this.database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, product.CategoryId);
			this.database.AddInParameter(sqlStringCommand, "TypeId", DbType.Int32, product.TypeId);
			this.database.AddInParameter(sqlStringCommand, "BrandId", DbType.Int32, product.BrandId);
			this.database.AddInParameter(sqlStringCommand, "SKU", DbType.String, product.SKU);
			this.database.AddInParameter(sqlStringCommand, "SupplierId", DbType.Int32, product.SupplierId);
			this.database.AddInParameter(sqlStringCommand, "ProductName", DbType.String, product.ProductName);
			this.database.AddInParameter(sqlStringCommand, "ShortDescription", DbType.String, product.ShortDescription);
			this.database.AddInParameter(sqlStringCommand, "Unit", DbType.String, product.Unit);
			this.database.AddInParameter(sqlStringCommand, "Weight", DbType.Int32, product.Weight);
			this.database.AddInParameter(sqlStringCommand, "Description", DbType.String, product.Description);
			this.database.AddInParameter(sqlStringCommand, "Title", DbType.String, product.Title);
			this.database.AddInParameter(sqlStringCommand, "Meta_Description", DbType.String, product.Meta_Description);
			this.database.AddInParameter(sqlStringCommand, "Meta_Keywords", DbType.String, product.Meta_Keywords);
			this.database.AddInParameter(sqlStringCommand, "ThumbnailsUrl", DbType.String, product.ThumbnailsUrl);
			this.database.AddInParameter(sqlStringCommand, "InFocusImageUrl", DbType.String, product.InFocusImageUrl);
			this.database.AddInParameter(sqlStringCommand, "Recommended", DbType.Boolean, product.Recommended);
			this.database.AddInParameter(sqlStringCommand, "Latest", DbType.Boolean, product.Latest);
			this.database.AddInParameter(sqlStringCommand, "Hotsale", DbType.Boolean, product.Hotsale);
			this.database.AddInParameter(sqlStringCommand, "SpecialOffer", DbType.Boolean, product.SpecialOffer);
			this.database.AddInParameter(sqlStringCommand, "CostPrice", DbType.Currency, product.CostPrice);
			this.database.AddInParameter(sqlStringCommand, "MarketPrice", DbType.Currency, product.MarketPrice);
			this.database.AddInParameter(sqlStringCommand, "Upselling", DbType.Boolean, product.Upselling);
			this.database.AddInParameter(sqlStringCommand, "SalePrice", DbType.Currency, product.SalePrice);
			this.database.AddInParameter(sqlStringCommand, "Stock", DbType.Int32, product.Stock);
			this.database.AddInParameter(sqlStringCommand, "MinQuantity", DbType.Int32, product.MinQuantity);
			this.database.AddInParameter(sqlStringCommand, "QuantityLimit", DbType.Int32, product.QuantityLimit);
			this.database.AddInParameter(sqlStringCommand, "VistiCounts", DbType.Int32, product.VistiCounts);
			this.database.AddInParameter(sqlStringCommand, "DisplaySequence", DbType.Int32, product.DisplaySequence);
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, product.ProductId);
			return this.database.ExecuteNonQuery(sqlStringCommand) > 0;
		}

		/// <summary>
		/// Returns every Lanvoza_ProductNotify row for the product, mapped by
		/// PopulateProductNotifyFromDataReader.
		/// </summary>
		public override IList<ProductNotifyInfo> ProductNotifyGet(int productId)
		{
			IList<ProductNotifyInfo> list = new List<ProductNotifyInfo>();
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(string.Format("SELECT * FROM Lanvoza_ProductNotify Where ProductId = @ProductId"));
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			using (IDataReader dataReader = this.database.ExecuteReader(sqlStringCommand))
			{
				while (dataReader.Read())
				{
					list.Add(ProductDataProvider.PopulateProductNotifyFromDataReader(dataReader));
				}
			}
			return list;
		}

		/// <summary>
		/// Removes every notify row of the product and ignores how many were deleted.
		/// </summary>
		public override void DeleteProductNotify(int productId)
		{
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand("Delete FROM Lanvoza_ProductNotify Where ProductId =@ProductId");
			this.database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
			this.database.ExecuteNonQuery(sqlStringCommand);
		}

		/// <summary>
		/// Returns the id and name of on-sale products matching an optional name keyword, SKU text
		/// and category subtree, sorted by DisplaySequence descending.
		/// </summary>
		public override DataTable GetGroupBuyProducts(ProductQuery query)
		{
			StringBuilder WhereSql = new StringBuilder(" WHERE p.Upselling = 1");
			if (!string.IsNullOrEmpty(query.Keywords))
			{
				// The keyword goes through DataHelper.CleanSearchString and is matched anywhere in
				// the lower-cased product name.
				WhereSql.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(query.Keywords));
			}
			if (!string.IsNullOrEmpty(query.SKU))
			{
				HiContext current = HiContext.Current;
				// The SKU text is cleaned, lower-cased with the invariant culture, and cut to
				// SearchKeywordLength characters. Example: a 9-character SKU with a limit of 5
				// keeps its first 5 characters.
				string text = DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
				text = ((text.Length > current.SiteSettings.SearchKeywordLength) ? text.Substring(0, current.SiteSettings.SearchKeywordLength) : text);
				WhereSql.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", text);
			}
			if (query.CategoryId.HasValue && query.CategoryId.Value > 0)
			{
				// Only positive category ids filter. The match covers the category and every
				// descendant whose Path starts with the category's Path followed by "|".
				WhereSql.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0}) + '|%'))", query.CategoryId.Value);
			}
			DbCommand sqlStringCommand = this.database.GetSqlStringCommand(@"SELECT p.ProductId,p.ProductName FROM Lanvoza_Products p" + WhereSql.ToString() + "ORDER BY DisplaySequence DESC");
			DataTable result = null;
			using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
			{
				result = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return result;
		}


		/// <summary>
		/// Loads the attributes used by the category's product type. GetAttributeIdSByCatId
		/// supplies the ids, and each attribute is then loaded separately through
		/// ProductTypes.GetAttribute, one call per id.
		/// </summary>
		public override IList<AttributeInfo> GetAttributeInfoByCategoryId(int categoryId)
		{
			IList<int> attributeIdSByCatId = this.GetAttributeIdSByCatId(categoryId);
			IList<AttributeInfo> list = new List<AttributeInfo>();
			if (attributeIdSByCatId != null && attributeIdSByCatId.Count > 0)
			{
				foreach (int attributeId in attributeIdSByCatId)
				{
					AttributeInfo attribute = ProductTypes.GetAttribute(attributeId);
					list.Add(attribute);
				}
			}
			return list;
		}
        

        /// <summary>
        /// 通过分类ID查询对应敬语类型的所有属性,用于发布商品属性设置
        /// </summary>
        private IList<int> GetAttributeIdSByCatId(int catId)
        {
            IList<int> attributeIdS = new List<int>();
            // The category's TypeId is found through a subquery. An unknown category or one
            // without a type matches no attributes, and the list stays empty. Only attributes with
            // UsageMode = 1 are returned.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT AttributeId FROM Lanvoza_Attributes WHERE TypeId=(SELECT TypeId FROM Lanvoza_Categories WHERE CategoryId=@CategoryId) AND UsageMode=1");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, catId);
            using (IDataReader dataReader = this.database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    attributeIdS.Add(Convert.ToInt32(dataReader["AttributeId"]));
                }
            }
            return attributeIdS;
        }
        /// <summary>
        /// 根据类目ID获取品牌
        /// </summary>
        public override DataTable GetBrandsByCategoryId(int categoryId)
        {
            // Returns the brands linked to the category's product type in
            // Lanvoza_ProductTypeBrands, with their names from Lanvoza_BrandCategories. An unknown
            // category returns an empty table.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT B.BrandId,B.BrandName FROM Lanvoza_ProductTypeBrands P inner join Lanvoza_BrandCategories B ON P.BrandId=B.BrandId WHERE ProductTypeId=(SELECT TypeId FROM Lanvoza_Categories WHERE CategoryId=@CategoryId)");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            DataTable dt = null;
            using (IDataReader dataReader = this.database.ExecuteReader(dbCommand))
            {
                dt = DataHelper.ConverDataReaderToDataTable(dataReader);
            }
            return dt;
        }
       

        /// <summary>
        /// 获取淘宝助理类型的数据集
        /// </summary>
        /// <returns>The etao feed products.</returns>
        public override DbQueryResult GetETaoFeedProducts(ProductQuery query)
        {
            DbQueryResult result = new DbQueryResult();
            //当前使用的是全部的商品列表。（会带来性能的问题）
            string sqlSentence =
                "SELECT p.*,(SELECT brandName FROM Lanvoza_BrandCategories where brandId=p.brandId) brandName " +
                "FROM Lanvoza_products p WHERE Upselling=1 AND categoryId is not null AND categoryId!=0";
            // Selects every on-sale product that has a non-zero category, with its brand name from
            // a correlated subquery. The query argument is not applied to the SQL.
            DbCommand sqlWrapper = this.database.GetSqlStringCommand(sqlSentence);
            using (IDataReader reader = this.database.ExecuteReader(sqlWrapper))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return result;
        }
        /// <summary>
        /// Same result as GetProductImages(int), but returned as an ArrayList. The int id is
        /// appended to the text.
        /// </summary>
        public override ArrayList GetProductImagesByID(int productId)
        {
            ArrayList images=new ArrayList();
            string sql = "SELECT * FROM Lanvoza_ProductImages WHERE ProductId = " + productId;
            DbCommand cmd=this.database.GetSqlStringCommand(sql);
            using (IDataReader reader = this.database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    images.Add((string)reader["ImageUrl"]);
                }
            }
            return images;
        }

        /// <summary>
        /// Returns the DataSet built by sp_Product_GetExportList for the filter from
        /// BuildExportProductQuery. ImportProducts reads its tables by position.
        /// </summary>
        public override DataSet GetExportProducts(ProductQuery query)
        {
            DbCommand command = this.database.GetStoredProcCommand("sp_Product_GetExportList");
            this.database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildExportProductQuery(query));
            return this.database.ExecuteDataSet(command);
        }

        public override bool ImportProducts(DataTable productData, int categoryId, bool upselling)
        {
            return true;
        }

        /// <summary>
        /// Stores each product of the package's products table through UploadProduct, into the given category, with its
        /// SKUs, attributes and images from the next three tables of the same DataSet (as GetExportProducts gives them).
        /// </summary>
        public override bool ImportProducts(DataTable table, int categoryId, bool upselling, bool includeCostPrice, bool includeStock, bool includeImages)
        {
            // Starts true and is combined with &= below, so one failed product makes the overall
            // result false. Every remaining row is still imported.
            bool result = true;
            // The table must belong to a DataSet that holds the SKU, attribute and image tables at
            // positions 1 to 3.
            DataTableCollection tables = table.DataSet.Tables;
            foreach (DataRow row in table.Rows)
            {
                ProductInfo product = new ProductInfo();
                product.CategoryId = categoryId;
                // DBNull becomes null for the nullable fields. For SalePrice and Stock, which the
                // code assigns non-null values, it becomes 0 instead.
                product.TypeId = (row["TypeId"] == DBNull.Value) ? null : (int?)Convert.ToInt32(row["TypeId"], CultureInfo.InvariantCulture);
                product.ProductName = row["ProductName"] as string;
                product.SKU = row["SKU"] as string;
                product.ShortDescription = row["ShortDescription"] as string;
                product.Unit = row["Unit"] as string;
                product.Description = row["Description"] as string;
                product.Title = row["Title"] as string;
                product.Meta_Description = row["Meta_Description"] as string;
                product.Meta_Keywords = row["Meta_Keywords"] as string;
                // With includeImages false, InFocusImageUrl is null. Together with the cleared
                // images table below, this makes UploadProduct insert no image row at all.
                product.InFocusImageUrl = includeImages ? (row["InFocusImageUrl"] as string) : null;
                product.Upselling = upselling;
                // CostPrice is null when cost prices are excluded or the value is missing. Rank
                // rules based on CostPrice then produce null prices in AddProductPrice.
                product.CostPrice = (!includeCostPrice || (row["CostPrice"] == DBNull.Value)) ? null : (decimal?)Convert.ToDecimal(row["CostPrice"], CultureInfo.InvariantCulture);
                product.MarketPrice = (row["MarketPrice"] == DBNull.Value) ? null : (decimal?)Convert.ToDecimal(row["MarketPrice"], CultureInfo.InvariantCulture);
                product.SalePrice = (row["SalePrice"] == DBNull.Value) ? 0m : Convert.ToDecimal(row["SalePrice"], CultureInfo.InvariantCulture);
                product.Weight = (row["Weight"] == DBNull.Value) ? null : (int?)Convert.ToInt32(row["Weight"], CultureInfo.InvariantCulture);
                // Stock becomes 0 when stock is excluded or missing, so both the product and its
                // default SKU start at 0.
                product.Stock = (!includeStock || (row["Stock"] == DBNull.Value)) ? 0 : Convert.ToInt32(row["Stock"], CultureInfo.InvariantCulture);
                // The exported ProductId is used only to pick out this product's child rows. The
                // product itself gets a new id from UploadProduct. Formatted invariantly, the
                // filter reads like "ProductId = 42".
                string ofProduct = "ProductId = " + Convert.ToInt32(row["ProductId"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                DataTable skus = new DataView(tables[1], ofProduct, null, DataViewRowState.CurrentRows).ToTable();
                // Rows with no AttributeId and images with no ImageUrl are filtered out, so those
                // rows are never inserted.
                DataTable attributes = new DataView(tables[2], ofProduct + " AND AttributeId IS NOT NULL", null, DataViewRowState.CurrentRows).ToTable();
                DataTable images = new DataView(tables[3], ofProduct + " AND ImageUrl IS NOT NULL", null, DataViewRowState.CurrentRows).ToTable();
                if (!includeImages)
                {
                    images.Clear();
                }
                // Each product is uploaded in its own transaction. A failure in one does not undo
                // products imported before it.
                result &= this.UploadProduct(product, skus, attributes, images);
            }
            return result;
        }
    }
}
