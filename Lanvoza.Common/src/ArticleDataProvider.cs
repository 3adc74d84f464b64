/*
 * Declares the article, affiche and help lookups as abstract members and hands out a concrete
 * subclass chosen by configuration. The static constructor builds one default instance from the
 * provider entry named by the class's constant, and the parameterless Instance returns it.
 * Instance(Provider) instead returns an instance cached in HiCache under the given provider's
 * Name, building and storing one on a miss.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public abstract class ArticleDataProvider
    {
        /// <summary>
        /// Key into HiConfiguration's Providers collection; the default instance is built from
        /// whatever entry this key selects.
        /// </summary>
        private const string ArticleDataProviderName = "ArticleDataProvider";
        private static ArticleDataProvider _defaultInstance = null;

        public abstract ArticleCategoryInfo GetArticleCategory(int categoryId);

        public abstract IList<ArticleCategoryInfo> GetMainArticleCategories();

        public abstract ArticleInfo GetArticle(int articleId);

        public abstract ArticleInfo GetFrontOrNextArticle(int articleId, string type, int categoryId);

        public abstract IList<ArticleInfo> GetNewArticle(int? articleCount);

        public abstract IList<ArticleInfo> GetArticleList(int? maxNum, string category);

        public abstract IList<ArticleInfo> GetArticleByCategory(int categoryId);

        public abstract List<AfficheInfo> GetAfficheList();

        public abstract AfficheInfo GetAffiche(int afficheId);

        public abstract AfficheInfo GetFrontOrNextAffiche(Int32 afficheId, string type);

        public abstract IList<HelpCategoryInfo> GetHelpCategorys();

        public abstract RecordSet<int, HelpBrowseInfo> GetHelpList(ArticleListQuery helpQuery);

        public abstract HelpInfo GetHelp(int helpId);

        public abstract HelpInfo GetFrontOrNextHelp(int helpId, int categoryId, string type);

        static ArticleDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        /// <summary>
        /// Returns the value fixed by the static constructor, which is null if the configured
        /// object is not an ArticleDataProvider, because of the as cast.
        /// </summary>
        public static ArticleDataProvider Instance()
        {
            return _defaultInstance;
        }

        public static ArticleDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            // The cache is keyed by provider Name alone, so an entry of another type under that
            // name reads as null here and is rebuilt and stored again.
            ArticleDataProvider instance = HiCache.Get(dataProvider.Name) as ArticleDataProvider;
            if (instance == null)
            {
                instance = DataProviders.Invoke(dataProvider) as ArticleDataProvider;
                HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = config.Providers[ArticleDataProviderName] as Provider;
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as ArticleDataProvider;
        }
    }
}
