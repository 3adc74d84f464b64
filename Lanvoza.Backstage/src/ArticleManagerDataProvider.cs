/*
 * Defines the abstract data-access contract for article categories, articles, help categories,
 * help entries and announcements, plus two ways to obtain a concrete implementation. The static
 * constructor reads the provider entry registered under a fixed key in the site configuration and
 * builds the default instance once. The parameterless Instance() returns that same object on every
 * call. The overload taking a Provider instead keys a shared cache by the provider's name, and it
 * builds and stores an instance only when the cache has no match. Every data operation is
 * abstract, so behaviour and return values belong to the concrete class named in configuration.
 */
using System;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using System.Collections;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage
{
    /// <summary>
    /// 将文章类数据访问组件通用化
    /// </summary>
    public abstract class ArticleManagerDataProvider
    {
        /// <summary>
        /// Set once by the static constructor and never reassigned here. It stays null if the
        /// created object is not an ArticleManagerDataProvider, because the as cast yields null
        /// rather than throwing.
        /// </summary>
        private static ArticleManagerDataProvider _defaultInstance = null;
        /// <summary>
        /// Lookup key into config.Providers. It must match the configured entry name character for
        /// character, with this exact spelling.
        /// </summary>
        private const string ArticleManagerDataProviderName = "ArticleManageDataProvider";

        /// <summary>
        /// C# runs this at most once, before the first access to any static member, so the default
        /// instance exists before Instance() returns. If the configuration lookup or the creation
        /// throws here, every later use of the type throws TypeInitializationException.
        /// </summary>
        static ArticleManagerDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        /// <summary>
        /// 获取文章类
        /// </summary>
        /// <returns>文章类</returns>
        public static ArticleManagerDataProvider Instance()
        {
            return _defaultInstance;
        }

        /// <summary>
        /// 获取文章类
        /// </summary>
        /// <param name="dataProvider">文章类配置文件对象</param>
        /// <returns>文章类</returns>
        public static ArticleManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            // The provider name is the cache key, so two Provider objects with the same Name share
            // one instance. An entry of another type under that name fails the as cast and is
            // treated as a miss.
            ArticleManagerDataProvider provider = HiCache.Get(dataProvider.Name) as ArticleManagerDataProvider;
            if (provider == null)
            {
                provider = DataProviders.Invoke(dataProvider) as ArticleManagerDataProvider;
                // Stores the new instance under the same name, so the next call with that name is
                // served by the lookup above.
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider ndpProvider = (Provider)config.Providers[ArticleManagerDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as ArticleManagerDataProvider;
        }

        #region 增删改文章数据被覆写的方法
        /// <summary>
        /// 增删改文章分类
        /// </summary>
        /// <param name="articleCategory">要保存到数据库中的文章分类</param>
        /// <param name="action">动作：更新、插入、删除</param>
        /// <returns>增删改状态 是/否次要,可以无</returns>
        public abstract ArticleActionStatus CreateUpdateDeleteArticleCategory(ArticleCategoryInfo articleCategory, DataProviderAction action);

        /// <summary>
        /// 删除文章
        /// </summary>
        public abstract int DeleteArticles(IList<int> articles);

        /// <summary>
        /// 增删改文章
        /// </summary>
        /// <param name="article">要保存到数据库中的文章</param>
        /// <param name="action">动作：更新、插入、删除</param>
        /// <returns>增删改状态 是/否次要,可以无</returns>
        public abstract ArticleActionStatus CreateUpdateDeleteArticle(ArticleInfo article, DataProviderAction action);

        /// <summary>
        /// Paged listing that returns browse records keyed by int. GetArticles below takes a query
        /// with no separate Pagination argument and returns full ArticleInfo records.
        /// </summary>
        public abstract RecordSet<int, ArticleBrowseInfo> GetArticleList(Lanvoza.Common.ArticleListQuery articleQuery, Pagination page);

        public abstract RecordSet<int, Lanvoza.Common.ArticleInfo> GetArticles(ArticleQuery query);
        #endregion

        #region 文章排序
        public abstract void SwapCategorySequence(int categoryId, int categoryId2);
        #endregion

        #region 帮助分类
        public abstract Lanvoza.Common.HelpActionStatus CreateUpdateDeleteHelpCategory(Lanvoza.Common.HelpCategoryInfo helpCategory, Lanvoza.SystemServices.DataProviderAction action);

        public abstract Lanvoza.Common.HelpCategoryInfo GetHelpCategory(int categoryId);
        #endregion

        #region 删除帮助分类
        public abstract int DeleteHelpCategorys(List<int> categoryIds);
        #endregion

        #region 删除帮助信息
        /// <summary>
        /// 删除帮助信息
        /// </summary>
        /// <param name="helps">要删除的帮助信息ID集合</param>
        /// <returns>删除是否成功</returns>
        public abstract int DeleteHelps(IList<int> helps);
        #endregion

        #region 创建 编辑 删除帮助信息
        /// <summary>
        /// 创建 编辑 删除帮助信息
        /// </summary>
        /// <param name="help">要创建 编辑 删除的帮助信息</param>
        /// <param name="action">增 删 改 方式</param>
        /// <returns>返回增删改帮助信息状态</returns>
        public abstract HelpActionStatus CreateUpdateDeleteHelp(HelpInfo help, DataProviderAction action);
        #endregion

        #region 帮助分类排序
        /// <summary>
        /// 帮助分类排序
        /// </summary>
        /// <param name="categoryId">要进行操作的id</param>
        /// <param name="action">下移 上移</param>
        public abstract void UpdateHelpCategoryDisplaySequence(int categoryId, SortAction action);
        #endregion

        #region 增玘改公告
        /// <summary>
        /// 增玘改公告
        /// </summary>
        /// <param name="affiche">要保存到数据库中的公告</param>
        /// <param name="action">动作：更新、插入、删除</param>
        /// <returns>增删改状态 是/否次要,可以无</returns>
        public abstract AfficheActionStatus CreateUpdateDeleteAffiche(Lanvoza.Common.AfficheInfo affiche, DataProviderAction action);
        #endregion

        #region 删除选中的公告
        /// <summary>
        /// 删除选中的公告
        /// </summary>
        /// <param name="afficheIds">公告Id</param>
        /// <returns>是否删除</returns>
        public abstract int DeleteAffiches(List<int> afficheIds);
        #endregion
    }
}
