/*
 * Reads articles, article categories, announcements and help entries from a SQL Server database
 * and turns each result row into an info object through DataMapper. Every method goes through the
 * Database of the helper chosen in the constructor: it builds a stored procedure or SQL text
 * command, binds typed parameters, reads rows and then returns. The instance keeps no state
 * between calls apart from that helper. Methods differ on a miss: some return null, others return
 * an empty new object, and list methods return an empty list.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// 平台数据访问类(MSSQL实现)
    /// </summary>
    public class Article : ArticleDataProvider
    {
        /// <summary>
        /// Set only by the constructors and never replaced afterwards, so every query on this
        /// instance uses the same SqlDataHelper and its Database.
        /// </summary>
        private DataHelperProvider dataHelper;

        public DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }

        /// <summary>
        /// Uses the parameterless SqlDataHelper, so the connection is whatever that helper picks by
        /// default.
        /// </summary>
        public Article()
        {
            dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// Passes providerName straight to SqlDataHelper, which decides how the name selects a
        /// connection.
        /// </summary>
        public Article(string providerName)
        {
            dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// Runs sp_ArticleCategory_Get with the id. When several rows come back, each one
        /// overwrites the last, so the final row wins. When no row comes back, the caller gets an
        /// empty ArticleCategoryInfo rather than null.
        /// </summary>
        public override ArticleCategoryInfo GetArticleCategory(int categoryId)
        {
            ArticleCategoryInfo category = new ArticleCategoryInfo();
            DbCommand storedProcCommand = dataHelper.Database.GetStoredProcCommand("sp_ArticleCategory_Get");
            dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, categoryId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    category = DataMapper.PopupArticleCategory(reader);
                }
            }
            return category;
        }

        /// <summary>
        /// Calls sp_ArticleCategory_MainCategory without parameters and keeps rows in the order the
        /// procedure returns them. The result is an empty list when there are no rows.
        /// </summary>
        public override IList<ArticleCategoryInfo> GetMainArticleCategories()
        {
            IList<ArticleCategoryInfo> articleCategories = new List<ArticleCategoryInfo>();
            DbCommand storedProcCommand = dataHelper.Database.GetStoredProcCommand("sp_ArticleCategory_MainCategory");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    ArticleCategoryInfo category = DataMapper.PopupArticleCategory(reader);
                    articleCategories.Add(category);
                }
            }

            return articleCategories;
        }

        /// <summary>
        /// 获取文章信息
        /// </summary>
        /// <param name="articleId"></param>
        /// <returns></returns>
        public override ArticleInfo GetArticle(int articleId)
        {
            // The id is bound as @ArticleId rather than formatted into the text. Only the first
            // matching row is read.
            var query = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Articles WHERE ArticleId = @ArticleId");
            dataHelper.Database.AddInParameter(query, "ArticleId", DbType.Int32, articleId);

            // Stays null when nothing matches, so callers must check for null here, unlike the
            // neighbour lookups below.
            ArticleInfo mallArticles = null;

            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                if (reader.Read())
                {
                    mallArticles = DataMapper.PopupArticle(reader);
                }
            }

            return mallArticles;
        }

        /// <summary>
        /// 获取文章的上一篇和下一篇
        /// </summary>
        public override ArticleInfo GetFrontOrNextArticle(int articleId, string type, int categoryId)
        {
            string commandText = string.Empty;
            // The comparison is exact and case-sensitive: only the string "Front" takes this
            // branch, and any other value, including null, falls to the else branch.
            if (type == "Front")
            {
                // Picks the earliest article in the same category whose AddedDate is strictly
                // later than the given article's. Rows that share the same AddedDate are never
                // returned.
                commandText = "SELECT TOP 1 * FROM Lanvoza_Articles WHERE AddedDate>(SELECT AddedDate FROM Lanvoza_Articles WHERE ArticleId=@ArticleId) AND CategoryId=@CategoryId ORDER BY AddedDate ASC";
            }
            else
            {
                // Picks the latest article in the same category whose AddedDate is strictly
                // earlier than the given article's.
                commandText = "SELECT TOP 1 * FROM Lanvoza_Articles WHERE AddedDate<(SELECT AddedDate FROM Lanvoza_Articles WHERE ArticleId=@ArticleId) AND CategoryId=@CategoryId ORDER BY AddedDate DESC";
            }

            DbCommand dcmd = dataHelper.Database.GetSqlStringCommand(commandText);
            dataHelper.Database.AddInParameter(dcmd, "ArticleId", DbType.Int32, articleId);
            dataHelper.Database.AddInParameter(dcmd, "CategoryId", DbType.Int32, categoryId);
            // When there is no neighbour, or the id does not exist, this empty ArticleInfo is
            // returned rather than null.
            ArticleInfo info = new ArticleInfo();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dcmd))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupArticle(reader);
                }
                reader.Close();
            }
            return info;
        }

        /// <summary>
        /// 获取最新的文章
        /// </summary>
        /// <param name="articleCount"></param>
        /// <returns></returns>
        public override IList<ArticleInfo> GetNewArticle(int? articleCount)
        {
            StringBuilder strSql = new StringBuilder();
            // A null count falls back to 10, so GetNewArticle(null) becomes "SELECT TOP 10 ...".
            // The correlated subquery adds a CategoryName column taken from the article's category
            // row.
            strSql.AppendFormat("SELECT TOP {0} *,(SELECT [Name] FROM Lanvoza_ArticleCategories Where Lanvoza_ArticleCategories.CategoryId =Lanvoza_Articles.CategoryId) AS CategoryName FROM Lanvoza_Articles ORDER BY AddedDate DESC", articleCount.HasValue ? articleCount.Value : 10);
            DbCommand query = dataHelper.Database.GetSqlStringCommand(strSql.ToString());
            IList<ArticleInfo> articles = new List<ArticleInfo>();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    ArticleInfo mallArticles = DataMapper.PopupArticle(reader);
                    // CategoryName is DBNull when the article's CategoryId has no category row. In
                    // that case the property is left as DataMapper set it.
                    if (reader["CategoryName"] != DBNull.Value)
                    {
                        mallArticles.CategoryName = (string)reader["CategoryName"];
                    }
                    articles.Add(mallArticles);
                }
            }
            return articles;
        }

        /// <summary>
        /// 获取文章列表
        /// </summary>
        /// <param name="maxNum"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public override IList<ArticleInfo> GetArticleList(int? maxNum, string category)
        {
            StringBuilder strSql = new StringBuilder();
            // With no maxNum the TOP clause is left out entirely, so every matching article is
            // returned.
            if (maxNum.HasValue)
            {
                strSql.AppendFormat("SELECT TOP {0} *,(SELECT [Name] FROM", maxNum.Value);
            }
            else
            {
                strSql.Append("SELECT *,(SELECT [Name] FROM");
            }
            strSql.Append(" Lanvoza_ArticleCategories Where Lanvoza_ArticleCategories.CategoryId =Lanvoza_Articles.CategoryId) AS CategoryName");
            strSql.Append(" FROM Lanvoza_Articles ");

            List<int> categoryIds = new List<int>();
            // A null or empty category string means no filter at all. Any other value is parsed as
            // a list of ids.
            if (!string.IsNullOrEmpty(category))
            {
                // Accepts forms such as "(3, 5,x)": trimming and stripping the parentheses gives
                // "3, 5,x". Splitting on commas and trimming each item parses 3 and 5, and "x" is
                // skipped without error.
                foreach (string item in category.Trim().TrimStart('(').TrimEnd(')').Split(','))
                {
                    int id;
                    if (int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    {
                        categoryIds.Add(id);
                    }
                }

                // Each parsed id gets its own numbered parameter. For the ids [3,5] this appends "
                // Where CategoryId IN (@CategoryId0,@CategoryId1)".
                if (categoryIds.Count > 0)
                {
                    List<string> parameterNames = new List<string>();
                    for (int i = 0; i < categoryIds.Count; i++)
                    {
                        parameterNames.Add("@CategoryId" + i.ToString(CultureInfo.InvariantCulture));
                    }
                    strSql.AppendFormat(" Where CategoryId IN ({0}) Order By AddedDate DESC", string.Join(",", parameterNames.ToArray()));
                }
                else
                {
                    // A non-empty string in which no id parses becomes an always-false filter.
                    // That returns no rows instead of falling back to every article.
                    strSql.Append(" Where 1 = 0 Order By AddedDate DESC");
                }
            }
            else
            {
                strSql.Append(" Order By AddedDate DESC ");
            }

            DbCommand query = dataHelper.Database.GetSqlStringCommand(strSql.ToString());
            // Binds the values under the same numbered names built above, in list order. The two
            // loops must stay in step, or the IN list will reference unbound parameters. When
            // categoryIds is empty this loop adds nothing.
            for (int i = 0; i < categoryIds.Count; i++)
            {
                dataHelper.Database.AddInParameter(query, "CategoryId" + i.ToString(CultureInfo.InvariantCulture), DbType.Int32, categoryIds[i]);
            }

            IList<ArticleInfo> articles = new List<ArticleInfo>();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    ArticleInfo mallArticles = DataMapper.PopupArticle(reader);
                    if (reader["CategoryName"] != DBNull.Value)
                    {
                        mallArticles.CategoryName = (string)reader["CategoryName"];
                    }
                    articles.Add(mallArticles);
                }
            }
            return articles;
        }

        /// <summary>
        /// 根据分类获取文章
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public override IList<ArticleInfo> GetArticleByCategory(int categoryId)
        {
            IList<ArticleInfo> articles = new List<ArticleInfo>();
            // Both the outer filter and the CategoryName subquery use the same @CategoryId, so
            // every row gets the name of the requested category. Results are newest first.
            DbCommand query = dataHelper.Database.GetSqlStringCommand("SELECT *, (SELECT [Name] FROM Lanvoza_ArticleCategories Where CategoryId =@CategoryId) AS CategoryName FROM Lanvoza_Articles WHERE CategoryId = @CategoryId  ORDER BY AddedDate DESC ");
            dataHelper.Database.AddInParameter(query, "CategoryId", DbType.Int32, categoryId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    ArticleInfo mallArticles = DataMapper.PopupArticle(reader);
                    if (reader["CategoryName"] != DBNull.Value)
                    {
                        mallArticles.CategoryName = (string)reader["CategoryName"];
                    }
                    articles.Add(mallArticles);
                }
            }
            return articles;

        }

        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <returns></returns>
        public override List<AfficheInfo> GetAfficheList()
        {
            List<AfficheInfo> infolist = new List<AfficheInfo>();
            // Returns every announcement, newest AddedDate first, with no paging.
            var queryCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Affiche ORDER BY AddedDate DESC");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(queryCommand))
            {
                while (reader.Read())
                {
                    AfficheInfo affiche = DataMapper.PopupAffiche(reader);
                    infolist.Add(affiche);
                }
            }
            return infolist;
        }

        /// <summary>
        /// 获取公告
        /// </summary>
        /// <param name="afficheId"></param>
        /// <returns></returns>
        public override AfficheInfo GetAffiche(int afficheId)
        {
            DbCommand query = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Affiche WHERE AfficheId = @AfficheId");
            dataHelper.Database.AddInParameter(query, "AfficheId", DbType.Int32, afficheId);
            // Stays null when the id is not found.
            AfficheInfo affiche = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                if (reader.Read())
                {
                    affiche = DataMapper.PopupAffiche(reader);
                }
            }
            return affiche;
        }

        /// <summary>
        /// 获取公告的上一篇和下一篇
        /// </summary>
        public override AfficheInfo GetFrontOrNextAffiche(int afficheId, string type)
        {
            string commandText = string.Empty;
            // Same rule as for articles: only the exact string "Front" selects the later
            // neighbour. Announcements are not split by category, so neighbours come from the
            // whole table.
            if (type == "Front")
            {
                commandText = "SELECT TOP 1 * FROM Lanvoza_Affiche WHERE AddedDate>(SELECT AddedDate FROM Lanvoza_Affiche WHERE AfficheId=@AfficheId) ORDER BY AddedDate ASC";
            }
            else
            {
                commandText = "SELECT TOP 1 * FROM Lanvoza_Affiche WHERE AddedDate<(SELECT AddedDate FROM Lanvoza_Affiche WHERE AfficheId=@AfficheId) ORDER BY AddedDate DESC";
            }

            DbCommand dcmd = dataHelper.Database.GetSqlStringCommand(commandText);
            dataHelper.Database.AddInParameter(dcmd, "AfficheId", DbType.Int32, afficheId);
            // On a miss this returns an empty AfficheInfo rather than null.
            AfficheInfo info = new AfficheInfo();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dcmd))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupAffiche(reader);
                }
                reader.Close();
            }
            return info;
        }

        /// <summary>
        /// 获取帮助分类
        /// </summary>
        /// <returns></returns>
        public override IList<HelpCategoryInfo> GetHelpCategorys()
        {
            IList<HelpCategoryInfo> categoryList = new List<HelpCategoryInfo>();

            // Returns every help category ordered by DisplaySequence.
            var queryCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories ORDER BY DisplaySequence");

            using (IDataReader reader = dataHelper.Database.ExecuteReader(queryCommand))
            {
                while (reader.Read())
                {
                    categoryList.Add(DataMapper.PopubHelpCategory(reader));
                }
            }
            return categoryList;

        }
        /// <summary>
        /// 后台帮助列表
        /// </summary>
        /// <param name="helpQuery"></param>
        /// <returns></returns>
        public override RecordSet<int, HelpBrowseInfo> GetHelpList(ArticleListQuery helpQuery)
        {
            RecordSet<int, HelpBrowseInfo> rds = new RecordSet<int, HelpBrowseInfo>();
            var query = dataHelper.Database.GetStoredProcCommand("spb_Help_Search");

            // The filters are optional: Keywords, StartTime, EndTime and CategoryId are bound only
            // when they are set. Unset ones are not sent, so the procedure's own defaults apply to
            // them.
            if (!string.IsNullOrEmpty(helpQuery.Keywords))
            {
                dataHelper.Database.AddInParameter(query, "Keywords", DbType.String, helpQuery.Keywords);
            }
            if (helpQuery.StartArticleTime != null)
            {
                dataHelper.Database.AddInParameter(query, "StartTime", DbType.DateTime, helpQuery.StartArticleTime.Value);
            }
            if (helpQuery.EndArticleTime != null)
            {
                dataHelper.Database.AddInParameter(query, "EndTime", DbType.DateTime, helpQuery.EndArticleTime.Value);
            }
            if (helpQuery.CategoryId != null)
            {
                dataHelper.Database.AddInParameter(query, "CategoryId", DbType.Int32, helpQuery.CategoryId.Value);
            }
            // Paging and sorting values are always sent. Page must therefore be non-null, or this
            // line throws.
            dataHelper.Database.AddInParameter(query, "PageIndex", DbType.Int32, helpQuery.Page.PageIndex);
            dataHelper.Database.AddInParameter(query, "PageSize", DbType.Int32, helpQuery.Page.PageSize);
            dataHelper.Database.AddInParameter(query, "IsCount", DbType.Int32, helpQuery.Page.IsCount);
            dataHelper.Database.AddInParameter(query, "SortBy", DbType.String, helpQuery.Page.SortBy);
            dataHelper.Database.AddInParameter(query, "SortOrder", DbType.String, helpQuery.Page.SortOrder);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    HelpBrowseInfo help = DataMapper.PopupHelpBrose(reader);
                    // Each row is keyed by its HelpId, which is read as text and parsed with the
                    // invariant culture.
                    rds.RecordDictionary.Add(int.Parse(reader["HelpId"].ToString(), CultureInfo.InvariantCulture), help);
                }
                // The total is read only when counting was requested and the procedure returned a
                // second result set. Its first column of the first row becomes TotalRecords.
                // Otherwise TotalRecords keeps its default value.
                if (helpQuery.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    rds.TotalRecords = reader.GetInt32(0);
                }
            }
            return rds;
        }

        /// <summary>
        /// 获取帮助详细
        /// </summary>
        /// <param name="helpId"></param>
        /// <returns></returns>
        public override HelpInfo GetHelp(int helpId)
        {
            // Unlike GetArticle, a miss here returns an empty HelpInfo rather than null.
            HelpInfo info = new HelpInfo();

            var query = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Helps WHERE HelpId=@HelpId");
            dataHelper.Database.AddInParameter(query, "HelpId", DbType.Int32, helpId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupHelp(reader);
                }
            }
            return info;
        }
        /// <summary>
        /// 获取帮助的上一篇和下一篇
        /// </summary>
        /// <param name="helpId">整数：帮助的id</param>
        /// <param name="categoryId">整数：帮助分类的id</param>
        /// <param name="type">string:Front为上一篇，其他为下一篇</param>
        /// <returns></returns>
        public override HelpInfo GetFrontOrNextHelp(int helpId, int categoryId, string type)
        {
            string commandText = string.Empty;
            // Only the exact string "Front" selects the earliest help entry added after the given
            // one. Any other value selects the latest one added before it. In both cases the
            // search stays within categoryId.
            if (type == "Front")
            {
                commandText = "SELECT TOP 1 * FROM Lanvoza_Helps WHERE AddedDate>(SELECT AddedDate FROM Lanvoza_Helps WHERE HelpId=@HelpId) AND CategoryId=@CategoryId ORDER BY AddedDate ASC";
            }
            else
            {
                commandText = "SELECT TOP 1 * FROM Lanvoza_Helps WHERE AddedDate<(SELECT AddedDate FROM Lanvoza_Helps WHERE HelpId=@HelpId) AND CategoryId=@CategoryId ORDER BY AddedDate DESC";
            }

            var query = dataHelper.Database.GetSqlStringCommand(commandText);
            dataHelper.Database.AddInParameter(query, "HelpId", DbType.Int32, helpId);
            dataHelper.Database.AddInParameter(query, "CategoryId", DbType.Int32, categoryId);
            // When there is no neighbour, or helpId is unknown, the caller receives this empty
            // HelpInfo.
            HelpInfo info = new HelpInfo();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(query))
            {
                if (reader.Read())
                {
                    info = DataMapper.PopupHelp(reader);
                }
                reader.Close();
            }
            return info;
        }

    }
}
