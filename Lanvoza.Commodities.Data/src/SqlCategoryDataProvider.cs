/*
 * Reads and writes product categories, brand categories and their links to products and product
 * types in a SQL database through an Enterprise Library Database object. Each method builds one
 * command, either an inline SQL string or a stored procedure, binds its parameters, runs it and
 * maps the reader, output parameters or affected-row count to its return value. The only shared
 * state is the database instance created in the constructor, and each call opens and releases its
 * own reader. CreateCategory returns the new id without writing it back, so AddCategroyRankPrice
 * needs a category whose CategoryId the caller has already set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Commodities.Data
{
	/// <summary>
	/// 商品分类数据访问类
	/// </summary>
	public class SqlCategoryDataProvider : CategoryDataProvider
	{
		/// <summary>
		/// Shared by every method; set once in the constructor and never replaced.
		/// </summary>
		Database database;

		/// <summary>
		/// 创建商品分类数据访问类的新实例
		/// </summary>
		public SqlCategoryDataProvider()
		{
			// With no name given, the factory builds the default database named in the application
			// configuration.
			database = DatabaseFactory.CreateDatabase();
		}


		/// <summary>
		/// 获取商品品牌分类
		/// </summary>
		/// <returns></returns>
		public override DataTable GetBrandCategories()
		{
			DataTable categoryDatatable;
			// Sorted by DisplaySequence descending, so the brand with the highest sequence comes
			// first; GetCategories sorts ascending instead.
			DbCommand command = database.GetSqlStringCommand("SELECT * FROM Lanvoza_BrandCategories ORDER BY DisplaySequence DESC");
			using (IDataReader reader = database.ExecuteReader(command))
			{
				categoryDatatable = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return categoryDatatable;
		}


		/// <summary>
		/// 获取品牌分类
		/// </summary>
		/// <param name="brandId"></param>
		/// <returns></returns>
		public override BrandCategoryInfo GetBrandCategory(int brandId)
		{
			BrandCategoryInfo brandCategory = null;
			// Two statements run in one batch, giving two result sets: the brand row, then the
			// product type links for that brand.
			DbCommand command = database.GetSqlStringCommand("SELECT * FROM Lanvoza_BrandCategories WHERE BrandId = @BrandId;SELECT * FROM Lanvoza_ProductTypeBrands WHERE BrandId = @BrandId ");
			database.AddInParameter(command, "BrandId", DbType.Int32, brandId);

			using (IDataReader reader = database.ExecuteReader(command))
			{
              
				// Only the first brand row is read; a missing brand leaves brandCategory null.
				if (reader.Read())
				{
					brandCategory = PopupBrandCategory(reader);
				}

				IList<int> set = new List<int>();
				// The reader must step past the first result set before the link rows can be read,
				// whether or not a brand row was found.
				reader.NextResult();
				while (reader.Read())
				{
					set.Add((int)reader["ProductTypeId"]);
				}

				// When no brand matched, the collected ids are dropped and the method returns
				// null.
				if(brandCategory!=null)
					brandCategory.ProductTypes = set;
			}

			return brandCategory;
		}


		/// <summary>
		/// 创新新的分类
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public override int CreateCategory(CategoryInfo category)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_Category_Create");

			// The procedure returns the new id through this output parameter, which is read after
			// execution.
			database.AddOutParameter(dbCommand, "CategoryId", DbType.Int32, 4);
			database.AddInParameter(dbCommand, "Name", DbType.String, category.Name);
			database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, category.DisplaySequence);
			database.AddInParameter(dbCommand, "TypeId", DbType.Int32, category.TypeId);

			// The optional text fields are left off the call when null or empty, so the procedure
			// gets such a parameter only when there is a value to pass.
			if (!string.IsNullOrEmpty(category.IconUrl))
				database.AddInParameter(dbCommand, "IconUrl", DbType.String, category.IconUrl);

			if (!string.IsNullOrEmpty(category.IndexChar))
				database.AddInParameter(dbCommand, "IndexChar", DbType.String, category.IndexChar);

			if (!string.IsNullOrEmpty(category.Meta_Description))
				database.AddInParameter(dbCommand, "Meta_Description", DbType.String, category.Meta_Description);

			if (!string.IsNullOrEmpty(category.Title))
				database.AddInParameter(dbCommand, "Title", DbType.String, category.Title);

			if (!string.IsNullOrEmpty(category.Meta_Keywords))
				database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, category.Meta_Keywords);

			if (!string.IsNullOrEmpty(category.Description))
				database.AddInParameter(dbCommand, "Description", DbType.String, category.Description);

			if (!string.IsNullOrEmpty(category.Notes1))
				database.AddInParameter(dbCommand, "Notes1", DbType.String, category.Notes1);

			if (!string.IsNullOrEmpty(category.Notes2))
				database.AddInParameter(dbCommand, "Notes2", DbType.String, category.Notes2);

			if (!string.IsNullOrEmpty(category.Notes3))
				database.AddInParameter(dbCommand, "Notes3", DbType.String, category.Notes3);

			if (!string.IsNullOrEmpty(category.Notes4))
				database.AddInParameter(dbCommand, "Notes4", DbType.String, category.Notes4);

			if (!string.IsNullOrEmpty(category.Notes5))
				database.AddInParameter(dbCommand, "Notes5", DbType.String, category.Notes5);

			// A category with no parent is sent as parent 0; ThreeLayerCategoryGet treats
			// ParentCategoryId = 0 as a top-level category.
			if (category.ParentCategoryId.HasValue)
			{
				database.AddInParameter(dbCommand, "ParentCategoryId", DbType.Int32, category.ParentCategoryId.Value);
			}
			else
			{
				database.AddInParameter(dbCommand, "ParentCategoryId", DbType.Int32, 0);
			}

			database.AddInParameter(dbCommand, "DisplayRecommend", DbType.Boolean, category.DisplayRecommend);
			database.AddInParameter(dbCommand, "DisplayLatest", DbType.Boolean, category.DisplayLatest);
			database.AddInParameter(dbCommand, "DisplayHotsale", DbType.Boolean, category.DisplayHotsale);
			database.AddInParameter(dbCommand, "DisplaySpecial", DbType.Boolean, category.DisplaySpecial);

			if (!string.IsNullOrEmpty(category.RewriteName))
				database.AddInParameter(dbCommand, "RewriteName", DbType.String, category.RewriteName);

			database.ExecuteNonQuery(dbCommand);
			// Cast straight to int, so the procedure must set the output value.
			return (int)database.GetParameterValue(dbCommand, "CategoryId");
		}

		/// <summary>
		/// 当新增加一个分类时，需要将此分类的价格设定取出
		/// </summary>
		/// <param name="category"></param>
		public override void AddCategroyRankPrice(CategoryInfo category)
		{
			// By default the new category gets one price row per rank with IsMemberCreated = 0,
			// copied from that rank's own price settings.
			string SQL = "INSERT INTO Lanvoza_CategoryRankPrice(RankId,CategoryId,PriceType,PriceOperations,PriceValue)"
                + string.Format("SELECT RankId, {0}, PriceType, PriceOperations, PriceValue", category.CategoryId)
                + " FROM Lanvoza_UserRanks WHERE IsMemberCreated = 0";
			// A child category copies its parent's price rows instead. For example, CategoryId 12
			// with ParentCategoryId 5 copies every Lanvoza_CategoryRankPrice row of category 5,
			// with CategoryId replaced by 12. A parent value of 0 or less falls back to the rank
			// defaults.
			if (category.ParentCategoryId.HasValue && category.ParentCategoryId.Value > 0)
			{
				SQL = "INSERT INTO Lanvoza_CategoryRankPrice(RankId,CategoryId,PriceType,PriceOperations,PriceValue)"
				+ string.Format("SELECT RankId, {0}, PriceType, PriceOperations, PriceValue", category.CategoryId)
				+ string.Format(" FROM Lanvoza_CategoryRankPrice WHERE CategoryId = {0}", category.ParentCategoryId.Value);
			}

			// Only integer ids are formatted into the text, and category.CategoryId must already
			// hold the new id.
			DbCommand insertCommand = database.GetSqlStringCommand(SQL);
			database.ExecuteNonQuery(insertCommand);
		}

		/// <summary>
		/// 删除某个分类
		/// </summary>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		public override CategoryActionStatus DeleteCategory(int categoryId)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_Category_Delete");
			// The outcome comes from the procedure's Status output value, cast to
			// CategoryActionStatus.
			database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
			database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
			database.ExecuteNonQuery(dbCommand);
			return (CategoryActionStatus)database.GetParameterValue(dbCommand, "Status");
		}

		/// <summary>
		/// 更新某个分类
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public override CategoryActionStatus UpdateCategory(CategoryInfo category)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_Category_Update");
			// Unlike the create path, IconUrl is always bound here, even when empty, and
			// ParentCategoryId is not sent, so an update cannot move a category to another parent.
			database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, category.CategoryId);
			database.AddInParameter(dbCommand, "Name", DbType.String, category.Name);
			database.AddInParameter(dbCommand, "TypeId", DbType.Int32, category.TypeId);
			database.AddInParameter(dbCommand, "IconUrl", DbType.String, category.IconUrl);

			if (!string.IsNullOrEmpty(category.IndexChar))
				database.AddInParameter(dbCommand, "IndexChar", DbType.String, category.IndexChar);

			if (!string.IsNullOrEmpty(category.Title))
				database.AddInParameter(dbCommand, "Title", DbType.String, category.Title);

			if (!string.IsNullOrEmpty(category.Meta_Description))
				database.AddInParameter(dbCommand, "Meta_Description", DbType.String, category.Meta_Description);

			if (!string.IsNullOrEmpty(category.Meta_Keywords))
				database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, category.Meta_Keywords);

			if (!string.IsNullOrEmpty(category.Description))
				database.AddInParameter(dbCommand, "Description", DbType.String, category.Description);

			if (!string.IsNullOrEmpty(category.Notes1))
				database.AddInParameter(dbCommand, "Notes1", DbType.String, category.Notes1);

			if (!string.IsNullOrEmpty(category.Notes2))
				database.AddInParameter(dbCommand, "Notes2", DbType.String, category.Notes2);

			if (!string.IsNullOrEmpty(category.Notes3))
				database.AddInParameter(dbCommand, "Notes3", DbType.String, category.Notes3);

			if (!string.IsNullOrEmpty(category.Notes4))
				database.AddInParameter(dbCommand, "Notes4", DbType.String, category.Notes4);

			if (!string.IsNullOrEmpty(category.Notes5))
				database.AddInParameter(dbCommand, "Notes5", DbType.String, category.Notes5);

			database.AddInParameter(dbCommand, "DisplayRecommend", DbType.Boolean, category.DisplayRecommend);
			database.AddInParameter(dbCommand, "DisplayLatest", DbType.Boolean, category.DisplayLatest);
			database.AddInParameter(dbCommand, "DisplayHotsale", DbType.Boolean, category.DisplayHotsale);
			database.AddInParameter(dbCommand, "DisplaySpecial", DbType.Boolean, category.DisplaySpecial);

			if (!string.IsNullOrEmpty(category.RewriteName))
				database.AddInParameter(dbCommand, "RewriteName", DbType.String, category.RewriteName);

			// Success depends only on the affected-row count. Zero rows, such as an unknown
			// CategoryId, gives UnknowError.
			if (database.ExecuteNonQuery(dbCommand) < 1)
				return CategoryActionStatus.UnknowError;
			else
				return CategoryActionStatus.Success;
		}

		/// <summary>
		/// 商品分类位移
		/// </summary>
		/// <param name="fromCategoryId"></param>
		/// <param name="toCategory"></param>
		/// <returns></returns>
		public override int DisplaceCategory(int fromCategoryId, int toCategory)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_DisplaceCategory");
			database.AddInParameter(dbCommand, "fromCategoryId", DbType.Int32, fromCategoryId);
			database.AddInParameter(dbCommand, "toCategory", DbType.Int32, toCategory);
			// Returns the affected-row count that ExecuteNonQuery reports for the procedure.
			return database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// 分类的顺序
		/// </summary>
		/// <param name="categoryId"></param>
		/// <param name="zIndex"></param>
		public override void SwapCategorySequence(int categoryId, CategoryZIndex zIndex)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_Category_SwapDisplaySequence");
			database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
			// The direction is passed as the underlying integer of the CategoryZIndex value.
			database.AddInParameter(dbCommand, "ZIndex", DbType.Int32, (int)zIndex);
			database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// 添加商品关联的商品分类
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		public override bool AddProductToCategory(int productId, int categoryId)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_ProductExpandCategory_Add");
			database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
			database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
			// True only when exactly one row is affected. Any other count, including more than
			// one, gives false.
			return database.ExecuteNonQuery(dbCommand) == 1;
		}

		/// <summary>
		/// 移除商品相关分类
		/// </summary>
		/// <param name="productId"></param>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		public override bool RemoveProductFromCategory(int productId, int categoryId)
		{
			DbCommand cmd = database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductExtendCategories WHERE ProductId = @ProductId AND CategoryId = @CategoryId");
			database.AddInParameter(cmd, "ProductId", DbType.Int32, productId);
			database.AddInParameter(cmd, "CategoryId", DbType.Int32, categoryId);
			// True only when exactly one link row was deleted, so removing a link that does not
			// exist returns false.
			return database.ExecuteNonQuery(cmd) == 1;
		}

		/// <summary>
		/// 设置分类显示样式
		/// </summary>
		/// <param name="categoryId"></param>
		/// <param name="theme"></param>
		/// <returns></returns>
		public override bool SetCategoryThemes(int categoryId, string theme)
		{
			DbCommand cmd = database.GetSqlStringCommand("UPDATE Lanvoza_Categories SET Theme = @Theme WHERE CategoryId = @CategoryId");
			database.AddInParameter(cmd, "Theme", DbType.String, theme);
			database.AddInParameter(cmd, "CategoryId", DbType.Int32, categoryId);
			// True when at least one category row was updated; an unknown id gives false.
			return database.ExecuteNonQuery(cmd) > 0;
		}

		/// <summary>
		/// 获取所有分类
		/// </summary>
		/// <returns></returns>
		public override DataTable GetCategories()
		{
			DataTable categoryDatatable;

			// The left outer join keeps categories with no matching product type, and their
			// TypeName is null.
			DbCommand command = database.GetSqlStringCommand("SELECT c.*, pt.TypeName FROM Lanvoza_Categories c LEFT OUTER JOIN Lanvoza_ProductTypes pt ON c.TypeId = pt.TypeId ORDER BY c.DisplaySequence");
			using (IDataReader reader = database.ExecuteReader(command))
			{
				categoryDatatable = DataHelper.ConverDataReaderToDataTable(reader);
			}

			return categoryDatatable;
		}

		/// <summary>
		/// 获取扩展分类
		/// </summary>
		/// <param name="productId"></param>
		/// <returns></returns>
		public override IList<CategoryInfo> GetExtendCategories(int productId)
		{
			// A product with no extra categories gets an empty list, never null.
			IList<CategoryInfo> categorySet = new List<CategoryInfo>();

			DbCommand command = database.GetSqlStringCommand("SELECT c.* FROM Lanvoza_Categories c INNER JOIN Lanvoza_ProductExtendCategories pec ON c.CategoryId = pec.CategoryId WHERE pec.ProductId = @ProductId");
			database.AddInParameter(command, "ProductId", DbType.Int32, productId);

			using (IDataReader reader = database.ExecuteReader(command))
			{
				while (reader.Read())
				{
					// One CategoryInfo is built for each joined row, in the order the database
					// returns them.
					categorySet.Add(PopulateCategoryFromDataReader(reader));
				}
			}

			return categorySet;
		}

		/// <summary>
		/// 创建品牌分类
		/// </summary>
		/// <param name="brandCategory"></param>
		/// <param name="brandId"></param>
		/// <param name="action"></param>
		/// <returns></returns>
		public override CategoryActionStatus CreateUpdateDeleteBrandCategory(BrandCategoryInfo brandCategory, DataProviderAction action, out int brandId)
		{
			// A null argument sets brandId to 0 and returns UnknowError without touching the
			// database.
			if (brandCategory == null)
			{
				brandId = 0;
				return CategoryActionStatus.UnknowError;
			}

			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_BrandCategory_CreateUpdateDelete");
			// One procedure serves create, update and delete, chosen by the integer value of
			// action.
			database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
			database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
			// For a create, this output parameter carries the new brand id back.
			database.AddOutParameter(dbCommand, "BrandIdOutPut", DbType.Int32, 4);

			// Any action other than Create identifies the existing brand by its BrandId.
			if (action != DataProviderAction.Create)
			{
				database.AddInParameter(dbCommand, "BrandId", DbType.Int32, brandCategory.BrandId);
				action = DataProviderAction.Create;
			}

			if (DataProviderAction.Delete != action)
			{
				database.AddInParameter(dbCommand, "BrandName", DbType.String, brandCategory.BrandName);

				// Logo, CompanyUrl and Description are sent only when non-empty, while BrandName
				// and DisplaySequence are always sent.
				if (!string.IsNullOrEmpty(brandCategory.Logo))
					database.AddInParameter(dbCommand, "Logo", DbType.String, brandCategory.Logo);

				if (!string.IsNullOrEmpty(brandCategory.CompanyUrl))
					database.AddInParameter(dbCommand, "CompanyUrl", DbType.String, brandCategory.CompanyUrl);

				if (!string.IsNullOrEmpty(brandCategory.Description))
					database.AddInParameter(dbCommand, "Description", DbType.String, brandCategory.Description);

				database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, brandCategory.DisplaySequence);
			}
			database.ExecuteNonQuery(dbCommand);
			// A null output value means the procedure returned no brand id, and brandId becomes 0.
			if (database.GetParameterValue(dbCommand, "BrandIdOutPut") != DBNull.Value)
			{
				brandId = (int)database.GetParameterValue(dbCommand, "BrandIdOutPut");
			}
			else { brandId = 0; }

			// Cast straight to the status enum, so the procedure must set Status.
			return (CategoryActionStatus)database.GetParameterValue(dbCommand, "Status");
		}

		/// <summary>
		/// 添加品牌类型
		/// </summary>
		/// <param name="brandId"></param>
		/// <param name="productTypes"></param>
		public override void AddBrandProductTypes(int brandId, IList<int> productTypes)
		{
			// One command is prepared once and run for every type id. Only the ProductTypeId value
			// changes between runs.
			DbCommand updateCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_ProductTypeBrands(ProductTypeId,BrandId) VALUES(@ProductTypeId,@BrandId)");
			// Declared without a value, since it is set inside the loop before each execution.
			database.AddInParameter(updateCommand, "ProductTypeId", DbType.Int32);
			database.AddInParameter(updateCommand, "BrandId", DbType.Int32, brandId);
			// An empty list runs nothing. No transaction is opened, so an exception partway
			// through leaves the earlier inserts in place.
			foreach (int productType in productTypes)
			{
				database.SetParameterValue(updateCommand, "ProductTypeId", productType);
				database.ExecuteNonQuery(updateCommand);
			}
		}

		/// <summary>
		/// 删除品牌类型
		/// </summary>
		/// <param name="brandId"></param>
		/// <returns></returns>
		public override bool DeleteBrandProductTypes(int brandId)
		{
			DbCommand deleteCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductTypeBrands WHERE BrandId=@BrandId");
			database.AddInParameter(deleteCommand, "BrandId", DbType.Int32, brandId);
			// Any exception is swallowed and reported as false. True is returned even when the
			// brand had no rows to delete.
			try
			{
				database.ExecuteNonQuery(deleteCommand);
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// 获取品牌分类集合
		/// </summary>
		/// <param name="pagin"></param>
		/// <returns></returns>
		public override DbQueryResult GetBrandCategories(Pagination pagin)
		{
			DbQueryResult result = new DbQueryResult();
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_BrandCategorie_Get");
			database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pagin.PageIndex);
			database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pagin.PageSize);
			database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, pagin.IsCount);

			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
                // The first result set holds the requested page of rows.
                result.Data= DataHelper.ConverDataReaderToDataTable(reader);
				// The total is read only when a count was requested and the procedure returned a
				// second result set; otherwise TotalRecords keeps its default.
				if (pagin.IsCount && reader.NextResult())
				{
					reader.Read();
					result.TotalRecords = reader.GetInt32(0);
				}

			}
		   return result;

		}


		/// <summary>
		/// 更新品牌分类的展示顺序
		/// </summary>
		/// <param name="brandId"></param>
		/// <param name="action"></param>
		public override void UpdateBrandCategorieDisplaySequence(int brandId, SortAction action)
		{
			DbCommand dbCommand = database.GetStoredProcCommand("sp_cc_BrandCategorie_Sequence");
			database.AddInParameter(dbCommand, "BrandId", DbType.Int32, brandId);
			// The SortAction value is bound to an Int32 parameter as its enum value.
			database.AddInParameter(dbCommand, "Sort", DbType.Int32, action);
			database.ExecuteNonQuery(dbCommand);
		}


		/// <summary>
		/// 获取商品品牌分类顺序最高的一个分类
		/// </summary>
		/// <returns></returns>
		public override int BrandTopDisplaySequenceGet()
		{
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT TOP 1 DisplaySequence FROM Lanvoza_BrandCategories c order by DisplaySequence desc ");
			int displaySequence = 0;
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				// An empty table or a null top sequence leaves the value at 0.
				if (reader.Read() && reader["DisplaySequence"] != DBNull.Value)
				{
					displaySequence = (int)reader["DisplaySequence"];
				}
			}

			// Gives the next free position. For example, a highest sequence of 7 returns 8, and an
			// empty table returns 1.
			return displaySequence + 1;
		}


		//判断该品牌是否绑定表商品

		public override bool BrandHaveProducts(int brandId)
		{
			bool isHave = false;
			// COUNT(ProductName) counts only rows whose ProductName is not null.
			DbCommand dbCommand = database.GetSqlStringCommand("SELECT Count(ProductName) FROm Lanvoza_Products Where BrandId=@BrandId");
			database.AddInParameter(dbCommand, "BrandId", DbType.Int32, brandId);
			using (IDataReader reader = database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					// Any positive count means the brand has at least one product.
					isHave = reader.GetInt32(0) > 0;
				}

			}
			return isHave;
		}



		public override DataSet ThreeLayerCategoryGet()
		{
			// The first table holds only top-level categories (parent 0), and the second holds
			// every category with its parent id, both in display order.
			DbCommand dbCommand = database.GetSqlStringCommand("select Name,CategoryId,RewriteName from Lanvoza_Categories where ParentCategoryId=0 ORDER BY DisplaySequence; select ParentCategoryId,Name,CategoryId,RewriteName from Lanvoza_Categories ORDER BY DisplaySequence;");
			DataSet set = database.ExecuteDataSet(dbCommand);
			// The relation "One" links each top-level CategoryId to the child rows whose
			// ParentCategoryId matches, so GetChildRows("One") on a first-table row yields its
			// direct children. The false argument creates no constraints, so second-table rows
			// whose parent is not top-level are still allowed.
			set.Relations.Add("One",
				set.Tables[0].Columns["CategoryId"],
				set.Tables[1].Columns["ParentCategoryId"], false);
			return set;
		}
	}


}
