/*
 * Exposes articles, article categories, help entries and affiches as static methods. Each method
 * passes its arguments unchanged to the shared ArticleDataProvider.Instance() and returns the
 * provider's result as is. The type holds no state, so calls may come in any order, and null
 * results or empty lists come only from the provider. The previous/next lookups pass the literal
 * direction strings "Front" and "Next", which the provider must recognise.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;
    using System.Collections.Generic;

    public sealed class Article
    {
        /// <summary>
        /// Private so that the type is used only through its static members.
        /// </summary>
        private Article()
        {
        }

        public static ArticleCategoryInfo GetArticleCategory(int categoryId)
        {
            return ArticleDataProvider.Instance().GetArticleCategory(categoryId);
        }

        public static IList<ArticleCategoryInfo> GetMainArticleCategories()
        {
            return ArticleDataProvider.Instance().GetMainArticleCategories();
        }

        public static ArticleInfo GetArticle(int articleId)
        {
            return ArticleDataProvider.Instance().GetArticle(articleId);
        }

        /// <summary>
        /// Article lookups pass the direction as the middle argument, between the current article
        /// id and the category id that scopes the neighbour search.
        /// </summary>
        public static ArticleInfo GetFrontArticle(int articleId, int categoryId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextArticle(articleId, "Front", categoryId);
        }

        public static ArticleInfo GetNextArticle(int articleId, int categoryId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextArticle(articleId, "Next", categoryId);
        }

        /// <summary>
        /// The nullable count, and in GetArticleList the nullable maxNum, are handed to the
        /// provider as given, so the provider decides what null means.
        /// </summary>
        public static IList<ArticleInfo> GetNewArticle(int? articleCount)
        {
            return ArticleDataProvider.Instance().GetNewArticle(articleCount);
        }

        public static IList<ArticleInfo> GetArticleList(int? maxNum, string category)
        {
            return ArticleDataProvider.Instance().GetArticleList(maxNum, category);
        }

        public static IList<ArticleInfo> GetArticleByCategory(int categoryId)
        {
            return ArticleDataProvider.Instance().GetArticleByCategory(categoryId);
        }

        public static IList<HelpCategoryInfo> GetHelpCategorys()
        {
            return ArticleDataProvider.Instance().GetHelpCategorys();
        }

        public static RecordSet<int, HelpBrowseInfo> GetHelpList(ArticleListQuery helpQuery)
        {
            return ArticleDataProvider.Instance().GetHelpList(helpQuery);
        }

        public static HelpInfo GetHelp(int helpId)
        {
            return ArticleDataProvider.Instance().GetHelp(helpId);
        }

        /// <summary>
        /// Unlike the article lookups, help lookups pass the category id before the direction
        /// string.
        /// </summary>
        public static HelpInfo GetFrontHelp(int helpId, int categoryId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextHelp(helpId, categoryId, "Front");
        }

        public static HelpInfo GetNextHelp(int helpId, int categoryId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextHelp(helpId, categoryId, "Next");
        }

        public static List<AfficheInfo> GetAfficheList()
        {
            return ArticleDataProvider.Instance().GetAfficheList();
        }

        public static AfficheInfo GetAffiche(int afficheId)
        {
            return ArticleDataProvider.Instance().GetAffiche(afficheId);
        }

        /// <summary>
        /// Affiche neighbours take no category, only the current id and the direction.
        /// </summary>
        public static AfficheInfo GetFrontAffiche(int afficheId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextAffiche(afficheId, "Front");
        }

        public static AfficheInfo GetNextAffiche(int afficheId)
        {
            return ArticleDataProvider.Instance().GetFrontOrNextAffiche(afficheId, "Next");
        }
    }
}
