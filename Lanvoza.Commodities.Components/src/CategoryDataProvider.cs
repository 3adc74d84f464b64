/*
 * Defines the abstract data-access contract for product categories, extension categories and brand
 * categories, with one default implementation per process and shared row-to-entity mappers. The
 * static constructor looks up the provider registered under CategoryDataProviderName in
 * HiConfiguration and builds the concrete subclass once. Callers reach that object through
 * Instance() and call the abstract members on it. The static mappers turn an IDataReader, DataRow
 * or IDataRecord positioned on a category or brand row into CategoryInfo or BrandCategoryInfo, so
 * concrete providers can share one column-to-property mapping. The mappers differ slightly in
 * which columns they read, as noted at each one.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Commodities.Components
{
	/// <summary>
	///  provides access to your data layer
	/// </summary>
	public abstract class CategoryDataProvider
	{
		/// <summary>
		/// Provider Name registered in configuration file
		/// </summary>
		public const string CategoryDataProviderName = "CategoryDataProvider";

		/// <summary>
		/// Singleton - the provider instance created from configuration
		/// </summary>
		private static readonly CategoryDataProvider _defaultInstance;

	 
        /// <summary>
        /// 获取所有商品分类
        /// </summary>
        public abstract DataTable GetCategories();

		/// <summary>
		/// 添加一个商品分类
		/// </summary>
		/// <param name="category">商品分类的实体</param>
		/// <returns>添加成功返回商品分类的编号, 添加失败返回0</returns>
		public abstract int CreateCategory(CategoryInfo category);

		/// <summary>
		/// 添加分类的等级价格
		/// </summary>
		/// <param name="category">商品分类的实体</param>
		public abstract void AddCategroyRankPrice(CategoryInfo category);

        /// <summary>
        /// 更新指定分类的信息
        /// </summary>
        /// <param name="category">要更新的分类实体</param>
        /// <returns>操作结果状态码</returns>
        public abstract CategoryActionStatus UpdateCategory(CategoryInfo category);

        /// <summary>
        /// 删除指定的分类
        /// </summary>
        /// <param name="categoryId">要删除的分类编号</param>
        /// <returns>操作结果状态码</returns>
		public abstract CategoryActionStatus DeleteCategory(int categoryId);

		/// <summary>
        /// 移动分类到另一个分类下
        /// </summary>
        /// <remarks>
        /// 可将商品批量移动到另一个分类下
        /// </remarks>
        /// <param name="fromCategoryId">原分类的编号</param>
        /// <param name="toCategory">目标分类的编号</param>
        /// <returns>操作影响到的记录行数</returns>
		public abstract int DisplaceCategory(int fromCategoryId, int toCategory);

		/// <summary>
        /// 交换分类的显示顺序
        /// </summary>
        /// <param name="categoryId">指定的分类编号</param>
        /// <param name="zIndex">CategoryZIndex的枚举值</param>
        public abstract void SwapCategorySequence(int categoryId, CategoryZIndex zIndex);
        
        /// <summary>
		/// 设置商品分类主题
		/// </summary>
		/// <param name="categoryId">要更改的分类的编号</param>
        /// <param name="theme">主题名称</param>
		/// <returns>如果设置成功则返回true, 否则返回false</returns>
		public abstract bool SetCategoryThemes(int categoryId, string theme);

		/// <summary>
		/// 获取三级分类
		/// </summary>
		public abstract DataSet ThreeLayerCategoryGet();

        /// <summary>
        /// 为商品添加扩展分类
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="categoryId">分类ID</param>
        public abstract bool AddProductToCategory(int productId, int categoryId);

        /// <summary>
        /// 移除商品的扩展分类
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="categoryId">分类ID</param>
        public abstract bool RemoveProductFromCategory(int productId, int categoryId);

        /// <summary>
        /// 获取商品扩展分类
        /// </summary>
        /// <param name="productId">商品编号</param>
		public abstract IList<CategoryInfo> GetExtendCategories(int productId);

		/// <summary>
		///  创建、更新或者删除一个商品品牌分类
		/// </summary>
		/// <param name="brandCategory">商品品牌分类实体（Create or update）</param>
		/// <param name="action">更新操作(Create Update Delete)</param>
		/// <param name="brandId">新添加品牌的id(用于添加返回)</param>
		public abstract CategoryActionStatus CreateUpdateDeleteBrandCategory(BrandCategoryInfo brandCategory,Lanvoza.SystemServices.DataProviderAction action,out int brandId);

		/// <summary>
		/// 添加商品品牌分类 - 商品类型关联
		/// </summary>
		public abstract void AddBrandProductTypes(int brandId, IList<int> productTypes);

		/// <summary>
		///  删除商品品牌分类 - 商品类型的关联
		/// </summary>
		/// <param name="brandId">商品品牌分类的编号</param>
		public abstract bool DeleteBrandProductTypes(int brandId);

		/// <summary>
		/// 获取所有的商品品牌分类
		/// </summary>
		public abstract DataTable GetBrandCategories();

		/// <summary>
		///  根据商品品牌分类的编号获取商品品牌分类信息
		/// </summary>
		/// <param name="brandId">商品品牌分类的编号</param>
		public abstract BrandCategoryInfo GetBrandCategory(int brandId);

		/// <summary>
		///  获取商品品牌分类列表
		/// </summary>
		/// <param name="pagin">包含分页和查询信息的实体</param>
		public abstract DbQueryResult GetBrandCategories(Pagination pagin);

		/// <summary>
		///  查询制定品牌下是否存在商品
		/// </summary>
		/// <param name="brandId">商品品牌分类的编号</param>
		/// <returns>存在商品返回True,否则返回False</returns>
		public abstract bool BrandHaveProducts(int brandId);

		/// <summary>
		/// 商品品牌分类排序
		/// </summary>
		/// <param name="brandId">商品品牌分类的编号</param>
		/// <param name="action">排序字枚举</param>
		public abstract void UpdateBrandCategorieDisplaySequence(int brandId, SortAction action);

		/// <summary>
		///  获取顶级的商品品牌分类显示排序编号
		/// </summary>
		public abstract int BrandTopDisplaySequenceGet();


		#region Static constructor
		/// <summary>
		/// Static constructor
		/// </summary>
		static CategoryDataProvider()
		{
			// The static constructor runs once, before the first use of any static member, so the
			// configuration lookup and provider creation happen a single time. An exception thrown
			// here surfaces as TypeInitializationException on that access and on every later
			// access to the class.
			HiConfiguration config = HiConfiguration.GetConfig();
			// The lookup key is the CategoryDataProviderName constant, so the configuration must
			// register a provider under exactly that name. The explicit cast throws
			// InvalidCastException if the stored entry has an incompatible runtime type.
			Provider p = (Provider) config.Providers[CategoryDataProviderName];

			// The as cast yields null instead of throwing when the created object is not a
			// CategoryDataProvider subclass. In that case Instance() hands out null.
			_defaultInstance = DataProviders.CreateInstance(p) as CategoryDataProvider;

		}
		#endregion

		#region Instance Property

		/// <summary>
		/// Allows consumers to obtain a reference to the 
		/// data access provider by calling the default 
		/// data provider's Instance method: 
		/// e.g.
		/// CategoryDataProvider pr = CategoryDataProvider.Instance()
		/// </summary>
		public static CategoryDataProvider Instance()
		{
			// Every caller gets the same object, so if callers run on several threads, the
			// concrete provider is shared among them.
			return _defaultInstance;
		}
		#endregion


        /// <summary>
        /// 根据IDataReader创建一个商品分类的实体
        /// </summary>
        /// <param name="reader">IDataReader的实例</param>
        /// <returns>商品分类实体</returns>
        public static CategoryInfo PopulateCategoryFromDataReader(IDataReader reader)
        {
            // Reads only the reader's current row, so the caller must already have moved onto a
            // row with Read(). The result set must contain every column named below, the optional
            // ones included, because looking up an absent column throws rather than yielding
            // DBNull.
            CategoryInfo category = new CategoryInfo();
            // CategoryId, Name, DisplaySequence, Depth, Path and the four Display flags are
            // unboxed with no DBNull check. A NULL in any of them, or a column of another CLR type
            // (for example a bigint for an int property), throws InvalidCastException.
            category.CategoryId = (int)reader["CategoryId"];
            category.Name = (string)reader["Name"];
            category.DisplaySequence = (int)reader["DisplaySequence"];
            // Nullable columns are copied only when present. A NULL leaves the property at
            // whatever value a new CategoryInfo starts with.
            if (reader["IconUrl"] != DBNull.Value)
            {
                category.IconUrl = (string)reader["IconUrl"];
            }
            if (reader["IndexChar"] != DBNull.Value)
            {
                category.IndexChar = (string)reader["IndexChar"];
            }
            if (reader["Meta_Description"] != DBNull.Value)
            {
                category.Meta_Description = (string)reader["Meta_Description"];
            }
            if (reader["Meta_Keywords"] != DBNull.Value)
            {
                category.Meta_Keywords = (string)reader["Meta_Keywords"];
            }
            if (reader["Description"] != DBNull.Value)
            {
                category.Description = (string)reader["Description"];
            }
            if (reader["Notes1"] != DBNull.Value)
            {
                category.Notes1 = (string)reader["Notes1"];
            }
            if (reader["Notes2"] != DBNull.Value)
            {
                category.Notes2 = (string)reader["Notes2"];
            }
            if (reader["Notes3"] != DBNull.Value)
            {
                category.Notes3 = (string)reader["Notes3"];
            }
            if (reader["Notes4"] != DBNull.Value)
            {
                category.Notes4 = (string)reader["Notes4"];
            }
            if (reader["Notes5"] != DBNull.Value)
            {
                category.Notes5 = (string)reader["Notes5"];
            }
            // A NULL parent leaves ParentCategoryId unassigned rather than writing an explicit
            // value.
            if (reader["ParentCategoryId"] != DBNull.Value)
            {
                category.ParentCategoryId = (int)reader["ParentCategoryId"];
            }
            // Depth and Path are required here, unlike the optional text columns above.
            category.Depth = (int)reader["Depth"];
            category.Path = (string)reader["Path"];
            // The display flags are cast straight to bool, so these columns must be non-null
            // boolean or bit values.
            category.DisplayRecommend = (bool)reader["DisplayRecommend"];
            category.DisplayLatest = (bool)reader["DisplayLatest"];
            category.DisplayHotsale = (bool)reader["DisplayHotsale"];
            category.DisplaySpecial = (bool)reader["DisplaySpecial"];
            if (reader["RewriteName"] != DBNull.Value)
            {
                category.RewriteName = (string)reader["RewriteName"];
            }
            if (reader["TypeId"] != DBNull.Value)
            {
                category.TypeId = (int)reader["TypeId"];
            }
            // Theme is read, but Title is not, so categories built by this mapper leave Title
            // unset.
            if (reader["Theme"] != DBNull.Value)
            {
                category.Theme = (string)reader["Theme"];
            }
            return category;
        }

        /// <summary>
        /// 根据DataRow创建一个商品分类实例
        /// </summary>
        /// <param name="row">DataRow的实例</param>
        /// <returns>商品分类实体</returns>
        public static CategoryInfo ConvertDataRowToProductCategory(DataRow row)
        {
            // Uses the same mapping as PopulateCategoryFromDataReader, but over a DataRow of a
            // filled DataTable. Here Title is copied as well, so the row's table must also define
            // a Title column.
            CategoryInfo category = new CategoryInfo();
            category.CategoryId = (int)row["CategoryId"];
            category.Name = (string)row["Name"];
            category.DisplaySequence = (int)row["DisplaySequence"];
            if (row["IconUrl"] != DBNull.Value)
            {
                category.IconUrl = (string)row["IconUrl"];
            }
            if (row["IndexChar"] != DBNull.Value)
            {
                category.IndexChar = (string)row["IndexChar"];
            }
            if (row["Meta_Description"] != DBNull.Value)
            {
                category.Meta_Description = (string)row["Meta_Description"];
            }
            // Of the four category mappers, only this overload reads Title.
            if (row["Title"] != DBNull.Value)
            {
                category.Title = (string)row["Title"];
            }

            if (row["Meta_Keywords"] != DBNull.Value)
            {
                category.Meta_Keywords = (string)row["Meta_Keywords"];
            }
            if (row["Description"] != DBNull.Value)
            {
                category.Description = (string)row["Description"];
            }
            if (row["Notes1"] != DBNull.Value)
            {
                category.Notes1 = (string)row["Notes1"];
            }
            if (row["Notes2"] != DBNull.Value)
            {
                category.Notes2 = (string)row["Notes2"];
            }
            if (row["Notes3"] != DBNull.Value)
            {
                category.Notes3 = (string)row["Notes3"];
            }
            if (row["Notes4"] != DBNull.Value)
            {
                category.Notes4 = (string)row["Notes4"];
            }
            if (row["Notes5"] != DBNull.Value)
            {
                category.Notes5 = (string)row["Notes5"];
            }
            // As in the reader mapper, a NULL parent leaves ParentCategoryId unassigned.
            if (row["ParentCategoryId"] != DBNull.Value)
            {
                category.ParentCategoryId = (int)row["ParentCategoryId"];
            }
            // Depth, Path and the four flags below are required and must have the exact CLR types
            // int, string and bool.
            category.Depth = (int)row["Depth"];
            category.Path = (string)row["Path"];
            category.DisplayRecommend = (bool)row["DisplayRecommend"];
            category.DisplayLatest = (bool)row["DisplayLatest"];
            category.DisplayHotsale = (bool)row["DisplayHotsale"];
            category.DisplaySpecial = (bool)row["DisplaySpecial"];
            if (row["RewriteName"] != DBNull.Value)
            {
                category.RewriteName = (string)row["RewriteName"];
            }
            if (row["TypeId"] != DBNull.Value)
            {
                category.TypeId = (int)row["TypeId"];
            }
            if (row["Theme"] != DBNull.Value)
            {
                category.Theme = (string)row["Theme"];
            }
            return category;
        }

        /// <summary>
        /// Same mapping as the single-argument overload, except that Name is shortened for display
        /// to at most strLength characters and Title is not read.
        /// </summary>
        public static CategoryInfo ConvertDataRowToProductCategory(DataRow row, int strLength)
        {
            CategoryInfo category = new CategoryInfo();
            category.CategoryId = (int)row["CategoryId"];

            // Name is required here too: a NULL makes this cast throw before the length test runs.
            String name = (String)row["Name"];
            
            //1个汉字=2个长度，超出strLength个字时截取掉之后的字
            if (System.Text.Encoding.GetEncoding("GB2312").GetBytes(name).Length > (strLength*2))
            {
                // The test counts GB2312 bytes but cuts by characters. With strLength 5: six
                // Chinese characters (12 bytes, over 10) keep their first five; five Chinese
                // characters (exactly 10 bytes) stay whole; eleven ASCII letters (11 bytes) are
                // cut to five; eight ASCII letters (8 bytes) stay whole. No character encodes to
                // more than 2 bytes, so for strLength zero or more, a name that passes the test
                // has more than strLength characters and Substring stays in range.
                name = name.Substring(0, strLength);
            }
            category.Name = name;

            // Apart from the shortened Name and the missing Title, the remaining columns map
            // exactly as in the single-argument overload.
            category.DisplaySequence = (int)row["DisplaySequence"];
            if (row["IconUrl"] != DBNull.Value)
            {
                category.IconUrl = (string)row["IconUrl"];
            }
            if (row["IndexChar"] != DBNull.Value)
            {
                category.IndexChar = (string)row["IndexChar"];
            }
            if (row["Meta_Description"] != DBNull.Value)
            {
                category.Meta_Description = (string)row["Meta_Description"];
            }
            if (row["Meta_Keywords"] != DBNull.Value)
            {
                category.Meta_Keywords = (string)row["Meta_Keywords"];
            }
            if (row["Description"] != DBNull.Value)
            {
                category.Description = (string)row["Description"];
            }
            if (row["Notes1"] != DBNull.Value)
            {
                category.Notes1 = (string)row["Notes1"];
            }
            if (row["Notes2"] != DBNull.Value)
            {
                category.Notes2 = (string)row["Notes2"];
            }
            if (row["Notes3"] != DBNull.Value)
            {
                category.Notes3 = (string)row["Notes3"];
            }
            if (row["Notes4"] != DBNull.Value)
            {
                category.Notes4 = (string)row["Notes4"];
            }
            if (row["Notes5"] != DBNull.Value)
            {
                category.Notes5 = (string)row["Notes5"];
            }
            if (row["ParentCategoryId"] != DBNull.Value)
            {
                category.ParentCategoryId = (int)row["ParentCategoryId"];
            }
            category.Depth = (int)row["Depth"];
            category.Path = (string)row["Path"];
            category.DisplayRecommend = (bool)row["DisplayRecommend"];
            category.DisplayLatest = (bool)row["DisplayLatest"];
            category.DisplayHotsale = (bool)row["DisplayHotsale"];
            category.DisplaySpecial = (bool)row["DisplaySpecial"];
            if (row["RewriteName"] != DBNull.Value)
            {
                category.RewriteName = (string)row["RewriteName"];
            }
            if (row["TypeId"] != DBNull.Value)
            {
                category.TypeId = (int)row["TypeId"];
            }
            // Theme is optional here as well and is copied only when present.
            if (row["Theme"] != DBNull.Value)
            {
                category.Theme = (string)row["Theme"];
            }
            return category;
        }

		/// <summary>
		/// 根据IDataRecord创建一个商品分类信息实体
		/// </summary>
		/// <param name="reader">IDataRecord的实例</param>
		public static CategoryInfo PopupProductCategory(IDataRecord reader)
		{
			// Unlike the mappers above, a null record yields null instead of a
			// NullReferenceException.
			if (reader == null)
				return null;
			CategoryInfo category = new CategoryInfo();
			// The same columns are required as in the other category mappers, with the same
			// exact-type unboxing rule.
			category.CategoryId = (int)reader["CategoryId"];
			category.Name = (string)reader["Name"];
            category.DisplaySequence = (int)reader["DisplaySequence"];
            if (reader["IconUrl"] != DBNull.Value)
			{
				category.IconUrl =(string)reader["IconUrl"];
			}
            if (reader["IndexChar"] != DBNull.Value)
			{
				category.IndexChar =(string)reader["IndexChar"];
			}
            if (reader["Meta_Description"] != DBNull.Value)
			{
				category.Meta_Description = (string)reader["Meta_Description"];
			}
            if (reader["Meta_Keywords"] != DBNull.Value)
            {
				category.Meta_Keywords = (string)reader["Meta_Keywords"];
			}
            if (reader["Description"] != DBNull.Value)
			{
				category.Description = (string)reader["Description"];
			}
            if (reader["Notes1"] != DBNull.Value)
			{
				category.Notes1 = (string)reader["Notes1"];
			}
            if (reader["Notes2"] != DBNull.Value)
			{
				category.Notes2 = (string)reader["Notes2"];
			}
            if (reader["Notes3"] != DBNull.Value)
			{
				category.Notes3 = (string)reader["Notes3"];
			}
            if (reader["Notes4"] != DBNull.Value)
			{
				category.Notes4 = (string)reader["Notes4"];
			}
            if (reader["Notes5"] != DBNull.Value)
			{
				category.Notes5 = (string)reader["Notes5"];
			}

			// A NULL ParentCategoryId leaves the property unassigned.
			if (reader["ParentCategoryId"]!= DBNull.Value)
			{
				category.ParentCategoryId = (int)reader["ParentCategoryId"];
			}
            category.Depth = (int)reader["Depth"];
            category.Path = (string)reader["Path"];
            category.DisplayRecommend = (bool)reader["DisplayRecommend"];
            category.DisplayLatest = (bool)reader["DisplayLatest"];
            category.DisplayHotsale = (bool)reader["DisplayHotsale"];
            category.DisplaySpecial = (bool)reader["DisplaySpecial"];
			if (reader["RewriteName"] != DBNull.Value)
			{
				category.RewriteName = (string)reader["RewriteName"];
			}
			if (reader["TypeId"] != DBNull.Value)
			{
				category.TypeId = (int)reader["TypeId"];
			}
			// Neither Theme nor Title is read here, so categories built by this mapper lack both
			// even when the query returns them.
			return category;
		}

		/// <summary>
		/// 从IdataRecord创建一个品牌分类的实体
		/// </summary>
		/// <param name="reader">IDataRecord的实例</param>
		public static BrandCategoryInfo PopupBrandCategory(IDataRecord reader)
		{
			// A null record yields null instead of a BrandCategoryInfo.
			if (reader == null)
				return null;
			BrandCategoryInfo brandCategory = new BrandCategoryInfo();
			// BrandId and BrandName are required and unboxed directly, so a NULL in either throws
			// InvalidCastException.
			brandCategory.BrandId = (int)reader["BrandId"];
			brandCategory.BrandName = (string)reader["BrandName"];
            // DisplaySequence is optional for brands, unlike categories, where it is required. A
            // NULL leaves it at the default of a new BrandCategoryInfo.
            if (reader["DisplaySequence"] != DBNull.Value)
				brandCategory.DisplaySequence = (int)reader["DisplaySequence"];
            if (reader["Logo"] != DBNull.Value)
				brandCategory.Logo = (string)reader["Logo"];
            if (reader["CompanyUrl"] != DBNull.Value)
				brandCategory.CompanyUrl = (string)reader["CompanyUrl"];
            if (reader["Description"] != DBNull.Value)
				brandCategory.Description = (string)reader["Description"];
			// Each of the four optional columns must still exist in the record, even when its
			// value is NULL.
			return brandCategory;
		}


	}
}
