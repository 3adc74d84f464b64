/*
 * Static entry points for articles, article categories, helps and help categories, all forwarding
 * to the single ArticleDataProvider.Instance(). Null objects and empty id lists are turned away
 * with false or 0 before any provider call. Deletes build a new info object carrying only the id.
 * The front-end article list chains ParseIds, GetFetchCount, the provider and TakeRange: the
 * provider reads only as many leading rows as the range needs, and TakeRange then numbers them
 * from 1 and trims them in memory.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 网店的文章、文章分类、帮助与帮助分类
    /// </summary>
    public static class Articles
    {
        #region 文章

        public static ArticleInfo GetArticle(int articleId)
        {
            return ArticleDataProvider.Instance().GetArticle(articleId);
        }

        public static bool CreateArticle(ArticleInfo article)
        {
            // A null article returns false without calling the provider; UpdateArticle and the
            // other create and update methods below guard the same way.
            if (article == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.Create);
        }

        public static bool UpdateArticle(ArticleInfo article)
        {
            if (article == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.Update);
        }

        public static bool DeleteArticle(int articleId)
        {
            // Only ArticleId is set, so the provider receives null title and content and default
            // dates for the delete.
            ArticleInfo article = new ArticleInfo();
            article.ArticleId = articleId;
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.Delete);
        }

        /// <summary>
        /// 批量删除文章，返回删除的篇数；列表为空时不访问数据库
        /// </summary>
        public static int DeleteArticles(IList<int> articleIds)
        {
            // A null or empty list returns 0 without touching the database.
            if (articleIds == null || articleIds.Count == 0)
            {
                return 0;
            }
            return ArticleDataProvider.Instance().DeleteArticles(articleIds);
        }

        public static DbQueryResult GetArticleList(ArticleQuery query)
        {
            return ArticleDataProvider.Instance().GetArticleList(query);
        }

        /// <summary>
        /// 前台文章列表。showType 为 Category 时只取 classId（以逗号分隔的分类编号）中的分类，New 时取全部分类；
        /// 按发布时间从新到旧编号（从 1 起），只留第 startNum 到第 endNum 篇，最多 maxNum 篇
        /// </summary>
        public static IList<ArticleInfo> GetArticleList(ArticleShowType showType, int? startNum, int? endNum, int? maxNum, string classId)
        {
            // Under Category, a classId that is null, empty or holds no integers also yields an
            // empty list, the same value New passes.
            IList<int> categoryIds = (showType == ArticleShowType.Category) ? ParseIds(classId) : new List<int>();
            // Worked example: startNum 3, endNum 8, maxNum 4 gives skip 2 and fetch min(8, 2+4) =
            // 6, so at most 6 rows are read.
            int? fetch = GetFetchCount(startNum, endNum, maxNum);
            IList<ArticleInfo> articles = ArticleDataProvider.Instance().GetArticleList(categoryIds, fetch);
            // TakeRange works on the rows the provider returned, so rows past fetch were never
            // read and cannot appear.
            return TakeRange(articles, startNum, endNum, maxNum);
        }

        public static ArticleCategoryInfo GetArticleCategory(int categoryId)
        {
            return ArticleDataProvider.Instance().GetArticleCategory(categoryId);
        }

        public static IList<ArticleCategoryInfo> GetMainArticleCategories()
        {
            return ArticleDataProvider.Instance().GetMainArticleCategories();
        }

        public static bool CreateArticleCategory(ArticleCategoryInfo category)
        {
            if (category == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticleCategory(category, DataProviderAction.Create);
        }

        public static bool UpdateArticleCategory(ArticleCategoryInfo category)
        {
            if (category == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticleCategory(category, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除文章分类，连同分类中的文章
        /// </summary>
        public static bool DeleteArticleCategory(int categoryId)
        {
            ArticleCategoryInfo category = new ArticleCategoryInfo();
            category.CategoryId = categoryId;
            return ArticleDataProvider.Instance().CreateUpdateDeleteArticleCategory(category, DataProviderAction.Delete);
        }

        public static void SwapCategorySequence(int categoryId, int replaceCategoryId)
        {
            // Non-positive ids skip the swap silently; the method reports nothing either way.
            if (categoryId > 0 && replaceCategoryId > 0)
            {
                ArticleDataProvider.Instance().SwapCategorySequence(categoryId, replaceCategoryId);
            }
        }

        #endregion

        #region 帮助

        public static HelpInfo GetHelp(int helpId)
        {
            return ArticleDataProvider.Instance().GetHelp(helpId);
        }

        public static bool CreateHelp(HelpInfo help)
        {
            if (help == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.Create);
        }

        public static bool UpdateHelp(HelpInfo help)
        {
            if (help == null)
            {
                return false;
            }
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.Update);
        }

        public static bool DeleteHelp(int helpId)
        {
            // Only HelpId is set on the object handed to the provider for the delete.
            HelpInfo help = new HelpInfo();
            help.HelpId = helpId;
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.Delete);
        }

        public static int DeleteHelps(IList<int> helpIds)
        {
            if (helpIds == null || helpIds.Count == 0)
            {
                return 0;
            }
            return ArticleDataProvider.Instance().DeleteHelps(helpIds);
        }

        public static DbQueryResult GetHelpList(ArticleQuery query)
        {
            return ArticleDataProvider.Instance().GetHelpList(query);
        }

        /// <summary>
        /// 前台帮助列表：classId 为以逗号分隔的分类编号（为空则全部分类），最多 maxNum 条
        /// </summary>
        public static IList<HelpInfo> GetHelpList(int? maxNum, string classId)
        {
            // A null or empty classId becomes an empty list, which the summary above treats as all
            // categories; maxNum is passed through unchanged.
            return ArticleDataProvider.Instance().GetHelpList(ParseIds(classId), maxNum);
        }

        public static DataSet GetHelps()
        {
            return ArticleDataProvider.Instance().GetHelps();
        }

        public static HelpCategoryInfo GetHelpCategory(int categoryId)
        {
            return ArticleDataProvider.Instance().GetHelpCategory(categoryId);
        }

        public static IList<HelpCategoryInfo> GetHelpCategorys()
        {
            return ArticleDataProvider.Instance().GetHelpCategorys();
        }

        public static bool CreateHelpCategory(HelpCategoryInfo helpCategory)
        {
            if (helpCategory == null)
            {
                return false;
            }
            // 网店自己的分类
            helpCategory.IsMemberCreated = false;
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory, DataProviderAction.Create);
        }

        public static bool UpdateHelpCategory(HelpCategoryInfo helpCategory)
        {
            if (helpCategory == null)
            {
                return false;
            }
            // As in CreateHelpCategory, the flag is forced to false, so any true value set by the
            // caller is overwritten before saving.
            helpCategory.IsMemberCreated = false;
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除帮助分类，连同分类中的帮助
        /// </summary>
        public static bool DeleteHelpCategory(int categoryId)
        {
            // CategoryId is nullable on HelpCategoryInfo; here it is always given a value.
            HelpCategoryInfo helpCategory = new HelpCategoryInfo();
            helpCategory.CategoryId = categoryId;
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory, DataProviderAction.Delete);
        }

        public static int DeleteHelpCategorys(List<int> categoryIds)
        {
            // A null or empty list returns 0 without a provider call.
            if (categoryIds == null || categoryIds.Count == 0)
            {
                return 0;
            }
            return ArticleDataProvider.Instance().DeleteHelpCategorys(categoryIds);
        }

        // 上移帮助类别
        public static void ASCHelpCategoryDisplaySequence(int categoryId)
        {
            // No id check is made here, unlike SwapCategorySequence; SortAction.Asc is passed and
            // the provider performs the move.
            ArticleDataProvider.Instance().UpdateHelpCategoryDisplaySequence(categoryId, SortAction.Asc);
        }

        // 下移帮助类别
        public static void DESCHelpCategoryDisplaySequence(int categoryId)
        {
            ArticleDataProvider.Instance().UpdateHelpCategoryDisplaySequence(categoryId, SortAction.Desc);
        }

        #endregion

        /// <summary>
        /// 以逗号分隔的编号，可带括号，如 "(3, x ,7)"；不是整数的部分略去，得到 [3, 7]
        /// </summary>
        public static IList<int> ParseIds(string ids)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(ids))
            {
                return list;
            }
            // Trim runs first so the brackets are exposed; TrimStart and TrimEnd remove every
            // leading '(' and trailing ')', so " ((5,,6)) " becomes "5,,6", whose empty piece
            // fails to parse, giving [5, 6].
            foreach (string item in ids.Trim().TrimStart('(').TrimEnd(')').Split(','))
            {
                int id;
                // Invariant culture keeps parsing independent of server locale;
                // NumberStyles.Integer accepts a leading sign, so "-2" is kept, while values
                // outside int range fail and are dropped. Duplicates are kept: "3,3" gives [3, 3].
                if (int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    list.Add(id);
                }
            }
            return list;
        }

        /// <summary>
        /// 为了取得第 startNum 到第 endNum 篇（最多 maxNum 篇）至少要从头读出的篇数；null 为全部
        /// </summary>
        private static int? GetFetchCount(int? startNum, int? endNum, int? maxNum)
        {
            // skip counts the items before startNum; a null or startNum of 1 or less gives 0,
            // matching TakeRange, which starts at item 1 in those cases.
            int skip = (startNum.HasValue && startNum.Value > 1) ? startNum.Value - 1 : 0;
            int? fetch = null;
            if (endNum.HasValue)
            {
                // A negative endNum is clamped to 0, asking the provider for no rows.
                fetch = Math.Max(endNum.Value, 0);
            }
            // A maxNum of 0 or less means no limit, as in TakeRange.
            if (maxNum.HasValue && maxNum.Value > 0)
            {
                int byMax = skip + maxNum.Value;
                // With endNum null and startNum 3, maxNum 4, fetch is 2+4 = 6; with both endNum
                // and maxNum null, fetch stays null and every row is read.
                fetch = fetch.HasValue ? Math.Min(fetch.Value, byMax) : byMax;
            }
            return fetch;
        }

        /// <summary>
        /// 按顺序编号（从 1 起）的列表中第 startNum 到第 endNum 项，最多 maxNum 项（maxNum 不大于 0 时不限）。
        /// 例如 10 项中 startNum 3、endNum 8、maxNum 4 得到第 3 到第 6 项
        /// </summary>
        public static IList<T> TakeRange<T>(IList<T> items, int? startNum, int? endNum, int? maxNum)
        {
            List<T> result = new List<T>();
            if (items == null)
            {
                return result;
            }
            // Positions are 1-based; a null startNum or one of 1 or less starts at the first item.
            int first = (startNum.HasValue && startNum.Value > 1) ? startNum.Value : 1;
            // A null endNum runs to the end of the list.
            int last = endNum.HasValue ? endNum.Value : items.Count;
            // The loop stops at whichever comes first, last or items.Count, so an endNum beyond
            // the list is harmless, and startNum greater than endNum returns an empty list.
            for (int number = first; number <= last && number <= items.Count; number++)
            {
                // The limit is checked before adding, so at most maxNum items are taken: with 10
                // items and 3, 8, 4, items 3 to 6 are added and the loop breaks at item 7.
                if (maxNum.HasValue && maxNum.Value > 0 && result.Count >= maxNum.Value)
                {
                    break;
                }
                // number - 1 turns the 1-based position into a list index.
                result.Add(items[number - 1]);
            }
            return result;
        }
    }
}
