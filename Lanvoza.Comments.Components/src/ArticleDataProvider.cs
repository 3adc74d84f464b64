/*
 * Defines the abstract data-access contract for store articles, help entries, their categories and
 * announcements, plus static helpers that turn data rows into info objects. A static constructor
 * runs once, before the type is first used; it reads the provider entry from HiConfiguration and
 * creates the shared implementation through DataProviders.CreateInstance. Instance() only hands
 * back that stored object. Concrete subclasses implement the abstract reads and writes and can
 * reuse the Populate methods to map each IDataRecord. Those methods read required columns with
 * direct casts and copy optional ones only when they are not DBNull.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// 网店文章、帮助、公告的数据访问抽象类；实现类由配置文件的 "ArticleDataProvider" 项指定，
    /// 所有调用方共用一个实例。这里的数据都是网店自己的（代理商的公告、帮助见 AgentDataProvider）。
    /// </summary>
    public abstract class ArticleDataProvider
    {
        /// <summary>
        /// Key looked up in the configured Providers collection; the static constructor depends on
        /// an entry with exactly this name.
        /// </summary>
        public const string ArticleDataProviderName = "ArticleDataProvider";

        /// <summary>
        /// Assigned once in the static constructor and never replaced, so every caller shares one
        /// implementation for the life of the application domain.
        /// </summary>
        private static readonly ArticleDataProvider _defaultInstance;

        /// <summary>
        /// Any exception thrown here, for example by the configuration lookup or by instance
        /// creation, surfaces as a TypeInitializationException. The type then stays unusable for
        /// every later call in the same application domain.
        /// </summary>
        static ArticleDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[ArticleDataProviderName];
            // The as cast yields null when the created object is not an ArticleDataProvider, and
            // Instance() would then return that null.
            _defaultInstance = DataProviders.CreateInstance(provider) as ArticleDataProvider;
        }

        public static ArticleDataProvider Instance()
        {
            return _defaultInstance;
        }

        #region 文章

        public abstract ArticleInfo GetArticle(int articleId);

        /// <summary>
        /// The action argument selects whether the single article is created, updated or deleted;
        /// the bool carries the implementation's outcome.
        /// </summary>
        public abstract bool CreateUpdateDeleteArticle(ArticleInfo article, DataProviderAction action);

        public abstract int DeleteArticles(IList<int> articleIds);

        /// <summary>
        /// 按条件分页的文章（Data 为 DataTable，含分类名 CategoryName）
        /// </summary>
        public abstract DbQueryResult GetArticleList(ArticleQuery query);

        /// <summary>
        /// 前台文章列表：categoryIds 为空时取全部分类；按发布时间从新到旧，最多 maxNum 篇
        /// </summary>
        public abstract IList<ArticleInfo> GetArticleList(IList<int> categoryIds, int? maxNum);

        public abstract ArticleCategoryInfo GetArticleCategory(int categoryId);

        /// <summary>
        /// 全部文章分类，按显示顺序
        /// </summary>
        public abstract IList<ArticleCategoryInfo> GetMainArticleCategories();

        public abstract bool CreateUpdateDeleteArticleCategory(ArticleCategoryInfo category, DataProviderAction action);

        /// <summary>
        /// 交换两个文章分类的显示顺序
        /// </summary>
        public abstract void SwapCategorySequence(int categoryId, int replaceCategoryId);

        #endregion

        #region 帮助

        public abstract HelpInfo GetHelp(int helpId);

        public abstract bool CreateUpdateDeleteHelp(HelpInfo help, DataProviderAction action);

        public abstract int DeleteHelps(IList<int> helpIds);

        /// <summary>
        /// 按条件分页的帮助（Data 为 DataTable，含分类名 Name）
        /// </summary>
        public abstract DbQueryResult GetHelpList(ArticleQuery query);

        /// <summary>
        /// 前台帮助列表：categoryIds 为空时取全部分类；按发布时间从新到旧，最多 maxNum 条
        /// </summary>
        public abstract IList<HelpInfo> GetHelpList(IList<int> categoryIds, int? maxNum);

        /// <summary>
        /// 帮助分类（表 HelpCategories）及其帮助（表 Helps），以 CategoryId 关联（关系 "CategoryHelps"）
        /// </summary>
        public abstract DataSet GetHelps();

        public abstract HelpCategoryInfo GetHelpCategory(int categoryId);

        public abstract IList<HelpCategoryInfo> GetHelpCategorys();

        /// <summary>
        /// 创建、修改或者删除帮助分类；删除分类时连同其中的帮助一起删除
        /// </summary>
        public abstract bool CreateUpdateDeleteHelpCategory(HelpCategoryInfo helpCategory, DataProviderAction action);

        public abstract int DeleteHelpCategorys(IList<int> categoryIds);

        /// <summary>
        /// 与显示顺序相邻的分类交换位置：Asc 往前（上移），Desc 往后（下移）
        /// </summary>
        public abstract void UpdateHelpCategoryDisplaySequence(int categoryId, SortAction action);

        #endregion

        #region 公告

        public abstract List<AfficheInfo> GetAfficheList();

        public abstract AfficheInfo GetAffiche(int afficheId);

        public abstract bool CreateUpdateDeleteAffiche(AfficheInfo affiche, DataProviderAction action);

        public abstract int DeleteAffiches(IList<int> afficheIds);

        #endregion

        /// <summary>
        /// A null record returns null. ArticleId, CategoryId, Title and AddedDate are unboxed
        /// directly, so a DBNull or a differently typed value in those columns throws
        /// InvalidCastException. The other columns keep the ArticleInfo defaults when they are
        /// DBNull.
        /// </summary>
        public static ArticleInfo PopulateArticle(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            ArticleInfo article = new ArticleInfo();
            article.ArticleId = (int)reader["ArticleId"];
            article.CategoryId = (int)reader["CategoryId"];
            article.Title = (string)reader["Title"];
            if (reader["Description"] != DBNull.Value)
            {
                article.Description = (string)reader["Description"];
            }
            if (reader["Content"] != DBNull.Value)
            {
                article.Content = (string)reader["Content"];
            }
            if (reader["IconUrl"] != DBNull.Value)
            {
                article.IconUrl = (string)reader["IconUrl"];
            }
            if (reader["Meta_Description"] != DBNull.Value)
            {
                article.Meta_Description = (string)reader["Meta_Description"];
            }
            if (reader["Meta_Keywords"] != DBNull.Value)
            {
                article.Meta_Keywords = (string)reader["Meta_Keywords"];
            }
            article.AddedDate = (DateTime)reader["AddedDate"];
            if (reader["UserId"] != DBNull.Value)
            {
                article.UserId = (int)reader["UserId"];
            }
            return article;
        }

        /// <summary>
        /// Only CategoryId and Name are required; DisplaySequence, IconUrl and Description are
        /// copied only when present.
        /// </summary>
        public static ArticleCategoryInfo PopulateArticleCategory(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            ArticleCategoryInfo category = new ArticleCategoryInfo();
            category.CategoryId = (int)reader["CategoryId"];
            category.Name = (string)reader["Name"];
            if (reader["DisplaySequence"] != DBNull.Value)
            {
                category.DisplaySequence = (int)reader["DisplaySequence"];
            }
            if (reader["IconUrl"] != DBNull.Value)
            {
                category.IconUrl = (string)reader["IconUrl"];
            }
            if (reader["Description"] != DBNull.Value)
            {
                category.Description = (string)reader["Description"];
            }
            return category;
        }

        /// <summary>
        /// Follows the same pattern as PopulateArticle, except that IconUrl is not read and
        /// IsShowFooter is required, so a DBNull there throws on the bool unbox.
        /// </summary>
        public static HelpInfo PopulateHelp(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            HelpInfo help = new HelpInfo();
            help.HelpId = (int)reader["HelpId"];
            help.CategoryId = (int)reader["CategoryId"];
            help.Title = (string)reader["Title"];
            if (reader["Description"] != DBNull.Value)
            {
                help.Description = (string)reader["Description"];
            }
            if (reader["Content"] != DBNull.Value)
            {
                help.Content = (string)reader["Content"];
            }
            if (reader["Meta_Description"] != DBNull.Value)
            {
                help.Meta_Description = (string)reader["Meta_Description"];
            }
            if (reader["Meta_Keywords"] != DBNull.Value)
            {
                help.Meta_Keywords = (string)reader["Meta_Keywords"];
            }
            help.AddedDate = (DateTime)reader["AddedDate"];
            if (reader["UserId"] != DBNull.Value)
            {
                help.UserId = (int)reader["UserId"];
            }
            help.IsShowFooter = (bool)reader["IsShowFooter"];
            return help;
        }

        /// <summary>
        /// Besides CategoryId and Name, IsShowFooter and IsMemberCreated are required bool columns.
        /// The rest, including IndexChar and UserId, are optional.
        /// </summary>
        public static HelpCategoryInfo PopulateHelpCategory(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            HelpCategoryInfo category = new HelpCategoryInfo();
            category.CategoryId = (int)reader["CategoryId"];
            category.Name = (string)reader["Name"];
            if (reader["DisplaySequence"] != DBNull.Value)
            {
                category.DisplaySequence = (int)reader["DisplaySequence"];
            }
            if (reader["IconUrl"] != DBNull.Value)
            {
                category.IconUrl = (string)reader["IconUrl"];
            }
            if (reader["IndexChar"] != DBNull.Value)
            {
                category.IndexChar = (string)reader["IndexChar"];
            }
            if (reader["Description"] != DBNull.Value)
            {
                category.Description = (string)reader["Description"];
            }
            category.IsShowFooter = (bool)reader["IsShowFooter"];
            category.IsMemberCreated = (bool)reader["IsMemberCreated"];
            if (reader["UserId"] != DBNull.Value)
            {
                category.UserId = (int)reader["UserId"];
            }
            return category;
        }

        /// <summary>
        /// AfficheId, Title and AddedDate are required; Content and UserId are copied only when
        /// they are not DBNull.
        /// </summary>
        public static AfficheInfo PopulateAffiche(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            AfficheInfo affiche = new AfficheInfo();
            affiche.AfficheId = (int)reader["AfficheId"];
            affiche.Title = (string)reader["Title"];
            if (reader["Content"] != DBNull.Value)
            {
                affiche.Content = (string)reader["Content"];
            }
            affiche.AddedDate = (DateTime)reader["AddedDate"];
            if (reader["UserId"] != DBNull.Value)
            {
                affiche.UserId = (int)reader["UserId"];
            }
            return affiche;
        }
    }
}
