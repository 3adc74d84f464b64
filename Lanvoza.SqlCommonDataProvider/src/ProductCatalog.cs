/*
 * Reads and writes product catalogue data in SQL Server: categories, brands, products and their
 * attributes, images, options, related and package items, gifts, reviews, consultations and search
 * keywords. Each method builds a DbCommand through the shared dataHelper.Database, fills its
 * parameters, runs it and maps the reply into a DataTable, DataSet, RecordTable or info object.
 * AddProduct creates a new product inside one transaction: CreateProductCommand runs first, then
 * one batched INSERT command for each child list. The detail reads depend on the stored procedure
 * returning its result sets in a fixed order: product row, attributes, images, options, related
 * products and, for some overloads, gifts. Paged reads send PageIndex, PageSize and IsCount, and
 * take the total either from a second result set or from an output parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.SqlCommonDataProvider
{
	/// <summary>
	/// ProductCatalog的SQL Server数据访问对象
	/// </summary>
	public class ProductCatalog : ProductCatalogDataProvider
	{
		/// <summary>
		/// Used by the parameterless GetBrandCategories. It returns every row and column of the
		/// brand-category table, with no filter and no ORDER BY.
		/// </summary>
		private const string SQL_SELECT_BRANDCATEGORIES = "SELECT * FROM Lanvoza_BrandCategories";
		/// <summary>
		/// Used by GetCategories. The whole category table comes back unfiltered and in no
		/// guaranteed order.
		/// </summary>
		private const string SQL_SELECT_CATEGORIES = "SELECT * FROM Lanvoza_Categories";

		/// <summary>
		/// Set once by a constructor and never replaced. Every method creates its commands through
		/// this helper's Database, so all calls on one instance share the same provider and
		/// connection settings.
		/// </summary>
		private DataHelperProvider dataHelper;

		/// <summary>
		/// Exposes the instance the methods use, so callers that use it share the same database
		/// configuration.
		/// </summary>
		public DataHelperProvider DataHelper
		{
			get { return dataHelper; }
		}

		/// <summary>
		/// Counts the products whose BrandId matches. COUNT(ProductName) skips rows whose name is
		/// null, so those products are not counted.
		/// </summary>
		public override bool BrandHaveProducts(int brandId)
		{
			bool result = false;

			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT Count(ProductName) FROm Lanvoza_Products Where BrandId=@BrandId");
			dataHelper.Database.AddInParameter(command, "BrandId", DbType.Int32, brandId);
			// The scalar count comes back as a one-row, one-column reader.
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					// Returns true only when the count is above 0. Zero matching products, or no
					// row at all, leaves the default false.
					result = reader.GetInt32(0) > 0;
				}
			}

			return result;
		}

		/// <summary>
		/// Creates the helper with its parameterless constructor. The overload below passes a
		/// provider name through to the helper instead.
		/// </summary>
		public ProductCatalog()
		{
			// The helper is created here, so every later call on this instance depends on this
			// single object.
			dataHelper = new SqlDataHelper();
		}

		public ProductCatalog(string providerName)
		{
			// The provider name is passed unchanged to SqlDataHelper. It is never checked here.
			dataHelper = new SqlDataHelper(providerName);
		}

	
		/// <summary>
		/// 分页获取品牌分类
		/// </summary>
		/// <param name="pagin"> 表述信息的 Pagination 实例</param>
		/// <returns></returns>
		public override RecordTable GetBrandCategories(Pagination pagin)
		{
			// A null page request returns an empty RecordTable and never calls the procedure.
			if (pagin == null)
			{
				return new RecordTable();
			}
			RecordTable result = new RecordTable();
			// The procedure must return the page rows as its first result set. When IsCount is
			// true it must also return a second result set whose first column is the total row
			// count.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_BrandCategorie_Get");
			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, pagin.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, pagin.PageSize);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, pagin.IsCount);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				// The page rows are loaded from the first result set before NextResult moves the
				// reader on.
				result.Items = dataHelper.ConverDataReaderToDataTable(reader);
				// The total is read only when a count was requested and a second result set
				// exists. Otherwise TotalRecords keeps the RecordTable default.
				if (pagin.IsCount && reader.NextResult())
				{
					// The return value of Read is not checked, so the count result set must
					// contain one row for GetInt32 to succeed.
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}
		
		/// <summary>
		/// 获取所有分类
		/// </summary>
		/// <returns></returns>
		public override DataTable GetCategories()
		{
			DataTable result;
			// A plain SQL text command. The constant query has no parameters.
			DbCommand command = dataHelper.Database.GetSqlStringCommand(SQL_SELECT_CATEGORIES);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				 // The reader is converted while still open. The using block disposes it only
				 // after the DataTable has been filled.
				 result = dataHelper.ConverDataReaderToDataTable( reader);
			}

			return result;
		}

		public override DataTable GetBrandCategories()
		{
			DataTable result;
			// Same pattern as GetCategories, applied to the brand-category table.
			DbCommand command = dataHelper.Database.GetSqlStringCommand(SQL_SELECT_BRANDCATEGORIES);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				result = dataHelper.ConverDataReaderToDataTable(reader);
			}

			return result;
		}

		/// <summary>
		/// 获取商品分类的最大层级
		/// </summary>
		/// <returns></returns>
		public override int GetMaxCategoryLevel()
		{
			// MAX over an empty table still returns one row holding NULL. ExecuteScalar returns
			// that as DBNull.Value, which becomes level 0.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT MAX(Depth) AS Depth FROM Lanvoza_Categories");
			object maxDepth = dataHelper.Database.ExecuteScalar(command);
			if (maxDepth != DBNull.Value)
			{
				// A non-null Depth is unboxed straight to int, so the column must be an int. A
				// wider numeric type would make this cast throw.
				return (int) maxDepth;
			}
			return 0;
		}

		/// <summary>
		/// 获取商品分类大快
		/// </summary>
		/// <returns></returns>
		public override DataSet GetCategoryBrowseList()
		{
			// The batch returns two tables. Table 0 holds top-level categories: no parent (0 or
			// NULL) and Depth 1. Table 1 holds second-level categories: a positive parent and
			// Depth 2. Deeper levels are not loaded.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Categories WHERE (ParentCategoryId = 0 OR ParentCategoryId IS NULL) AND Depth = 1;SELECT * FROM Lanvoza_Categories WHERE (ParentCategoryId IS NOT NULL AND ParentCategoryId > 0) AND Depth = 2");
			// ExecuteDataSet loads the two SELECTs into Tables[0] and Tables[1], in the order they
			// appear in the batch.
			DataSet dataSet = dataHelper.Database.ExecuteDataSet(command);

			// Callers navigate from a top-level row to its children with
			// GetChildRows("SubCategories"). Relations.Add creates constraints by default, so
			// every ParentCategoryId in table 1 must match a CategoryId in table 0, or adding the
			// relation throws.
			dataSet.Relations.Add("SubCategories", dataSet.Tables[0].Columns["CategoryId"],
			                      dataSet.Tables[1].Columns["ParentCategoryId"]);
			return dataSet;
		}

		/// <summary>
		/// 获取赠品详细
		/// </summary>
		/// <param name="giftId">赠品id</param>
		/// <returns></returns>
		public override GiftInfo GetGiftDetails(int giftId)
		{
			// Stays null when the procedure returns no row, so an unknown id gives null to the
			// caller.
			GiftInfo giftInfo = null;
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Gift_Get");
			dataHelper.Database.AddInParameter(command, "GiftId", DbType.Int32, giftId);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				// ConvertDataReaderToGift reads only the first row and builds the concrete gift
				// subtype from it.
				giftInfo = ConvertDataReaderToGift(reader);
			}

			return giftInfo;
		}
		#region ConvertDataReaderToGift
        /// <summary>
        /// Reads only the first row of the current result set. It returns null when the reader is
        /// null or has no rows.
        /// </summary>
        private Lanvoza.Common.GiftInfo ConvertDataReaderToGift(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }
            Lanvoza.Common.GiftInfo gift = null;

            if (reader.Read())
            {
                // The mapping below may still return null, when GiftType matches no known gift
                // class.
                gift = GetBaseGiftFromDataReader(reader);
            }
            return gift;
        }

        /// <summary>
        /// Builds the gift from the current row in three steps. First, AttributeXml is deserialised
        /// into the class chosen by GiftType. If that gives nothing, an empty instance of that
        /// class is created. Finally the stored columns are copied on top. A GiftType with no
        /// matching class gives null, and no other column is read.
        /// </summary>
        private Lanvoza.Common.GiftInfo GetBaseGiftFromDataReader(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            // GiftType must be a non-null int column. Its value picks both the concrete class and
            // whether Stock is mapped below.
            Lanvoza.Promotions.Components.GiftTypes giftType = (Lanvoza.Promotions.Components.GiftTypes)((int)reader["GiftType"]);
            Lanvoza.Common.GiftInfo gift = null;
            if (DBNull.Value != reader["AttributeXml"])
            {
                // ReSerializerGift swallows deserialisation errors and returns null, so bad XML
                // reaches the fallback below instead of throwing.
                gift = this.ReSerializerGift((string)reader["AttributeXml"], giftType);
            }

            // Covers three cases: a null AttributeXml column, XML that failed to deserialise, and
            // a result of the wrong type.
            if (gift == null)
            {
                gift = GetByGiftType(giftType);
            }

            // The column values are assigned after deserialisation, so they always override
            // whatever the XML restored.
            if (gift != null)
            {
                gift.GiftId = (int)reader["GiftId"];
                // Each nullable text column maps DBNull to a null string instead of throwing on
                // the cast.
                gift.Name = (DBNull.Value == reader["Name"]) ? null : (string)reader["Name"];
                gift.SKU = (DBNull.Value == reader["SKU"]) ? null : (string)reader["SKU"];
                gift.ShortDescription = (DBNull.Value == reader["ShortDescription"]) ? null : (string)reader["ShortDescription"];
                gift.Unit = (DBNull.Value == reader["Unit"]) ? null : (string)reader["Unit"];
                gift.LongDescription = (DBNull.Value == reader["LongDescription"]) ? null : (string)reader["LongDescription"];
                gift.Title = (DBNull.Value == reader["Title"]) ? null : (string)reader["Title"];
                gift.Meta_Description = (DBNull.Value == reader["Meta_Description"]) ? null : (string)reader["Meta_Description"];
                gift.Meta_Keywords = (DBNull.Value == reader["Meta_Keywords"]) ? null : (string)reader["Meta_Keywords"];
                gift.ThumbnailsUrl = (DBNull.Value == reader["ThumbnailsUrl"]) ? null : (string)reader["ThumbnailsUrl"];
                gift.InFocusImageUrl = (DBNull.Value == reader["InFocusImageUrl"]) ? null : (string)reader["InFocusImageUrl"];
                // Null prices become 0, not null. A missing price therefore cannot be told apart
                // from a zero price.
                gift.CostPrice = (DBNull.Value == reader["CostPrice"]) ? 0M : (decimal)reader["CostPrice"];
                gift.MarketPrice = (DBNull.Value == reader["MarketPrice"]) ? 0M : (decimal)reader["MarketPrice"];
                gift.SalePrice = (DBNull.Value == reader["SalePrice"]) ? 0M : (decimal)reader["SalePrice"];
                // The enum read from the row is written back so the object always carries the type
                // that chose its class.
                gift.GiftType = giftType;
                // Only General gifts carry Stock. The cast matches because GetByGiftType and
                // ReSerializerGift both produce GeneralGiftInfo for the General type.
                switch (giftType)
                {
                    case Lanvoza.Promotions.Components.GiftTypes.General:
                        ((Lanvoza.Common.GeneralGiftInfo)gift).Stock = (DBNull.Value == reader["Stock"]) ? 0 : (int)reader["Stock"];
                        break;
                }

                // A null Weight becomes 0.
                gift.Weight = (DBNull.Value == reader["Weight"]) ? 0 : (int)reader["Weight"];
                // Deleted, Enabled and ExchangePoints are cast without a DBNull check, so these
                // three columns must be non-null.
                gift.Deleted = (bool)reader["Deleted"];
                gift.Enabled = (bool)reader["Enabled"];
                gift.ExchangePoints = (int)reader["ExchangePoints"];
            }
            return gift;
        }

        /// <summary>
        /// Maps each of the two known gift types to a new, empty instance. Any other value returns
        /// null, which makes GetBaseGiftFromDataReader return null as well.
        /// </summary>
        private Lanvoza.Common.GiftInfo GetByGiftType(Lanvoza.Promotions.Components.GiftTypes giftType)
        {
            switch (giftType)
            {
                case Lanvoza.Promotions.Components.GiftTypes.General:
                    return new Lanvoza.Common.GeneralGiftInfo();
                case Lanvoza.Promotions.Components.GiftTypes.Digit:
                    return new Lanvoza.Common.DigitGiftInfo();
            }
            return null;
        }

        /// <summary>
        /// Deserialises the stored XML into the class that matches giftType, through
        /// Serializer.ConvertToObject. The as-cast turns a result of any other type into null.
        /// </summary>
        private Lanvoza.Common.GiftInfo ReSerializerGift(string xml, Lanvoza.Promotions.Components.GiftTypes giftType)
        {
            // A null string gives null, which sends the caller to the empty-instance fallback.
            if (xml == null)
            {
                return null;
            }
            Lanvoza.Common.GiftInfo product;
            try
            {
                switch (giftType)
                {
                    case Lanvoza.Promotions.Components.GiftTypes.General:
                        product = Serializer.ConvertToObject(xml, typeof(Lanvoza.Common.GeneralGiftInfo)) as Lanvoza.Common.GeneralGiftInfo;
                        break;

                    case Lanvoza.Promotions.Components.GiftTypes.Digit:
                        product = Serializer.ConvertToObject(xml, typeof(Lanvoza.Common.DigitGiftInfo)) as Lanvoza.Common.DigitGiftInfo;
                        break;
                    // Unknown gift types produce null without calling the serializer.
                    default:
                        product = null;
                        break;
                }
            }
            catch
            {
                // Any exception thrown inside the switch ends up here. Malformed XML therefore
                // makes the caller build an empty instance instead of failing the whole read.
                product = null;
            }
            return product;
        }
        #endregion
        #region ProductCommandGenerator

		/// <summary>
		/// Builds the stored-procedure command for one product. Update runs sp_Product_Update and
		/// Delete runs sp_Product_Delete. Create, and any other action value, runs sp_Product_Add.
		/// Every variant gets an Int32 Status output parameter, which callers read after running
		/// the command.
		/// </summary>
		private DbCommand CreateProductCommand(ProductInfo product, DataProviderAction action)
		{
			string spName = "sp_Product_Add";
			if (action == DataProviderAction.Update)
			{
				spName = "sp_Product_Update";
			}
			if (action == DataProviderAction.Delete)
			{
				spName = "sp_Product_Delete";
			}
			// The procedure name is final at this point. Parameters are added afterwards and
			// depend on the action.
			DbCommand command = dataHelper.Database.GetStoredProcCommand(spName);

			//输出参数
			dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            
			// Delete needs only the ProductId. Every other action sends the full set of fields.
			if (action != DataProviderAction.Delete)
			{
				if (action == DataProviderAction.Create)
				{
					// Only creation sends the fields that fix a product's kind and category, plus
					// a UTC AddedDate. The new id comes back through this output parameter, and
					// AddProduct reads it once Status reports success.
					dataHelper.Database.AddOutParameter(command, "ProductId", DbType.Int32, 4);
                    dataHelper.Database.AddInParameter(command, "ProductType", DbType.Int32, (int)product.ProductType);
                    dataHelper.Database.AddInParameter(command, "AuctionType", DbType.Int32, (int)product.AuctionType);
                    dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, product.CategoryId);
					dataHelper.Database.AddInParameter(command, "AddedDate", DbType.DateTime, DateTime.UtcNow);
				}
				else
				{
					// Update identifies the row by ProductId. It does not resend ProductType,
					// AuctionType, CategoryId or AddedDate.
					dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);
				}

				// Optional values all follow one rule. A null nullable or an empty string means
				// the parameter is not added at all, so the procedure gets nothing for that field.
				if (product.BrandId != null)
				{
					dataHelper.Database.AddInParameter(command, "BrandId", DbType.Int32, product.BrandId.Value);
				}
				if (!string.IsNullOrEmpty(product.SKU))
				{
					dataHelper.Database.AddInParameter(command, "SKU", DbType.String, product.SKU);
				}
                if (product.SupplierId != null)
                {
                    dataHelper.Database.AddInParameter(command, "SupplierId", DbType.Int32, product.SupplierId.Value);
                }
                if (!string.IsNullOrEmpty(product.SupplierName))
                {
                    dataHelper.Database.AddInParameter(command, "SupplierName", DbType.String, product.SupplierName);
                }
				// ProductName is always sent, even when it is null or empty.
				dataHelper.Database.AddInParameter(command, "ProductName", DbType.String, product.ProductName);
				if (!string.IsNullOrEmpty(product.ShortDescription))
				{
					dataHelper.Database.AddInParameter(command, "ShortDescription", DbType.String, product.ShortDescription);
				}
				if (!string.IsNullOrEmpty(product.Unit))
				{
					dataHelper.Database.AddInParameter(command, "Unit", DbType.String, product.Unit);
				}
				if (product.Points != null)
				{
					dataHelper.Database.AddInParameter(command, "Points", DbType.Int32, product.Points.Value);
				}
				if (!string.IsNullOrEmpty(product.Description))
				{
					dataHelper.Database.AddInParameter(command, "Description", DbType.String, product.Description);
				}

				if (!string.IsNullOrEmpty(product.Title))
				{
					dataHelper.Database.AddInParameter(command, "Title", DbType.String, product.Title);
				}

				if (!string.IsNullOrEmpty(product.Meta_Description))
				{
					dataHelper.Database.AddInParameter(command, "Meta_Description", DbType.String, product.Meta_Description);
				}
				if (!string.IsNullOrEmpty(product.Meta_Keywords))
				{
					dataHelper.Database.AddInParameter(command, "Meta_Keywords", DbType.String, product.Meta_Keywords);
				}
				if (!string.IsNullOrEmpty(product.ThumbnailsUrl))
				{
					dataHelper.Database.AddInParameter(command, "ThumbnailsUrl", DbType.String, product.ThumbnailsUrl);
				}
				if (!string.IsNullOrEmpty(product.InFocusImageUrl))
				{
					dataHelper.Database.AddInParameter(command, "InFocusImageUrl", DbType.String, product.InFocusImageUrl);
				}
				// The four flag booleans are always sent, as are ParticipateInDiscount, SalePrice
				// and Upselling further down.
				dataHelper.Database.AddInParameter(command, "Recommended", DbType.Boolean, product.Recommended);
				dataHelper.Database.AddInParameter(command, "Latest", DbType.Boolean, product.Latest);
				dataHelper.Database.AddInParameter(command, "Hotsale", DbType.Boolean, product.Hotsale);
				dataHelper.Database.AddInParameter(command, "SpecialOffer", DbType.Boolean, product.SpecialOffer);
				if (product.CostPrice != null)
				{
					dataHelper.Database.AddInParameter(command, "CostPrice", DbType.Currency, product.CostPrice.Value);
				}
				if (product.MarketPrice != null)
				{
					dataHelper.Database.AddInParameter(command, "MarketPrice", DbType.Currency, product.MarketPrice.Value);
				}

				// The whole product object is serialised into AttributeXml, in addition to the
				// separate column parameters.
				dataHelper.Database.AddInParameter(command, "AttributeXml", DbType.String, Serializer.ConvertToString(product));

				if (product.GroupQuantity != null)
				{
					// The nullable itself is passed here rather than .Value. It is only added once
					// the check shows it has a value.
					dataHelper.Database.AddInParameter(command, "GroupQuantity", DbType.Int32, product.GroupQuantity);
				}

				dataHelper.Database.AddInParameter(command, "ParticipateInDiscount", DbType.Boolean, product.ParticipateInDiscount);
				// SalePrice is sent on every create and update, whatever its value.
				dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency, product.SalePrice);
				if (product.Weight != null)
				{
					dataHelper.Database.AddInParameter(command, "Weight", DbType.Int32, product.Weight.Value);
				}
				if (product.StartTime != null)
				{
					// StartTime and ClosingTime are passed as the nullable values and added only
					// when set.
					dataHelper.Database.AddInParameter(command, "StartTime", DbType.DateTime, product.StartTime);
				}
				if (product.ClosingTime != null)
				{
					dataHelper.Database.AddInParameter(command, "ClosingTime", DbType.DateTime, product.ClosingTime);
				}
				if (product.QuantityLimit != null)
				{
					dataHelper.Database.AddInParameter(command, "QuantityLimit", DbType.Int32, product.QuantityLimit.Value);
				}
				if (product.OriginalPrice != null)
				{
					dataHelper.Database.AddInParameter(command, "OriginalPrice", DbType.Currency, product.OriginalPrice.Value);
				}
				if (product.Stock != null)
				{
					dataHelper.Database.AddInParameter(command, "Stock", DbType.Int32, product.Stock.Value);
				}
				dataHelper.Database.AddInParameter(command, "Upselling", DbType.Boolean, product.Upselling);
			}
			else
			{
				// Delete sends the id alone. The Status output added above is still present.
				dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);
			}

			return command;
		}

		private DbCommand CreateProductAttributeInsertCommand(ProductInfo product)
		{
			// An empty list throws just like a null one, so callers must check Count before
			// calling, as AddProduct does.
			if (product == null || product.Attributes == null || product.Attributes.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			// Placeholder text that lets the command exist while row parameters are added. It is
			// overwritten once the batch is complete.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (AttributeValueInfo attributeValueInfo in product.Attributes)
			{
				builder.Append("INSERT INTO Lanvoza_ProductAttributes(ProductId, AttributeId, ValueStr)").Append(
					" VALUES(@ProductId").Append(",@AttributeId").Append(rowIndex).Append(",@ValueStr").Append(rowIndex).Append(");");

				// The suffix keeps each row's parameter names unique within the single command.
				dataHelper.Database.AddInParameter(command, "AttributeId" + rowIndex, DbType.Int32,
				                                   attributeValueInfo.AttributeId);
				dataHelper.Database.AddInParameter(command, "ValueStr" + rowIndex, DbType.String,
				                                   attributeValueInfo.ValueStr);
				rowIndex++;
			}
			// The finished batch replaces the placeholder only after the loop, once every row's
			// statement is known.
			command.CommandText = builder.ToString();
			// One @ProductId serves every row of the batch, so all rows get the same product.
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}

		/// <summary>
		/// Same batching as the attribute helper, for images: ImageTypeId, ImageUrl and Description
		/// per row, with a zero-based suffix.
		/// </summary>
		private DbCommand CreateProductImagesInsertCommand(ProductInfo product)
		{
			if (product == null || product.Images == null || product.Images.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (ProductImageInfo productImageInfo in product.Images)
			{
				builder.Append("INSERT INTO Lanvoza_ProductImages(ProductId,ImageTypeId,ImageUrl,Description) VALUES(").Append(
					"@ProductId").Append(",@ImageTypeId").Append(rowIndex).Append(",@ImageUrl").Append(rowIndex).Append(",@Description").Append(
						rowIndex).
					Append(");");
				// The parameter is always added but only gets a value when the image has an
				// ImageTypeId. Otherwise it stays without a value.
				dataHelper.Database.AddInParameter(command, "ImageTypeId" + rowIndex, DbType.Int32);
				if (productImageInfo.ImageTypeId != null)
				{
					dataHelper.Database.SetParameterValue(command, "ImageTypeId" + rowIndex, productImageInfo.ImageTypeId.Value);
				}
				dataHelper.Database.AddInParameter(command, "ImageUrl" + rowIndex, DbType.String);
				// Url and Description are added first and their values set afterwards, with no
				// null check.
				dataHelper.Database.SetParameterValue(command, "ImageUrl" + rowIndex, productImageInfo.ImageUrl);
				dataHelper.Database.AddInParameter(command, "Description" + rowIndex, DbType.String);
				dataHelper.Database.SetParameterValue(command, "Description" + rowIndex, productImageInfo.Description);
				rowIndex++;
			}

			command.CommandText = builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}

		private DbCommand CreateProductOptionsInsertCommand(ProductInfo product)
		{
			if (product == null || product.Options == null || product.Options.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (ProductLookupListInfo productLookupListsInfo in product.Options
				)
			{
				builder.Append(
					"INSERT INTO Lanvoza_ProductOptions (ProductId, CLListId, CLLItemId, SalePrice, ParticipateInDiscount, Description,IsDefault)")
					.Append(" VALUES(@ProductId").Append(",@CLListId").Append(rowIndex).Append(",@CLLItemId").Append(
							rowIndex)
					.Append(",@SalePrice").Append(rowIndex).Append(",@ParticipateInDiscount").Append(rowIndex).Append(",@Description")
					.Append(rowIndex).Append(",@IsDefault").Append(rowIndex).Append(");");

				// The values are copied straight from each option. Unlike UpdateProductOptions,
				// SalePrice is passed without a null check.
				dataHelper.Database.AddInParameter(command, "CLListId" + rowIndex, DbType.Int32, productLookupListsInfo.CLListId);
				dataHelper.Database.AddInParameter(command, "CLLItemId" + rowIndex, DbType.Int32,
				                                   productLookupListsInfo.CLLItemId);
				dataHelper.Database.AddInParameter(command, "SalePrice" + rowIndex, DbType.Currency,
				                                   productLookupListsInfo.SalePrice);
				dataHelper.Database.AddInParameter(command, "ParticipateInDiscount" + rowIndex, DbType.Boolean,
				                                   productLookupListsInfo.ParticipateInDiscount);
				dataHelper.Database.AddInParameter(command, "Description" + rowIndex, DbType.String,
				                                   productLookupListsInfo.Description);
				dataHelper.Database.AddInParameter(command, "IsDefault" + rowIndex, DbType.Boolean,
				                                   productLookupListsInfo.IsDefault);
				rowIndex++;
			}

			command.CommandText = builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}

		/// <summary>
		/// Same batching for related products: RelatedProductId and RelatedTypeId per row.
		/// </summary>
		private DbCommand CreateRelatedProductsInsertCommand(ProductInfo product)
		{
			if (product == null || product.RelatedProducts == null || product.RelatedProducts.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (RelatedProductInfo relatedProductInfo in product.RelatedProducts)
			{
				builder.Append(
					"INSERT INTO Lanvoza_RelatedProducts(ProductId, RelatedProductId, RelatedTypeId) VALUES(").Append(
						"@ProductId").Append(",@RelatedProductId").Append(rowIndex).Append(",@RelatedTypeId").Append(rowIndex).Append(");");

				dataHelper.Database.AddInParameter(command, "RelatedProductId" + rowIndex, DbType.Int32);
				dataHelper.Database.SetParameterValue(command, "RelatedProductId" + rowIndex, relatedProductInfo.RelatedProductId);
				dataHelper.Database.AddInParameter(command, "RelatedTypeId" + rowIndex, DbType.Int32);
				dataHelper.Database.SetParameterValue(command, "RelatedTypeId" + rowIndex, relatedProductInfo.RelatedTypeId);
				rowIndex++;
			}

			command.CommandText = builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}

		private DbCommand CreateExtendCategoriesInsertCommand(ProductInfo product)
		{
			if (product == null || product.ExtendCategories == null || product.ExtendCategories.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (ExpandCategory expandCategory in product.ExtendCategories)
			{
				builder.Append(
					"INSERT INTO Lanvoza_ProductExtendCategories(ProductId, CategoryId) VALUES(").Append("@ProductId").Append(
						",@CategoryId").Append(rowIndex).Append(");");

				dataHelper.Database.AddInParameter(command, "CategoryId" + rowIndex, DbType.Int32);
				dataHelper.Database.SetParameterValue(command, "CategoryId" + rowIndex, expandCategory.CategoryId);
				rowIndex++;
			}

			command.CommandText = builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}

		/// <summary>
		/// Same batching for package items: PackageProductId and Quantity per row.
		/// </summary>
		private DbCommand CreatePackageItemsInsertCommand(ProductInfo product)
		{
			if (product == null || product.PackageItems == null || product.PackageItems.Count == 0)
			{
				throw new System.ArgumentNullException("product");
			}

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			DbCommand command = dataHelper.Database.GetSqlStringCommand("temp command text");
			foreach (PackageSalesItemInfo packageSalesItemInfo in product.PackageItems)
			{
				builder.Append("INSERT INTO Lanvoza_PackageItems(ProductId, PackageProductId, Quantity) VALUES(").Append(
					"@ProductId").Append(",@PackageProductId").Append(rowIndex).Append(", @Quantity").Append(rowIndex).Append(");");

				dataHelper.Database.AddInParameter(command, "PackageProductId" + rowIndex, DbType.Int32,
				                                   packageSalesItemInfo.PackageProductId);
				dataHelper.Database.AddInParameter(command, "Quantity" + rowIndex, DbType.Int32, packageSalesItemInfo.Quantity);
				rowIndex++;
			}

			command.CommandText = builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);

			return command;
		}
		#endregion
		/// <summary>
		/// 更新商品模板和分类
		/// </summary>
		/// <param name="product">产品信息的 ProductInfo 实例</param>
		/// <returns></returns>
		public override ProductActionStatus UpdateProductTemplet(ProductInfo product)
		{
			// Sends only the product id and category id to the procedure.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductTempletAndCategory_Update");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, product.ProductId);
			dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, product.CategoryId);
			// Reports success only when the procedure affects exactly one row. Any other count,
			// including 0 for an unknown id, becomes UnknowError.
			if (dataHelper.Database.ExecuteNonQuery(command) == 1)
			{
				return ProductActionStatus.Success;
			}
			return ProductActionStatus.UnknowError;
		}

		public override void ResetProductAddion(int productId)
		{
			// Runs the clear procedure for one product. The affected-row count is ignored, so the
			// caller gets no result.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductAttributeAndOptions_Clear");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.ExecuteNonQuery(command);
		
		}

		/// <summary>
		/// 添加商品表信息
		/// </summary>
		/// <param name="product">添加商品对象</param>
		/// <returns></returns>
		public override ProductActionStatus AddProduct(ProductInfo product)
		{
			// A null product returns UnknowError without touching the database.
			if (product == null)
			{
				return ProductActionStatus.UnknowError;
			}
			// The main command is built before the connection opens. It then runs with the
			// transaction below, so every insert for the new product commits or rolls back
			// together.
			DbCommand insertProductCommand = CreateProductCommand(product, DataProviderAction.Create);
			ProductActionStatus result = ProductActionStatus.UnknowError;
			// A dedicated connection carries the transaction. The using block closes it even on
			// the rethrow path.
			using (DbConnection connection = dataHelper.Database.CreateConnection())
			{
				connection.Open();
				DbTransaction transaction = connection.BeginTransaction();
				try
				{
					dataHelper.Database.ExecuteNonQuery(insertProductCommand, transaction);
					// Status comes from the procedure's output parameter, cast to
					// ProductActionStatus. Only Success allows the child rows to be written.
					result = (ProductActionStatus)dataHelper.Database.GetParameterValue(insertProductCommand, "Status");
					if (result == ProductActionStatus.Success)
					{
                        // The new id is written into the product before the child commands are
                        // built, because each of them reads product.ProductId for its shared
                        // @ProductId.
                        product.ProductId = (int)dataHelper.Database.GetParameterValue(insertProductCommand, "ProductId");
					    // Each child list is written only when it has items. This also keeps the
					    // helpers from throwing on empty lists.
					    if (product.Attributes != null && product.Attributes.Count > 0)
					    {
					        DbCommand insertProductAttributeCommand = CreateProductAttributeInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertProductAttributeCommand, transaction);
					    }
					    if (product.Images != null && product.Images.Count > 0)
					    {
					        DbCommand insertProductImagesCommand = CreateProductImagesInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertProductImagesCommand, transaction);
					    }
					    if (product.Options != null && product.Options.Count > 0)
					    {
					        DbCommand insertProductOptionsCommand = CreateProductOptionsInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertProductOptionsCommand, transaction);
					    }
					    if (product.RelatedProducts != null && product.RelatedProducts.Count > 0)
					    {
					        DbCommand insertRelatedProductsCommand = CreateRelatedProductsInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertRelatedProductsCommand, transaction);
					    }
					    if (product.ExtendCategories != null && product.ExtendCategories.Count > 0)
					    {
					        DbCommand insertExtendCategoriesCommand = CreateExtendCategoriesInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertExtendCategoriesCommand, transaction);
					    }
					    // Package items are stored only for products whose AuctionType is Package.
					    // For any other type the list is ignored.
					    if (product.AuctionType == AuctionType.Package && product.PackageItems != null &&
					        product.PackageItems.Count > 0)
					    {
					        DbCommand insertPackageItemsCommand = CreatePackageItemsInsertCommand(product);
					        dataHelper.Database.ExecuteNonQuery(insertPackageItemsCommand, transaction);
					    }
					    // Commit happens only after the product row and every child batch have
					    // succeeded.
					    transaction.Commit();
					}
					else
					{
						// A non-success Status rolls back, and that status value is returned to
						// the caller unchanged.
						transaction.Rollback();
					}
				}
				catch
				{
					// Any exception rolls back, closes the connection and is rethrown. Callers see
					// the original error instead of a status.
					transaction.Rollback();
					result = ProductActionStatus.UnknowError;
					connection.Close();
					throw;
				}
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Updates a product with two separate commands. The attribute rows are replaced first,
		/// then the update procedure runs. The return value is that procedure's Status output.
		/// </summary>
		public override ProductActionStatus UpdateProduct(ProductInfo product)
		{
			if (product == null)
			{
				return ProductActionStatus.UnknowError;
			}
			// The update command is built first but only executed after the attribute rows are
			// rewritten.
			DbCommand command = CreateProductCommand(product, DataProviderAction.Update);
			// product.Attributes is read without a null check, so callers must pass a non-null
			// list, even when it is empty.
			if (product.Attributes.Count > 0)
			{
				// The DELETE and the INSERTs run as one batch, so the old attributes are dropped
				// and the new ones written by the same command.
				DbCommand replaceAttributesCommand =
					dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductAttributes WHERE ProductId = @ProductId;");
				StringBuilder builder = new StringBuilder();
				int rowIndex = 0;
				foreach (AttributeValueInfo attributeValueInfo in product.Attributes)
				{
					// The index is incremented before use, so suffixes start at 1 here, unlike the
					// zero-based create helpers. Two attributes give @AttributeId1 and
					// @AttributeId2.
					rowIndex++;
					builder.Append("INSERT INTO Lanvoza_ProductAttributes (ProductId,AttributeId,ValueStr) ").Append(
						"VALUES (@ProductId, @AttributeId").Append(rowIndex).Append(", @ValueStr").Append(rowIndex).Append(");");

					dataHelper.Database.AddInParameter(replaceAttributesCommand, "AttributeId" + rowIndex, DbType.Int32,
					                                   attributeValueInfo.AttributeId);
					dataHelper.Database.AddInParameter(replaceAttributesCommand, "ValueStr" + rowIndex, DbType.String, attributeValueInfo.ValueStr);
				}
				// Empties the caller's list after its values have been copied into parameters. The
				// product leaves this method with no attributes in memory.
				product.Attributes.Clear();
				// Appends the INSERT statements after the DELETE, so the old rows are removed
				// before the new ones are written.
				replaceAttributesCommand.CommandText += builder.ToString();
				dataHelper.Database.AddInParameter(replaceAttributesCommand, "ProductId", DbType.Int32, product.ProductId);
				dataHelper.Database.ExecuteNonQuery(replaceAttributesCommand);
			}
			else
			{
				// With no attributes given, every stored attribute of the product is deleted.
				DbCommand deleteAttributesCommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductAttributes WHERE ProductId = @ProductId;");
				dataHelper.Database.AddInParameter(deleteAttributesCommand, "ProductId", DbType.Int32, product.ProductId);
				dataHelper.Database.ExecuteNonQuery(deleteAttributesCommand);
			}
			dataHelper.Database.ExecuteNonQuery(command);
			// The status comes only from the update procedure. The attribute commands' results are
			// not checked.
			return (ProductActionStatus)dataHelper.Database.GetParameterValue(command, "Status");
		}

		/// <summary>
		/// 删除商品表信息
		/// </summary>
		/// <param name="productIdList">商品id列表</param>
		/// <returns></returns>
		public override int DeleteProduct(IList<int> productIdList)
		{
			// A null or empty list returns 0 without creating a command.
			if ((productIdList == null) || (productIdList.Count == 0))
			{
				return 0;
			}

			// One command is reused for every id. Only the ProductId value changes between runs.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Product_Delete");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
			dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);

			int deletedCount = 0;
			foreach (int productId in productIdList)
			{
				dataHelper.Database.SetParameterValue(command, "ProductId", productId);
				dataHelper.Database.ExecuteNonQuery(command);
				// Counts only the ids whose Status output is 0. For example, ids 5, 7 and 9
				// returning Status 0, 1 and 0 give 2.
				if ((int)dataHelper.Database.GetParameterValue(command, "Status") == 0)
				{
					deletedCount++;
				}
			}

			return deletedCount;
		}

		/// <summary>
		/// 获取商品详细信息
		/// </summary>
		/// <param name="productId">商品ID</param>
		/// <returns></returns>
		public override ProductBrowseInfo GetProductDetails(int productId)
		{
			// The result sets are consumed in this order: product row, attributes, images,
			// options, related products, gift list. Once NextResult returns false, every later set
			// is skipped and the lists keep what was read so far.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Product_Get");
			ProductBrowseInfo productDetails = null;
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				ProductInfo product = null;
				if (reader.Read())
				{
					product = PopulateProductFromDataReader(reader);
				}
				// No first row means no product. The method returns null, and leaving the using
				// block disposes the reader.
				if (product == null)
				{
					return null;
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						// The product's child lists must already exist, since items are added to
						// them directly.
						product.Attributes.Add(PopulateAttributeValueFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Images.Add(PopulateImageFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						// Options are mapped by DataMapper, unlike the other sets, which use
						// mapping methods of this class.
						product.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.RelatedProducts.Add(PopulateRelatedProductFromDataReader(reader));
					}

				}

                DataTable giftList = null;
                if (reader.NextResult())
                {
                    // The gift list stays a raw DataTable and is not mapped into objects.
                    giftList = dataHelper.ConverDataReaderToDataTable(reader);
                }
                // This overload loads no user-specific prices, so the price argument is null.
                productDetails = new ProductBrowseInfo(product, null, null, giftList);

			}

			return productDetails;
		}

		/// <summary>
		/// 获取用户所属分站下的商品列表
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="userId"></param>
		/// <returns></returns>
		public override ProductBrowseInfo GetProductDetailsByAgent(int productId, int userId)
		{
			// Same result-set order as GetProductDetails(int), except the first row also carries
			// TemplatePrice, RankPrice and DiscountPrice.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductDetails_GetByAgent");
			ProductBrowseInfo productDetails = null;
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			// UserId is sent only for positive ids. A value of 0 or below means no user.
			if (userId > 0)
			{
				dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
			}

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				ProductInfo product = null;
				ProductUserPricesInfo userPrices = null;
				if (reader.Read())
				{
					product = PopulateProductFromDataReader(reader);
					// A null price column becomes 0, so a 0 in ProductUserPricesInfo can mean
					// either no price or a zero price.
					decimal templatePrice = (DBNull.Value == reader["TemplatePrice"]) ? 0M : (decimal)reader["TemplatePrice"];
					decimal rankPrice = (DBNull.Value == reader["RankPrice"]) ? 0M : (decimal)reader["RankPrice"];
					decimal discountPrice = (DBNull.Value == reader["DiscountPrice"]) ? 0M : (decimal)reader["DiscountPrice"];
					userPrices = new ProductUserPricesInfo(templatePrice, rankPrice, discountPrice);
				}
				// No row means no product, and the prices are discarded along with it.
				if (product == null)
				{
					return null;
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Attributes.Add(PopulateAttributeValueFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Images.Add(PopulateImageFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.RelatedProducts.Add(PopulateRelatedProductFromDataReader(reader));
					}
				}
				DataTable giftList = null;
				if (reader.NextResult())
				{
					giftList = dataHelper.ConverDataReaderToDataTable(reader);
				}
				// Unlike GetProductDetails(int), the user prices read from the first row are
				// passed along.
				productDetails = new ProductBrowseInfo(product, userPrices, null, giftList);
			}

			return productDetails;
		}

		/// <summary>
		/// 获取商品的详细信息(用户版本)
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="userId"></param>
		/// <returns></returns>
		public override ProductBrowseInfo GetProductDetailsByMember(int productId, int userId)
		{
			// Member counterpart of the agent read. Only the procedure name differs, and the
			// result handling is the same.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductDetails_Get");
			ProductBrowseInfo productDetails = null;
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			if (userId > 0)
			{
				dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
			}

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				ProductInfo product = null;
				ProductUserPricesInfo userPrices = null;
				if (reader.Read())
				{
					product = PopulateProductFromDataReader(reader);
					decimal templatePrice = (DBNull.Value == reader["TemplatePrice"]) ? 0M : (decimal)reader["TemplatePrice"];
					decimal rankPrice = (DBNull.Value == reader["RankPrice"]) ? 0M : (decimal)reader["RankPrice"];
					decimal discountPrice = (DBNull.Value == reader["DiscountPrice"]) ? 0M : (decimal)reader["DiscountPrice"];
					userPrices = new ProductUserPricesInfo(templatePrice, rankPrice, discountPrice);
				}
				if (product == null)
				{
					return null;
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Attributes.Add(PopulateAttributeValueFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Images.Add(PopulateImageFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
					}
				}

				if (reader.NextResult())
				{
					while (reader.Read())
					{
						product.RelatedProducts.Add(PopulateRelatedProductFromDataReader(reader));
					}
				}
				DataTable giftList = null;
				if (reader.NextResult())
				{
					giftList = dataHelper.ConverDataReaderToDataTable(reader);
				}
				productDetails = new ProductBrowseInfo(product, userPrices, null, giftList);
			}

			return productDetails;
		}

		/// <summary>
		/// 获取商品详细信息
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="includeExtra">是否包含商品规格信息，商品图片信息以及相关商品</param>
		/// <returns></returns>
		public override ProductInfo GetProductDetails(int productId, bool includeExtra)
		{
			// Sends IncludeExtra so the procedure can skip the extra result sets. This overload
			// never reads a gift list.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Product_Get");
			ProductInfo product = null;
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "IncludeExtra", DbType.Boolean, includeExtra);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					product = PopulateProductFromDataReader(reader);
				}
				if (product == null)
				{
					return null;
				}
				// When includeExtra is false, any remaining result sets are left unread and the
				// product keeps empty child lists.
				if (includeExtra)
				{
					if (reader.NextResult())
					{
						while (reader.Read())
						{
							product.Attributes.Add(PopulateAttributeValueFromDataReader(reader));
						}
					}
					if (reader.NextResult())
					{
						while (reader.Read())
						{
							product.Images.Add(PopulateImageFromDataReader(reader));
						}
					}
					if (reader.NextResult())
					{
						while (reader.Read())
						{
							product.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
						}
					}
					if (reader.NextResult())
					{
						while (reader.Read())
						{
							product.RelatedProducts.Add(PopulateRelatedProductFromDataReader(reader));
						}
					}
				}
			}

			return product;
		}

		/// <summary>
		/// 获取商品的选项列表(用户版本)
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="userId">用户id</param>
		/// <returns></returns>
		public override ProductLookupListGet GetProductLookupListByMember(int productId, int userId)
		{
			// Fills a ProductLookupListGet from two result sets. FillData loads the first under
			// the name Options. The second is mapped row by row into option objects and added as
			// one more table.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductOptions_Get");
			ProductLookupListGet result = new ProductLookupListGet();
			// Collects the mapped options from the second result set before they are converted
			// into a table.
			IList<ProductLookupListInfo> optionProductsList = new List<ProductLookupListInfo>();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			if (userId > 0)
			{
				dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
			}

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				result.FillData(reader, "Options");
				if (reader.NextResult())
				{
					while (reader.Read())
					{
						optionProductsList.Add(DataMapper.PopulateOptionFromDataReader(reader));
					}

					// The converted table is added only when a second result set exists.
					result.ProductOptionDataSet.Tables.Add(result.ConvertToDataTable(optionProductsList));
				}
				// SetRelations runs only after all tables are in place, so the relations can
				// reference the added table.
				result.SetRelations();
			}

			return result;
		}

		/// <summary>
		/// 获取商品列表
		/// </summary>
		/// <param name="query">商品查询ProductQuery对象</param>
		/// <returns></returns>
		public override RecordTable GetProducts(ProductQuery query)
		{
			// A null query returns an empty RecordTable. A non-null query must have a non-null
			// Page.
			if (query == null)
			{
				return new RecordTable();
			}

			RecordTable result = new RecordTable();
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Products_Get");
			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);

			// CategoryId is a separate procedure parameter, sent only when set.
			if (query.CategoryId != null)
			{
				dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId.Value);
			}

			// SqlGenerator builds the filter SQL from the query and the helper. It reaches the
			// procedure as a string parameter.
			dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String,
			                                   SqlGenerator.BuildProductBrowseQuery(query, dataHelper));

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				result.Items = dataHelper.ConverDataReaderToDataTable(reader);
				// Same two-result-set layout as GetBrandCategories: page rows first, then the
				// total when IsCount is true.
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}

		/// <summary>
		/// 获取订单销售的商品列表
		/// </summary>
		/// <param name="query">用来描述产品查询条件的 ProductQuery 对象</param>
		/// <returns></returns>
		public override RecordTable GetProductToCreateOrder(ProductQuery query)
		{
			// Same procedure and paging as GetProducts. Only the SqlGenerator builder differs:
			// here it produces the order-creation query.
			if (query == null)
			{
				return new RecordTable();
			}
			RecordTable result = new RecordTable();
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Products_Get");
			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);

			if (query.CategoryId != null)
			{
				dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId.Value);
			}

			dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String,
			                                   SqlGenerator.BuildProductOrderQuery(query, dataHelper));

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				result.Items = dataHelper.ConverDataReaderToDataTable(reader);
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}

		/// <summary>
		/// 更新商品选项
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="options">商品选项列表</param>
		/// <returns></returns>
		public override bool UpdateProductOptions(int productId, Dictionary<int, ProductLookupListInfo> options)
		{
			// The DELETE and every INSERT run as one batch, so the product's options are replaced
			// entirely by the dictionary's contents.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductOptions WHERE ProductId = @ProductId;");

			StringBuilder builder = new StringBuilder();
			int rowIndex = 0;
			// Each dictionary key is used as the CLLItemId of its option. rowIndex is incremented
			// before use, so parameter suffixes start at 1: two options give @CLListId1 and
			// @CLListId2.
			foreach (int itemId in options.Keys)
            {
				rowIndex++;
                builder.Append(
                    "INSERT INTO Lanvoza_ProductOptions (ProductId, CLListId, CLLItemId, SalePrice, ParticipateInDiscount, Description, IsDefault) ").Append(
                        "VALUES(@ProductId, @CLListId").Append(rowIndex).Append(", @CLLItemId").Append(rowIndex).Append(", @SalePrice").Append(rowIndex).Append(", @ParticipateInDiscount").Append(rowIndex).Append(", @Description").Append(rowIndex).Append(", @IsDefault").Append(rowIndex).Append(")");

				// Each value is looked up by key for every field. The key, not the option's own
				// CLLItemId, is what gets stored.
				dataHelper.Database.AddInParameter(command, "CLListId" + rowIndex, DbType.Int32, options[itemId].CLListId);
				dataHelper.Database.AddInParameter(command, "CLLItemId" + rowIndex, DbType.Int32, itemId);
				// SalePrice is always added but only gets a value when the option has one.
				dataHelper.Database.AddInParameter(command, "SalePrice" + rowIndex, DbType.Currency);
				if (options[itemId].SalePrice != null)
				{
					dataHelper.Database.SetParameterValue(command, "SalePrice" + rowIndex, options[itemId].SalePrice.Value);
				}
				dataHelper.Database.AddInParameter(command, "ParticipateInDiscount" + rowIndex, DbType.Boolean,
				                                   options[itemId].ParticipateInDiscount);
				dataHelper.Database.AddInParameter(command, "Description" + rowIndex, DbType.String,
				                                   options[itemId].Description);
				dataHelper.Database.AddInParameter(command, "IsDefault" + rowIndex, DbType.Boolean, options[itemId].IsDefault);
			}
			// Empties the caller's dictionary once its values are in parameters.
			options.Clear();
			// Appends the INSERTs after the DELETE, so the deletion runs first within the batch.
			command.CommandText += builder.ToString();
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);

			// True when the batch affects any row. With an empty dictionary, it is true only if
			// the DELETE removed at least one old option.
			return dataHelper.Database.ExecuteNonQuery(command) > 0;
		}

		/// <summary>
		/// 获取商品的扩展分类列表
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <returns></returns>
		public override IList<CategoryInfo> GetExtendCategories(int productId)
		{
			// Returns the full category rows linked to the product through the extend-category
			// table. The list is empty when there are none.
			IList<CategoryInfo> result = new List<CategoryInfo>();
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT c.* FROM Lanvoza_Categories c INNER JOIN Lanvoza_ProductExtendCategories pec ON c.CategoryId = pec.CategoryId WHERE pec.ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				while (reader.Read())
				{
					result.Add(PopulateCategoryFromDataReader(reader));
				}
			}

			return result;
		}

		/// <summary>
		/// 获取商品的商品销售组合中的所有商品列表
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <returns></returns>
		public override IList<ProductInfo> GetPackageProducts(int productId)
		{
			// Returns the component products of a package: every product row whose id appears as a
			// PackageProductId for this product.
			IList<ProductInfo> productIds = new List<ProductInfo>();
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT p.* FROM Lanvoza_Products p INNER JOIN Lanvoza_PackageItems pis ON p.ProductId = pis.PackageProductId WHERE pis.ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				while (reader.Read())
				{
					productIds.Add(PopulateProductFromDataReader(reader));
				}
			}

			return productIds;
		}

		/// <summary>
		/// 获取商品信息列表
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <returns></returns>
		public override Dictionary<int, ProductLookupListInfo> GetProductOptions(int productId)
		{
			// Keyed by CLLItemId. A null SalePrice stays null and a null Description becomes null.
			// The other columns are cast directly and must be non-null.
			Dictionary<int, ProductLookupListInfo> options = new Dictionary<int, ProductLookupListInfo>();
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductOptions WHERE ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				while (reader.Read())
				{
					decimal? salePrice = null;
					if (DBNull.Value != reader["SalePrice"])
					{
						salePrice = (decimal)reader["SalePrice"];
					}
					string description = (DBNull.Value == reader["Description"]) ? null : (string)reader["Description"];
					int itemId = (int)reader["CLLItemId"];
					// Dictionary.Add throws when two rows share a CLLItemId, so that id must be
					// unique per product.
					options.Add(itemId, new ProductLookupListInfo((int)reader["ProductId"], (int)reader["CLListId"], itemId,
					                                           salePrice, (bool)reader["ParticipateInDiscount"], description, (bool)reader["IsDefault"]));
				}
			}

			return options;
		}

		/// <summary>
		/// 获取商品相关商品分类列表
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <returns></returns>
		public override DataSet GetRelatedProducts(int productId)
		{
			// Table 0 lists each distinct RelatedTypeId the product uses, with its type Name. The
			// RIGHT OUTER JOIN keeps ids that have no type row, whose Name is then null. Table 1
			// lists the related products that are not deleted, each with its RelatedTypeId.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT DISTINCT rpt.[Name], rp.RelatedTypeId FROM Lanvoza_RelatedProductTypes rpt RIGHT OUTER JOIN Lanvoza_RelatedProducts rp ON rpt.RelatedTypeId = rp.RelatedTypeId WHERE rp.ProductId = @ProductId;SELECT p.*, rp.RelatedTypeId FROM Lanvoza_Products p INNER JOIN Lanvoza_RelatedProducts rp ON p.ProductId = rp.RelatedProductId WHERE rp.ProductId = @ProductId AND p.Deleted = 0");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);

			DataSet dataSet = dataHelper.Database.ExecuteDataSet(command);
			// The relation is created with constraints. Table 0 is built from the same
			// RelatedProducts rows as table 1, so every child RelatedTypeId finds its parent.
			dataSet.Relations.Add("RelatedProducts", dataSet.Tables[0].Columns["RelatedTypeId"],
			                      dataSet.Tables[1].Columns["RelatedTypeId"]);
			return dataSet;
		}

		/// <summary>
		/// 获取团购的商品数量
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <returns></returns>
		public override int GetGroupPurchaseQuantity(int productId)
		{
			// SUM over no rows returns NULL, which becomes 0. A non-null sum is unboxed to int.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT SUM(Quantity) FROM Lanvoza_GroupPurchaseRecords WHERE ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			object quantity = dataHelper.Database.ExecuteScalar(command);
			if (quantity != DBNull.Value)
			{
				return (int)quantity;
			}
			return 0;
		}

		/// <summary>
		/// 获取商品的图标信息
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="imageId">商品图片Id</param>
		/// <returns></returns>
		public override ProductImageItemInfo GetProductIcon(int? productId, int? imageId)
		{
			// Selects the thumbnail columns under the same aliases that GetProductImage uses, so
			// both methods share one constructor mapping.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT ImageId, Length_Thumbnail AS Length, ContentType, Content_Thumbnail AS Content, DateLastUpdated, Width_Thumbnail AS Width, Height_Thumbnail AS Height FROM Lanvoza_ProductImage");
			// productId takes precedence over imageId. When both are null, no WHERE clause is
			// added and the first row of the whole table is returned.
			if (productId != null)
			{
				command.CommandText = command.CommandText + " WHERE ProductId = @ProductId";
				dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId.Value);
			}
			else if (imageId != null)
			{
				// Reached only when productId is null.
				command.CommandText = command.CommandText + " WHERE ImageId = @ImageId";
				dataHelper.Database.AddInParameter(command, "ImageId", DbType.Int32, imageId.Value);
			}

			ProductImageItemInfo item = null;
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					// The item carries the productId argument, not a column, so it is null when
					// the lookup used imageId. A null ContentType becomes an empty string, and the
					// other columns must be non-null.
					item = new ProductImageItemInfo(productId, (int)reader["ImageId"], (int)reader["Length"],
					                                (byte[])reader["Content"], (DBNull.Value == reader["ContentType"]) ? string.Empty : (string)reader["ContentType"], 
													(DateTime)reader["DateLastUpdated"],(int)reader["Width"], (int)reader["Height"]);
				}
			}
			return item;
		}

		/// <summary>
		/// 获取商品图片信息
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="imageId">商品图片Id</param>
		/// <returns></returns>
		public override ProductImageItemInfo GetProductImage(int? productId, int? imageId)
		{
			// Full-size counterpart of GetProductIcon, with the same filter precedence.
			DbCommand command = dataHelper.Database.GetSqlStringCommand(
				"SELECT ImageId, Length, ContentType, Content, DateLastUpdated, Width, Height FROM Lanvoza_ProductImage");
			if (productId != null)
			{
				command.CommandText = command.CommandText + " WHERE ProductId = @ProductId";
				dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId.Value);
			}
			else if (imageId != null)
			{
				command.CommandText = command.CommandText + " WHERE ImageId = @ImageId";
				dataHelper.Database.AddInParameter(command, "ImageId", DbType.Int32, imageId.Value);
			}

			ProductImageItemInfo item = null;
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					// Same mapping as GetProductIcon, applied to the full-size columns.
					item = new ProductImageItemInfo(productId, (int)reader["ImageId"], (int)reader["Length"],
													(byte[])reader["Content"], 
													(DBNull.Value == reader["ContentType"]) ? string.Empty : (string)reader["ContentType"], 
													(DateTime)reader["DateLastUpdated"], (int)reader["Width"], (int)reader["Height"]);
				}
			}

			return item;
		}

		/// <summary>
		/// 添加商品到目录分类
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="categoryId">分类id</param>
		/// <returns></returns>
		public override bool AddProductToCategory(int productId, int categoryId)
		{
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductExpandCategory_Add");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, categoryId);
			// True only when exactly one row is affected.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 将产品从分类目录移除
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="categoryId">目录id</param>
		/// <returns></returns>
		public override bool RemoveProductFromCategory(int productId, int categoryId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductExtendCategories WHERE ProductId = @ProductId AND CategoryId = @CategoryId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, categoryId);
			// True only when exactly one extend-category row was deleted. A missing pair gives
			// false.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 添加产品属性
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="attribute">产品属性</param>
		/// <returns></returns>
		public override bool AddAttributeToProduct(int productId, AttributeValueInfo attribute)
		{
			// A null attribute returns false without running the procedure.
			if (attribute == null)
			{
				return false;
			}
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductAttribute_Add");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attribute.AttributeId);
			// An empty ValueStr is not sent at all.
			if (!string.IsNullOrEmpty(attribute.ValueStr))
			{
				dataHelper.Database.AddInParameter(command, "ValueStr", DbType.String, attribute.ValueStr);
			}

			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 移除产品属性
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="attributeId">属性id</param>
		/// <returns></returns>
		public override bool RemoveAttributeFromProduct(int productId, int attributeId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductAttributes WHERE ProductId = @ProductId AND AttributeId = @AttributeId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
			// True only when exactly one matching attribute row was removed.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 添加属性到产品
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="lookupItem">产品查询数据信息</param>
		/// <returns></returns>
		public override bool AddLookupItemToProduct(int productId, ProductLookupListInfo lookupItem)
		{
			if (lookupItem == null)
			{
				return false;
			}
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductLookupItem_Add");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, lookupItem.CLListId);
			// CLLItemId is sent only when it is positive.
			if (lookupItem.CLLItemId > 0)
			{
				dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, lookupItem.CLLItemId);
			}
			decimal? salePrice = lookupItem.SalePrice;
			// The price is sent only when it has a value above 0. Null, 0 and negative prices are
			// all left out.
			if ((salePrice.GetValueOrDefault() > 0M) && (salePrice != null))
			{
				dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency, lookupItem.SalePrice);
			}
			dataHelper.Database.AddInParameter(command, "ParticipateInDiscount", DbType.Boolean, lookupItem.ParticipateInDiscount);
			if (!string.IsNullOrEmpty(lookupItem.Description))
			{
				dataHelper.Database.AddInParameter(command, "Description", DbType.String, lookupItem.Description);
			}

			// True only when the procedure reports exactly one affected row.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 从产品信息查找列表中移除属性
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="cLListId">CLListId</param>
		/// <returns></returns>
		public override bool RemoveLookupItemFromProduct(int productId, int cLListId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductOptions WHERE ProductId = @ProductId AND CLListId = @CLListId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
			// Removes every option row of the product under that list id. It returns true only
			// when exactly one row was removed, so a list with several items reports false even
			// though they were all deleted.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 添加商品查找信息条目到商品查找列表
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="cLListId">CLListId</param>
		/// <param name="option">产品查找列表信息</param>
		/// <returns></returns>
		public override bool AddOptionToLookupItem(int productId, int cLListId, ProductLookupListInfo option)
		{
			if (option == null)
			{
				return false;
			}
			// Same procedure as AddLookupItemToProduct, except the list id comes from the argument
			// and CLLItemId is always sent.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductLookupItem_Add");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
			dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, option.CLLItemId);
			decimal? salePrice = option.SalePrice;
			if ((salePrice.GetValueOrDefault() > 0M) && (salePrice != null))
			{
				dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency, option.SalePrice);
			}
			dataHelper.Database.AddInParameter(command, "ParticipateInDiscount", DbType.Boolean,
			                                   option.ParticipateInDiscount);
			if (!string.IsNullOrEmpty(option.Description))
			{
				dataHelper.Database.AddInParameter(command, "Description", DbType.String, option.Description);
			}

			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 移除商品查找列表信息选项
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="cLListId">产品查询列表CLListId</param>
		/// <param name="cLLItemId">产品查询列表CLLItemId</param>
		/// <returns></returns>
		public override bool RemoveOptionFromLookupItem(int productId, int cLListId, int cLLItemId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductOptions WHERE ProductId = @ProductId AND CLListId = @CLListId AND CLLItemId = @CLLItemId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
			dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
			// True only when the single option row matching all three ids was removed.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 添加相关商品
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="relatedTypeId">相关产品类型</param>
		/// <param name="relatedProductId">相关产品类型id</param>
		/// <returns></returns>
		public override bool AddRelatedProduct(int productId, int relatedTypeId, int relatedProductId)
		{
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_RelatedProduct_Add");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			// A relatedTypeId of 0 or below is not sent.
			if (relatedTypeId > 0)
			{
				dataHelper.Database.AddInParameter(command, "RelatedTypeId", DbType.Int32, relatedTypeId);
			}
			dataHelper.Database.AddInParameter(command, "RelatedProductId", DbType.Int32, relatedProductId);
			// True only when exactly one row is affected.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 移除相关商品
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="relatedProductId">相关商品id</param>
		/// <returns></returns>
		public override bool RemoveRelatedProduct(int productId, int relatedProductId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_RelatedProducts WHERE ProductId = @ProductId AND RelatedProductId = @RelatedProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "RelatedProductId", DbType.Int32, relatedProductId);
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 将商品上架
		/// </summary>
		/// <param name="productIdList"></param>
		/// <returns></returns>
		public override int UpShelfProduct(IList<int> productIdList)
		{
			// Reuses one command. The result is the sum of affected rows, so ids that match no
			// product add 0. Example: ids 1, 2 and 999, where only the first two exist, return 2.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Products SET Upselling = 1 WHERE ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
			int updatedCount = 0;
			foreach (int productId in productIdList)
			{
				dataHelper.Database.SetParameterValue(command, "ProductId", productId);
				updatedCount += dataHelper.Database.ExecuteNonQuery(command);
			}

			return updatedCount;
		}

		/// <summary>
		/// 将商品下架
		/// </summary>
		/// <param name="productIdList"></param>
		/// <returns></returns>
		public override int OffShelfProduct(IList<int> productIdList)
		{
			// Counterpart of UpShelfProduct that sets Upselling to 0, with the same counting.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Products SET Upselling = 0 WHERE ProductId = @ProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
			int updatedCount = 0;
			foreach (int productId in productIdList)
			{
				dataHelper.Database.SetParameterValue(command, "ProductId", productId);
				updatedCount += dataHelper.Database.ExecuteNonQuery(command);
			}

			return updatedCount;
		}

		/// <summary>
		/// 添加商品到销售组合商品
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="packageItem">销售组合信息</param>
		/// <returns></returns>
		public override bool AddItemToPackageProduct(int productId, PackageSalesItemInfo packageItem)
		{
			// packageItem must be non-null. Returns true when the single INSERT adds one row.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_PackageItems (ProductId, PackageProductId, Quantity) VALUES(@ProductId, @PackageProductId, @Quantity)");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "PackageProductId", DbType.Int32, packageItem.PackageProductId);
			dataHelper.Database.AddInParameter(command, "Quantity", DbType.Int32, packageItem.Quantity);
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 移除销售组合商品
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="packageProductId">销售组合商品id</param>
		/// <returns></returns>
		public override bool RemoveItemFromPackageProduct(int productId, int packageProductId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_PackageItems WHERE ProductId = @ProductId AND PackageProductId = @PackageProductId");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "PackageProductId", DbType.Int32, packageProductId);
			// True only when exactly one package row was removed.
			return dataHelper.Database.ExecuteNonQuery(command) == 1;
		}

		/// <summary>
		/// 更新销售商品
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="selectName">销售时要选择的名称;多个名称按英文分号;隔开</param>
		public override void UpdateSaleSelect(int productId, string selectName)
		{
			// A null or empty name makes the call do nothing.
			if (string.IsNullOrEmpty(selectName))
			{
				return;
			}
			
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Product_SaleSelect");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "SelectName", DbType.String, selectName);
			dataHelper.Database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 同步库存
		/// </summary>
		/// <param name="productId">商品id</param>
		/// <param name="stock">库存</param>
		public override void UpdateProductStock(int productId, int? stock)
		{
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductStock_Update");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			// A null stock is not sent to the procedure.
			if (stock != null)
			{
				dataHelper.Database.AddInParameter(command, "Stock", DbType.Int32, stock.Value);
			}
			dataHelper.Database.ExecuteNonQuery(command);
		}


        /// <summary>
        /// A null image returns false without touching the database.
        /// </summary>
        public override bool AddImageToProduct(int productId, ProductImageInfo image)
        {
            if (image == null)
            {
                return false;
            }

            StringBuilder builder = new StringBuilder();
            DbCommand command = dataHelper.Database.GetSqlStringCommand("temp sql string");
            // The IF EXISTS guard makes the INSERT affect 0 rows for an unknown product, so the
            // method returns false in that case.
            builder.Append("IF EXISTS(SELECT ProductName FROM Lanvoza_Products WHERE ProductId = @ProductId)").Append(Environment.NewLine);
            builder.Append("INSERT INTO Lanvoza_ProductImages (ProductId, ImageTypeId, ImageUrl, Description) ").Append(
                "VALUES(@ProductId, @ImageTypeId, @ImageUrl, @Description)").Append(Environment.NewLine);

            // The two-statement text replaces the placeholder before any parameter is added.
            command.CommandText = builder.ToString();
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "ImageTypeId", DbType.Int32, image.ImageTypeId);
            dataHelper.Database.AddInParameter(command, "ImageUrl", DbType.String, image.ImageUrl);
            dataHelper.Database.AddInParameter(command, "Description", DbType.String, image.Description);

            return dataHelper.Database.ExecuteNonQuery(command) == 1;
        }

		/// <summary>
		/// 从产品列表中移除图片信息
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <param name="productImageId">图片信息id</param>
		/// <returns></returns>
		public override bool RemoveImageFromProduct(int productId, int productImageId)
		{
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductImages WHERE ProductId = @ProductId AND ProductImageId = @ProductImageId");
			dataHelper.Database.AddInParameter(command, "ProductImageId", DbType.Int32, productImageId);
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			// Returns true when at least one row is removed, unlike the methods above that require
			// exactly one.
			return dataHelper.Database.ExecuteNonQuery(command) > 0;
		}

		/// <summary>
		/// 获取产品图片列表
		/// </summary>
		/// <param name="productId">产品id</param>
		/// <returns></returns>
		public override DataSet GetProductImages(int productId)
		{
			// Table 0 lists the distinct image types the product uses, with their names. Table 1
			// holds all of the product's image rows.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT DISTINCT pit.Name, pic.ImageTypeId FROM Lanvoza_ProductImageTypes pit RIGHT OUTER JOIN Lanvoza_ProductImages pic ON pit.ImageTypeId = pic.ImageTypeId WHERE pic.ProductId = @ProductId;SELECT * FROM Lanvoza_ProductImages  WHERE ProductId = @ProductId ");

			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);

			DataSet dataSet = dataHelper.Database.ExecuteDataSet(command);
            // Same rule as for related products. The RIGHT OUTER JOIN lists every ImageTypeId that
            // this product's images use, even ids with no row in Lanvoza_ProductImageTypes, so
            // every image row finds its parent and the relation's constraints hold.
            dataSet.Relations.Add("ProductImages", dataSet.Tables[0].Columns["ImageTypeId"], dataSet.Tables[1].Columns["ImageTypeId"]);

			return dataSet;
		}

		/// <summary>
		/// 发表商品评价和咨询
		/// </summary>
		/// <param name="productReview"></param>
		/// <returns></returns>
		public override int AddReview(ProductReviewInfo productReview)
		{
			// Unlike most methods here, null input throws instead of returning a default.
			if (productReview == null)
			{
				throw new System.ArgumentNullException("productReview");
			}

			DbCommand command = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, ReviewText, RatingValue, ReviewTitle, ReviewDate,ReviewType,IsTopReview,ReviewLastDate) VALUES(@ProductId, @UserId, @ReviewText, @RatingValue, @ReviewTitle, @ReviewDate,@ReviewType,@IsTopReview,@ReviewLastDate)");

			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productReview.ProductId);
			// The reviewer comes from the current context user, not from productReview, so this
			// needs HiContext.Current.User to be set.
			dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, HiContext.Current.User.UserId);
			dataHelper.Database.AddInParameter(command, "ReviewText", DbType.String, productReview.ReviewText);
			dataHelper.Database.AddInParameter(command, "RatingValue", DbType.Int32, productReview.RatingValue);
			dataHelper.Database.AddInParameter(command, "ReviewTitle", DbType.String, productReview.ReviewTitle);
			// ReviewDate and ReviewLastDate get the same UTC time here. ReplyReview later moves
			// ReviewLastDate forward.
			dataHelper.Database.AddInParameter(command, "ReviewDate", DbType.DateTime, DateTime.UtcNow);
			dataHelper.Database.AddInParameter(command, "ReviewType", DbType.Int32, productReview.ReviewType);
			// New reviews are never marked as top reviews here.
			dataHelper.Database.AddInParameter(command, "IsTopReview", DbType.Boolean,false);
			dataHelper.Database.AddInParameter(command, "ReviewLastDate", DbType.DateTime, DateTime.UtcNow);

			// Returns the affected-row count, which is 1 for a stored review.
			return dataHelper.Database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Returns true when the user has bought the product more times than they have left rated
		/// reviews of type 1. Example: 2 order lines and 1 such review give true, while 1 and 1
		/// give false.
		/// </summary>
		public override bool isReview(int userId, int productId)
		{
			// Counts the order lines for the product whose order belongs to the user. The subquery
			// looks up the owner of each line's order.
			DbCommand command =
				dataHelper.Database.GetSqlStringCommand(
					"SELECT COUNT(oi.ProductId) AS CountNumber FROM Lanvoza_OrderItems oi WHERE oi.ProductId = @productId AND (SELECT Userid from Lanvoza_Orders WHERE OrderId = oi.OrderId ) = @UserId ");

			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);

			// -1 is only a starting value. COUNT always returns a row, so both counts are normally
			// replaced.
			int buyCount = -1;

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					buyCount = (int)reader["CountNumber"];
				}
				reader.Close();
			}

			// The second count includes only reviews with ReviewType 1 and a non-null RatingValue.
			command =
				dataHelper.Database.GetSqlStringCommand(
					"select count(ProductId) as CountNumber from Lanvoza_ProductReviews  WHERE ProductId =@productId AND UserId=@UserId AND ReviewType = 1 AND RatingValue IS NOT NULL");

			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);


			int reviewCount = -1;

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					reviewCount = (int)reader["CountNumber"];
				}
				reader.Close();
			}

			if (buyCount > reviewCount)
				return true;

			return false;
		}

		/// <summary>
		/// Stores a reply and moves the review's ReviewLastDate inside one transaction, so either
		/// both happen or neither does.
		/// </summary>
		public override bool ReplyReview(ProductReviewReplyInfo productReviewReply)
		{
			DbCommand addCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductReviewReplys(ReviewId,UserId,ReplyContent,ReplyType,ReplyDate) VALUES(@ReviewId,@UserId,@ReplyContent,@ReplyType,@ReplyDate)");

			dataHelper.Database.AddInParameter(addCommand, "ReviewId", DbType.Int32, productReviewReply.ReviewId);
			// As in AddReview, the replying user comes from the current context, not from the
			// reply object.
			dataHelper.Database.AddInParameter(addCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
			dataHelper.Database.AddInParameter(addCommand, "ReplyContent", DbType.String, productReviewReply.ReplyContent);
			dataHelper.Database.AddInParameter(addCommand, "ReplyType", DbType.Int32, productReviewReply.ReplyType);
			dataHelper.Database.AddInParameter(addCommand, "ReplyDate", DbType.DateTime, DateTime.UtcNow);

			// Uses the same UTC instant semantics as the reply date, so the review's last date
			// tracks its newest reply.
			DbCommand updateCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_ProductReviews SET ReviewLastDate = @ReviewLastDate where Reviewid=@Reviewid");
			dataHelper.Database.AddInParameter(updateCommand, "ReviewId", DbType.Int32, productReviewReply.ReviewId);
			dataHelper.Database.AddInParameter(updateCommand, "ReviewLastDate", DbType.DateTime, DateTime.UtcNow);

			int reviewReplysRecord = 0;
			int updateCommandRecord = 0;

			using (DbConnection connection = dataHelper.Database.CreateConnection())
			{
				connection.Open();
				DbTransaction transaction = connection.BeginTransaction();
				try
				{
					reviewReplysRecord = dataHelper.Database.ExecuteNonQuery(addCommand, transaction);
					updateCommandRecord = dataHelper.Database.ExecuteNonQuery(updateCommand, transaction);
					transaction.Commit();
				}
				catch
				{
					// Errors are rolled back and not rethrown. The counters then stay 0 and the
					// method returns false.
					transaction.Rollback();
				}
			}

			// True only when the reply was inserted and the review row was found and updated.
			if ((reviewReplysRecord > 0) && (updateCommandRecord > 0))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a new, empty ProductReviewInfo rather than null when no review has the id.
		/// </summary>
		public override ProductReviewInfo GetProductReviewInfo(long reviewid)
		{
			ProductReviewInfo productReviewInfo = new ProductReviewInfo();
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductReviews WHERE ReviewId = @ReviewId");
			// The long id is sent as an Int32 parameter.
			dataHelper.Database.AddInParameter(command, "ReviewId", DbType.Int32, reviewid);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					productReviewInfo = Lanvoza.Common.DataMapper.PopupProductReview(reader);
				}
			}
			return productReviewInfo;
		}

		/// <summary>
		/// 获得产品的评论和咨询
		/// </summary>
		/// <param name="query"></param>
		/// <param name="total"></param>
		/// <returns></returns>
		public override DataSet GetProductReviewsAndReplys(ProductReviewsAndReplysQuery query, out int total)
		{
			// Returns two tables related by ReviewId. The total comes from the Total output
			// parameter.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spf_ReviewsAndReplys_Get");

			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
			// The filter SQL built by SqlGenerator travels to the procedure as the sqlPopulate
			// string.
			dataHelper.Database.AddInParameter(command, "sqlPopulate", DbType.String, SqlGenerator.BuildReviewsAndReplysQuery(query, dataHelper));
			dataHelper.Database.AddOutParameter(command, "Total", DbType.Int32, 4);
			DataSet dataSet = dataHelper.Database.ExecuteDataSet(command);
			// The final false turns off constraints, so reply rows whose review is not in table 0
			// do not make Relations.Add throw.
			dataSet.Relations.Add("ReviewReplys", dataSet.Tables[0].Columns["ReviewId"], dataSet.Tables[1].Columns["ReviewId"], false);
			// Output parameters are read after ExecuteDataSet, once the procedure has finished.
			total = (int)dataHelper.Database.GetParameterValue(command, "Total");
			return dataSet;
		}

		/// <summary>
		/// 获取商品的评价统计
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="ratingValue">为0表示查询所有的为1~5，查询相应的</param>
		/// <returns></returns>
		public override int GetProductReviewStatistics(int productId, int ratingValue)
		{
			string sqlSring = string.Empty;
			// A value of 0 counts all reviews. Any value of 0 or below takes the unfiltered path.
			if (ratingValue > 0)
			{
				sqlSring = "SELECT COUNT(ReviewId) AS Count FROM Lanvoza_ProductReviews WHERE ProductId = @ProductId AND RatingValue=@RatingValue";
			}
			else
			{
				sqlSring = "SELECT COUNT(ReviewId) AS Count FROM Lanvoza_ProductReviews WHERE ProductId = @ProductId";
			}
			DbCommand command = dataHelper.Database.GetSqlStringCommand(sqlSring);
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			if (ratingValue > 0)
			{
				dataHelper.Database.AddInParameter(command, "RatingValue", DbType.Int32, ratingValue);
			}
			int reviewCount = 0;
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				// COUNT always returns one non-null row, so the DBNull check leaves the count
				// unchanged.
				if (reader.Read() && reader["Count"] != DBNull.Value)
				{
					reviewCount = (int)reader["Count"];
				}
			}
			return reviewCount;
		}


		/// <summary>
		/// 获取商品的评价统计的回复数量
		/// </summary>
		/// <param name="productId"></param>
		/// <returns></returns>
		public override int GetProductReviewReplysCount(int productId)
		{
			// Counts the replies to every review of the product in one query.
			string sqlString = "SELECT COUNT(ReplyId) AS Count FROM Lanvoza_ProductReviewReplys WHERE Reviewid IN (SELECT ReviewId FROM Lanvoza_ProductReviews WHERE ProductId=@ProductId)";
			DbCommand command = dataHelper.Database.GetSqlStringCommand(sqlString);
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			int reviewCount = 0;
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read() && reader["Count"] != DBNull.Value)
				{
					reviewCount = (int)reader["Count"];
				}
			}
			return reviewCount;
		}

		/// <summary>
		/// 获取商品的评价记录
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		public override RecordTable GetProductReviews(int productId, Pagination page)
		{
			// A null page is replaced by a default Pagination, so the call still runs.
			if (page == null)
			{
				page = new Pagination();
			}
			RecordTable result = new RecordTable();
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductReviews_Get");
			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, page.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, page.PageSize);
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, page.IsCount);
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				// Same two-result-set layout as the other paged reads: the rows, then the total
				// when IsCount is true.
				result.Items = dataHelper.ConverDataReaderToDataTable(reader);
				if (page.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}
			}

			return result;
		}

		/// <summary>
		/// 删除商品评论
		/// </summary>
		/// <param name="reviews"></param>
		/// <returns></returns>
		public override int DeleteReview(IList<int> reviews)
		{
			// Sums affected rows over the ids, so unknown ids add 0. The list must be non-null.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductReviews WHERE ReviewId = @ReviewId");
			dataHelper.Database.AddInParameter(command, "ReviewId", DbType.Int32);
			int deletedCount = 0;
			foreach (int reviewId in reviews)
			{
				dataHelper.Database.SetParameterValue(command, "ReviewId", reviewId);
				deletedCount += dataHelper.Database.ExecuteNonQuery(command);
			}

			return deletedCount;
		}

		/// <summary>
		/// 添加商品咨询
		/// </summary>
		/// <param name="productConsultation">商品咨询ProductConsultationInfo对象</param>
		/// <returns></returns>
		public override int AddConsultation(ProductConsultationInfo productConsultation)
		{
			// The batch inserts the row and then selects @@IDENTITY. ExecuteScalar returns that
			// value as a decimal, and Convert.ToInt32 turns it into the new id.
			DbCommand command =
				dataHelper.Database.GetSqlStringCommand(
					"INSERT INTO Lanvoza_ProductConsultations(ProductId, UserId, UserName, UserEmail, ConsultationText, ConsultationDate)" +
					"VALUES(@ProductId, @UserId, @UserName, @UserEmail, @ConsultationText, @ConsultationDate);SELECT @@IDENTITY");
			dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productConsultation.ProductId);
			// UserId is sent as a string parameter.
			dataHelper.Database.AddInParameter(command, "UserId", DbType.String, productConsultation.UserId);
			dataHelper.Database.AddInParameter(command, "UserName", DbType.String, productConsultation.UserName);
			dataHelper.Database.AddInParameter(command, "UserEmail", DbType.String, productConsultation.UserEmail);
			dataHelper.Database.AddInParameter(command, "ConsultationText", DbType.String, productConsultation.ConsultationText);
			dataHelper.Database.AddInParameter(command, "ConsultationDate", DbType.DateTime, productConsultation.ConsultationDate);

			object consultationId = dataHelper.Database.ExecuteScalar(command);
			// A null result gives 0.
			if (consultationId != null)
			{
				return Convert.ToInt32(consultationId);
			}
			return 0;
		}

		/// <summary>
		/// 获取商品的咨询和回复
		/// </summary>
		/// <param name="query"></param>
		/// <param name="total"></param>
		/// <returns></returns>
		public override DataSet GetProductConsultationsAndReplys(ProductConsultationsAndReplysQuery query, out int total)
		{
			// Same shape as GetProductReviewsAndReplys, with the tables related by ConsultationId.
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spf_ConsultationsAndReplys_Get");
			dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
			dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
			dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
			dataHelper.Database.AddInParameter(command, "sqlPopulate", DbType.String,
			                                   SqlGenerator.BuildConsultationsAndReplysQuery(query, dataHelper));
			dataHelper.Database.AddOutParameter(command, "Total", DbType.Int32, 4);
			DataSet dataSet = dataHelper.Database.ExecuteDataSet(command);
			// Constraints are off, so replies without a parent row on the current page do not
			// throw.
			dataSet.Relations.Add("ConsultationReplys", dataSet.Tables[0].Columns["ConsultationId"],
			                      dataSet.Tables[1].Columns["ConsultationId"], false);
			total = (int)dataHelper.Database.GetParameterValue(command, "Total");
			return dataSet;
		}

		/// <summary>
		/// 为了统计近一段时间搜索最多的关键字，我们将每次搜索的关键字记录到表中
		/// </summary>
		/// <param name="Keywords">关键字</param>
		public override void AddHotkeywords(string Keywords)
		{
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Hotkeywords_Log");
			dataHelper.Database.AddInParameter(command, "Keywords", DbType.String, Keywords);
			// Each call logs one search with its UTC time.
			dataHelper.Database.AddInParameter(command, "SearchTime", DbType.DateTime, DateTime.UtcNow);
			dataHelper.Database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 返回前指定数量的搜索关键词
		/// </summary>
		/// <param name="hotKeywordsNum"></param>
		/// <returns></returns>
		public override DataTable GetHotKeywords(int hotKeywordsNum)
		{
			DataTable data = null;
			// The count is written into the SQL text because TOP takes a literal here. Rows come
			// back ordered by Frequency, highest first.
			DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT TOP " + hotKeywordsNum + " * FROM Lanvoza_Hotkeywords ORDER BY Frequency DESC");
			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				data = dataHelper.ConverDataReaderToDataTable(reader);
			}
			return data;
		}

        /// <summary>
        /// Builds a product export with fixed column headings. Name, sale price, stock and focus
        /// image come from the product table, and every other column is a constant value.
        /// </summary>
        public override DataSet GetCSVData(IList<int> productIdList)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT   ProductName as '宝贝名称',")
                .Append("'宝贝类目'=0 ,'店铺类目' =0,'新旧程度'=5,'省'='',")
                .Append(" '城市'='','出售方式'='b',SalePrice as '宝贝价格','加价幅度'=0,Stock as '宝贝数量','有效期'=14,'运费承担'=1,")
                .Append(" '平邮'=0,'EMS'=0,'快递'=0,'付款方式'=0,'支付宝'=1,'发票'=1,'保修'=1,'自动重发'=1,'放入仓库'=-2,'橱窗推荐'=0,")
                .Append(" '发布时间'='','心情故事'='',null as '宝贝描述',InFocusImageUrl as '宝贝图片','宝贝属性'='',")
                .Append(" '团购价'=0,'最小团购件数'=0,'邮费模版ID'=0,'会员打折'=0,'修改时间'='','上传状态'=100,'图片状态'=0 FROM Lanvoza_Products Where ");
            string productids=string.Empty;
            foreach(int productId in productIdList)
            {
                // Each id is followed by a comma, so the string always ends with one extra comma.
                productids += productId.ToString()+",";
            }
            if(!string.IsNullOrEmpty(productids))
            {
                // The trailing comma is cut off before the filter is added. For example, ids 3 and
                // 8 give 3,8 and the filter ProductId IN (3,8).
                sql.Append(" ProductId IN (" + productids.ToString().Substring(0,(productids.ToString().Length-1))+")");
            }
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql.ToString());
            // Returns one table of export rows, in the order the database produces them.
            return dataHelper.Database.ExecuteDataSet(command);
        }
	}
}
