/*
 * Reads and writes shop articles, article categories, helps, help categories and announcements in
 * SQL Server through one Enterprise Library Database. Most methods build a SQL text or stored
 * procedure command, add named parameters, and pass it to small helpers. ReadFirst and ReadList
 * map rows through Populate delegates, and DeleteByIds runs one delete per id. Paged lists send a
 * count query and a data query in one batch, and both use the same WHERE text and parameters.
 * GetPage and ReadPage then fetch TOP n rows and drop the earlier pages in memory. The static
 * helpers take the Database as an argument and use no instance state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Comments.Data
{
    /// <summary>
    /// Microsoft SQL Server 网店文章、帮助、公告数据访问实现类。网店的文章、帮助、公告是发布者不是代理商的那些
    /// （代理商的由 AgentDataProvider 读写）
    /// </summary>
    public class SqlArticleDataProvider : ArticleDataProvider
    {
        /// <summary>
        /// 发布者不是代理商，即网店自己的数据
        /// </summary>
        internal const string SQL_SITE_OWNER = "ISNULL(UserId, 0) NOT IN (SELECT UserId FROM Lanvoza_Agents)";

        /// <summary>
        /// Every instance method runs its commands through this Database. The static helpers
        /// receive a Database as a parameter instead.
        /// </summary>
        private Database database;

        public SqlArticleDataProvider()
        {
            // CreateDatabase with no name resolves the default database configured for the
            // application.
            this.database = DatabaseFactory.CreateDatabase();
        }

        #region 文章

        public override ArticleInfo GetArticle(int articleId)
        {
            ArticleInfo article = null;
            // A correlated subquery reads the category name, so an article whose category row is
            // missing still loads and keeps CategoryName unset.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT a.*, (SELECT Name FROM Lanvoza_ArticleCategories WHERE CategoryId = a.CategoryId) AS CategoryName FROM Lanvoza_Articles a WHERE a.ArticleId = @ArticleId");
            this.database.AddInParameter(dbCommand, "ArticleId", DbType.Int32, articleId);
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                // Only the first row is read; when nothing matches, the method returns null.
                if (reader.Read())
                {
                    article = PopulateArticle(reader);
                    // The subquery yields DBNull when no category matches, so the string cast is
                    // guarded.
                    if (reader["CategoryName"] != DBNull.Value)
                    {
                        article.CategoryName = (string)reader["CategoryName"];
                    }
                }
            }
            return article;
        }

        /// <summary>
        /// A null article returns false without touching the database. Otherwise the result is true
        /// when at least one row was affected.
        /// </summary>
        public override bool CreateUpdateDeleteArticle(ArticleInfo article, DataProviderAction action)
        {
            if (article == null)
            {
                return false;
            }
            DbCommand dbCommand;
            // Any action other than Create or Update falls through to the delete branch.
            if (action == DataProviderAction.Create)
            {
                dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_Articles (CategoryId, Title, Description, Content, IconUrl, Meta_Description, Meta_Keywords, AddedDate, UserId) VALUES (@CategoryId, @Title, @Description, @Content, @IconUrl, @Meta_Description, @Meta_Keywords, @AddedDate, @UserId)");
                // The publisher is set only on insert; the update statement never changes UserId.
                this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, article.UserId);
            }
            else if (action == DataProviderAction.Update)
            {
                dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Articles SET CategoryId = @CategoryId, Title = @Title, Description = @Description, Content = @Content, IconUrl = @IconUrl, Meta_Description = @Meta_Description, Meta_Keywords = @Meta_Keywords, AddedDate = @AddedDate WHERE ArticleId = @ArticleId");
                this.database.AddInParameter(dbCommand, "ArticleId", DbType.Int32, article.ArticleId);
            }
            else
            {
                // A delete needs only the id, so it runs here and returns before the shared field
                // parameters are added.
                dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Articles WHERE ArticleId = @ArticleId");
                this.database.AddInParameter(dbCommand, "ArticleId", DbType.Int32, article.ArticleId);
                return this.database.ExecuteNonQuery(dbCommand) > 0;
            }
            // Create and Update share these parameters. SQL Server binds them by name, so adding
            // them after the branch-specific parameter is fine.
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, article.CategoryId);
            this.database.AddInParameter(dbCommand, "Title", DbType.String, article.Title);
            // DbValue turns a null string into DBNull, so the column is written as SQL NULL.
            this.database.AddInParameter(dbCommand, "Description", DbType.String, DbValue(article.Description));
            this.database.AddInParameter(dbCommand, "Content", DbType.String, DbValue(article.Content));
            this.database.AddInParameter(dbCommand, "IconUrl", DbType.String, DbValue(article.IconUrl));
            this.database.AddInParameter(dbCommand, "Meta_Description", DbType.String, DbValue(article.Meta_Description));
            this.database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, DbValue(article.Meta_Keywords));
            // A default DateTime (MinValue) is replaced by the current time, so a record saved
            // without a date gets the moment of saving.
            this.database.AddInParameter(dbCommand, "AddedDate", DbType.DateTime, AddedDate(article.AddedDate));
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override int DeleteArticles(IList<int> articleIds)
        {
            // Each id runs as its own command. The result counts only ids that actually deleted a
            // row.
            return this.DeleteByIds("DELETE FROM Lanvoza_Articles WHERE ArticleId = @Id", articleIds);
        }

        public override DbQueryResult GetArticleList(ArticleQuery query)
        {
            // Starting with "1 = 1" lets every optional condition be appended as " AND ..."
            // without checking whether it comes first.
            StringBuilder where = new StringBuilder(" WHERE 1 = 1");
            // The command starts empty because AppendArticleConditions must add parameters to it
            // before the SQL text is complete.
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            // The same where text is used in both statements of the batch, so the count and the
            // page see identical conditions and parameters.
            this.AppendArticleConditions(dbCommand, where, query, "a.Title", "a.AddedDate");
            // Sorting is limited to Title, AddedDate or ArticleId. For example, SortBy "title"
            // with SortOrder "asc" gives "a.Title ASC", while SortBy "Content" gives "a.AddedDate
            // DESC".
            string orderBy = OrderBy(query, new string[] { "Title", "AddedDate", "ArticleId" }, "a.", "a.AddedDate");
            // The count comes first and the data rows second; GetPage relies on that order. With
            // PageIndex 3 and PageSize 10 the data query is TOP 30, and ReadPage keeps rows 21 to
            // 30.
            dbCommand.CommandText = "SELECT COUNT(*) FROM Lanvoza_Articles a" + where.ToString() + ";" +
                "SELECT TOP " + Fetch(query) + " a.*, c.Name AS CategoryName FROM Lanvoza_Articles a LEFT JOIN Lanvoza_ArticleCategories c ON c.CategoryId = a.CategoryId" + where.ToString() + " ORDER BY " + orderBy;
            return this.GetPage(dbCommand, query);
        }

        /// <summary>
        /// A null maxNum means no TOP limit, and a negative value becomes TOP 0, which returns no
        /// rows. A null or empty categoryIds list means every category.
        /// </summary>
        public override IList<ArticleInfo> GetArticleList(IList<int> categoryIds, int? maxNum)
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            if (maxNum.HasValue)
            {
                sql.AppendFormat(CultureInfo.InvariantCulture, "TOP {0} ", Math.Max(maxNum.Value, 0));
            }
            sql.Append("a.*, c.Name AS CategoryName FROM Lanvoza_Articles a LEFT JOIN Lanvoza_ArticleCategories c ON c.CategoryId = a.CategoryId WHERE 1 = 1");
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            // Category ids become numbered parameters; for example, [4, 7] appends " AND
            // a.CategoryId IN (@Id0,@Id1)".
            this.AppendIdList(dbCommand, sql, "a.CategoryId", categoryIds);
            // ArticleId is a second sort key, so articles with the same AddedDate come back in a
            // stable order.
            sql.Append(" ORDER BY a.AddedDate DESC, a.ArticleId DESC");
            // The text is set only now because AppendIdList appends to sql while it adds
            // parameters to the command.
            dbCommand.CommandText = sql.ToString();
            IList<ArticleInfo> articles = new List<ArticleInfo>();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    ArticleInfo article = PopulateArticle(reader);
                    if (reader["CategoryName"] != DBNull.Value)
                    {
                        article.CategoryName = (string)reader["CategoryName"];
                    }
                    articles.Add(article);
                }
            }
            return articles;
        }

        public override ArticleCategoryInfo GetArticleCategory(int categoryId)
        {
            DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ArticleCategory_Get");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            // ReadFirst returns null when the procedure returns no row.
            return this.ReadFirst(dbCommand, PopulateArticleCategory);
        }

        public override IList<ArticleCategoryInfo> GetMainArticleCategories()
        {
            DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ArticleCategory_MainCategory");
            return this.ReadList(dbCommand, PopulateArticleCategory);
        }

        public override bool CreateUpdateDeleteArticleCategory(ArticleCategoryInfo category, DataProviderAction action)
        {
            if (category == null)
            {
                return false;
            }
            // 删除分类时，过程连同分类中的文章一起删除；新分类的显示顺序不大于 0 时排在最后
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_ArticleCategory_CreateUpdateDelete");
            this.database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            // The procedure reports its outcome through Status. The method treats only 0 as
            // success, and a null or DBNull status counts as failure.
            this.database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // Create has no id yet; Update and Delete identify the row by CategoryId.
            if (action != DataProviderAction.Create)
            {
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, category.CategoryId);
            }
            // A delete sends only Action, Status and CategoryId.
            if (action != DataProviderAction.Delete)
            {
                this.database.AddInParameter(dbCommand, "Name", DbType.String, category.Name);
                this.database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, category.DisplaySequence);
                this.database.AddInParameter(dbCommand, "IconUrl", DbType.String, DbValue(category.IconUrl));
                this.database.AddInParameter(dbCommand, "Description", DbType.String, DbValue(category.Description));
            }
            this.database.ExecuteNonQuery(dbCommand);
            object status = this.database.GetParameterValue(dbCommand, "Status");
            return status != null && status != DBNull.Value && Convert.ToInt32(status, CultureInfo.InvariantCulture) == 0;
        }

        public override void SwapCategorySequence(int categoryId, int replaceCategoryId)
        {
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_ArticleCategory_SwapDisplaySequence");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            this.database.AddInParameter(dbCommand, "CategoryId2", DbType.Int32, replaceCategoryId);
            // Both ids go to the procedure unchanged, and no result is read back.
            this.database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region 帮助

        public override HelpInfo GetHelp(int helpId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Helps WHERE HelpId = @HelpId");
            this.database.AddInParameter(dbCommand, "HelpId", DbType.Int32, helpId);
            return this.ReadFirst(dbCommand, PopulateHelp);
        }

        public override bool CreateUpdateDeleteHelp(HelpInfo help, DataProviderAction action)
        {
            if (help == null)
            {
                return false;
            }
            // Delegates to the static SaveHelp with this instance's database.
            return SaveHelp(this.database, help, action);
        }

        /// <summary>
        /// 帮助的新增、修改、删除（网店与代理商共用）
        /// </summary>
        public static bool SaveHelp(Database database, HelpInfo help, DataProviderAction action)
        {
            // The same branching as article saving applies: Create records UserId, Update is keyed
            // on HelpId, and any other action deletes and returns at once.
            DbCommand dbCommand;
            if (action == DataProviderAction.Create)
            {
                dbCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_Helps (CategoryId, Title, Description, Content, Meta_Description, Meta_Keywords, IsShowFooter, AddedDate, UserId) VALUES (@CategoryId, @Title, @Description, @Content, @Meta_Description, @Meta_Keywords, @IsShowFooter, @AddedDate, @UserId)");
                database.AddInParameter(dbCommand, "UserId", DbType.Int32, help.UserId);
            }
            else if (action == DataProviderAction.Update)
            {
                dbCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Helps SET CategoryId = @CategoryId, Title = @Title, Description = @Description, Content = @Content, Meta_Description = @Meta_Description, Meta_Keywords = @Meta_Keywords, IsShowFooter = @IsShowFooter, AddedDate = @AddedDate WHERE HelpId = @HelpId");
                database.AddInParameter(dbCommand, "HelpId", DbType.Int32, help.HelpId);
            }
            else
            {
                dbCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_Helps WHERE HelpId = @HelpId");
                database.AddInParameter(dbCommand, "HelpId", DbType.Int32, help.HelpId);
                return database.ExecuteNonQuery(dbCommand) > 0;
            }
            database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, help.CategoryId);
            database.AddInParameter(dbCommand, "Title", DbType.String, help.Title);
            database.AddInParameter(dbCommand, "Description", DbType.String, DbValue(help.Description));
            database.AddInParameter(dbCommand, "Content", DbType.String, DbValue(help.Content));
            database.AddInParameter(dbCommand, "Meta_Description", DbType.String, DbValue(help.Meta_Description));
            database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, DbValue(help.Meta_Keywords));
            // IsShowFooter is written on both create and update, unlike UserId, which only an
            // insert sets.
            database.AddInParameter(dbCommand, "IsShowFooter", DbType.Boolean, help.IsShowFooter);
            database.AddInParameter(dbCommand, "AddedDate", DbType.DateTime, AddedDate(help.AddedDate));
            return database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override int DeleteHelps(IList<int> helpIds)
        {
            return this.DeleteByIds("DELETE FROM Lanvoza_Helps WHERE HelpId = @Id", helpIds);
        }

        public override DbQueryResult GetHelpList(ArticleQuery query)
        {
            // The WHERE starts with the site-owner test, which is SQL_SITE_OWNER qualified with
            // alias h. Helps published by agents are therefore left out of both the count and the
            // page.
            StringBuilder where = new StringBuilder(" WHERE ISNULL(h.UserId, 0) NOT IN (SELECT UserId FROM Lanvoza_Agents)");
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            this.AppendArticleConditions(dbCommand, where, query, "h.Title", "h.AddedDate");
            string orderBy = OrderBy(query, new string[] { "Title", "AddedDate", "HelpId" }, "h.", "h.AddedDate");
            dbCommand.CommandText = "SELECT COUNT(*) FROM Lanvoza_Helps h" + where.ToString() + ";" +
                "SELECT TOP " + Fetch(query) + " h.*, c.Name FROM Lanvoza_Helps h LEFT JOIN Lanvoza_HelpCategories c ON c.CategoryId = h.CategoryId" + where.ToString() + " ORDER BY " + orderBy;
            return this.GetPage(dbCommand, query);
        }

        public override IList<HelpInfo> GetHelpList(IList<int> categoryIds, int? maxNum)
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            if (maxNum.HasValue)
            {
                sql.AppendFormat(CultureInfo.InvariantCulture, "TOP {0} ", Math.Max(maxNum.Value, 0));
            }
            // SQL_SITE_OWNER already opens the WHERE clause, so AppendIdList can append " AND ..."
            // directly.
            sql.Append("* FROM Lanvoza_Helps WHERE " + SQL_SITE_OWNER);
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            this.AppendIdList(dbCommand, sql, "CategoryId", categoryIds);
            sql.Append(" ORDER BY AddedDate DESC, HelpId DESC");
            dbCommand.CommandText = sql.ToString();
            return this.ReadList(dbCommand, PopulateHelp);
        }

        public override DataSet GetHelps()
        {
            // This batch returns non-member-created categories by DisplaySequence, then the helps
            // in those categories, newest first. GetHelpsDataSet expects exactly this order of
            // result sets.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 0 ORDER BY DisplaySequence, CategoryId;" +
                "SELECT * FROM Lanvoza_Helps WHERE CategoryId IN (SELECT CategoryId FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 0) ORDER BY AddedDate DESC");
            return GetHelpsDataSet(this.database, dbCommand);
        }

        /// <summary>
        /// 两个结果集（分类、帮助）装入一个以 CategoryId 关联的 DataSet
        /// </summary>
        public static DataSet GetHelpsDataSet(Database database, DbCommand dbCommand)
        {
            DataSet ds = new DataSet();
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // The first result set becomes the categories table; NextResult then moves the
                // same reader to the helps.
                DataTable categories = DataHelper.ConverDataReaderToDataTable(reader);
                categories.TableName = "HelpCategories";
                reader.NextResult();
                DataTable helps = DataHelper.ConverDataReaderToDataTable(reader);
                helps.TableName = "Helps";
                ds.Tables.Add(categories);
                ds.Tables.Add(helps);
            }
            // Both tables must have a CategoryId column. The final false creates no constraints,
            // so helps whose CategoryId has no parent row do not make Add throw.
            ds.Relations.Add("CategoryHelps", ds.Tables["HelpCategories"].Columns["CategoryId"], ds.Tables["Helps"].Columns["CategoryId"], false);
            return ds;
        }

        public override HelpCategoryInfo GetHelpCategory(int categoryId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories WHERE CategoryId = @CategoryId");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            return this.ReadFirst(dbCommand, PopulateHelpCategory);
        }

        public override IList<HelpCategoryInfo> GetHelpCategorys()
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 0 ORDER BY DisplaySequence, CategoryId");
            return this.ReadList(dbCommand, PopulateHelpCategory);
        }

        public override bool CreateUpdateDeleteHelpCategory(HelpCategoryInfo helpCategory, DataProviderAction action)
        {
            if (helpCategory == null)
            {
                return false;
            }
            DbCommand dbCommand;
            // The INSERT takes its values from an aggregate SELECT with no GROUP BY, which always
            // yields one row, so exactly one category is inserted. For example, if that site's
            // sequences are 1 to 4 and DisplaySequence is 0, the new row gets 5.
            if (action == DataProviderAction.Create)
            {
                // 显示顺序不大于 0 时排在同一站点分类的最后
                dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_HelpCategories (Name, DisplaySequence, IconUrl, IndexChar, Description, IsShowFooter, IsMemberCreated, UserId) " +
                    "SELECT @Name, CASE WHEN @DisplaySequence > 0 THEN @DisplaySequence ELSE ISNULL(MAX(DisplaySequence), 0) + 1 END, @IconUrl, @IndexChar, @Description, @IsShowFooter, @IsMemberCreated, @UserId " +
                    "FROM Lanvoza_HelpCategories WHERE IsMemberCreated = @IsMemberCreated AND UserId = @UserId");
            }
            else if (action == DataProviderAction.Update)
            {
                // Because IsMemberCreated and UserId are rewritten too, an update can move a
                // category into a different group of categories.
                dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_HelpCategories SET Name = @Name, DisplaySequence = @DisplaySequence, IconUrl = @IconUrl, IndexChar = @IndexChar, Description = @Description, IsShowFooter = @IsShowFooter, IsMemberCreated = @IsMemberCreated, UserId = @UserId WHERE CategoryId = @CategoryId");
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, helpCategory.CategoryId);
            }
            else
            {
                // Helps in the category are deleted before the category itself. The affected count
                // covers both statements, so a category that held helps also reports true.
                dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Helps WHERE CategoryId = @CategoryId; DELETE FROM Lanvoza_HelpCategories WHERE CategoryId = @CategoryId");
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, helpCategory.CategoryId);
                return this.database.ExecuteNonQuery(dbCommand) > 0;
            }
            this.database.AddInParameter(dbCommand, "Name", DbType.String, helpCategory.Name);
            this.database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, helpCategory.DisplaySequence);
            this.database.AddInParameter(dbCommand, "IconUrl", DbType.String, DbValue(helpCategory.IconUrl));
            this.database.AddInParameter(dbCommand, "IndexChar", DbType.String, DbValue(helpCategory.IndexChar));
            this.database.AddInParameter(dbCommand, "Description", DbType.String, DbValue(helpCategory.Description));
            this.database.AddInParameter(dbCommand, "IsShowFooter", DbType.Boolean, helpCategory.IsShowFooter);
            this.database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, helpCategory.IsMemberCreated);
            // Categories not created by a member always store UserId 0. The create query matches
            // the same value when it finds the last display sequence.
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, helpCategory.IsMemberCreated ? helpCategory.UserId : 0);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override int DeleteHelpCategorys(IList<int> categoryIds)
        {
            // Each id runs both deletes in one batch, so a category counts once however many helps
            // went with it.
            return this.DeleteByIds("DELETE FROM Lanvoza_Helps WHERE CategoryId = @Id; DELETE FROM Lanvoza_HelpCategories WHERE CategoryId = @Id", categoryIds);
        }

        public override void UpdateHelpCategoryDisplaySequence(int categoryId, SortAction action)
        {
            SwapHelpCategorySequence(this.database, categoryId, action);
        }

        /// <summary>
        /// 与同一站点（IsMemberCreated、UserId 相同）中显示顺序相邻的帮助分类交换显示顺序：Asc 与前一个，Desc 与后一个
        /// </summary>
        public static void SwapHelpCategorySequence(Database database, int categoryId, SortAction action)
        {
            // The neighbour query joins the table to itself: c is the category being moved and o
            // are the others in the same group. Asc takes the nearest smaller sequence and Desc
            // the nearest larger. With sequences 1, 3 and 5, moving the category at 3 picks 1 for
            // Asc and 5 for Desc.
            string neighbour = (action == SortAction.Asc)
                ? "SELECT TOP 1 o.CategoryId, o.DisplaySequence FROM Lanvoza_HelpCategories o, Lanvoza_HelpCategories c WHERE c.CategoryId = @CategoryId AND o.IsMemberCreated = c.IsMemberCreated AND o.UserId = c.UserId AND o.DisplaySequence < c.DisplaySequence ORDER BY o.DisplaySequence DESC"
                : "SELECT TOP 1 o.CategoryId, o.DisplaySequence FROM Lanvoza_HelpCategories o, Lanvoza_HelpCategories c WHERE c.CategoryId = @CategoryId AND o.IsMemberCreated = c.IsMemberCreated AND o.UserId = c.UserId AND o.DisplaySequence > c.DisplaySequence ORDER BY o.DisplaySequence";
            // SwapSequence names its parameter after idColumn, so "CategoryId" here supplies the
            // @CategoryId used inside the neighbour query.
            SwapSequence(database, "Lanvoza_HelpCategories", "CategoryId", categoryId, neighbour);
        }

        #endregion

        #region 公告

        public override List<AfficheInfo> GetAfficheList()
        {
            // Agents' announcements are excluded. Results run newest first, with AfficheId
            // breaking ties.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Affiche WHERE " + SQL_SITE_OWNER + " ORDER BY AddedDate DESC, AfficheId DESC");
            return this.ReadList(dbCommand, PopulateAffiche);
        }

        public override AfficheInfo GetAffiche(int afficheId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Affiche WHERE AfficheId = @AfficheId");
            this.database.AddInParameter(dbCommand, "AfficheId", DbType.Int32, afficheId);
            return this.ReadFirst(dbCommand, PopulateAffiche);
        }

        public override bool CreateUpdateDeleteAffiche(AfficheInfo affiche, DataProviderAction action)
        {
            if (affiche == null)
            {
                return false;
            }
            // Delegates to the static SaveAffiche with this instance's database.
            return SaveAffiche(this.database, affiche, action);
        }

        /// <summary>
        /// 公告的新增、修改、删除（网店与代理商共用）；发布者只在新增时记录
        /// </summary>
        public static bool SaveAffiche(Database database, AfficheInfo affiche, DataProviderAction action)
        {
            // The procedure uses the same convention as article categories: Action selects the
            // operation, and Status 0 means success.
            DbCommand dbCommand = database.GetStoredProcCommand("spb_Affiche_CreateUpdateDelete");
            database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                database.AddInParameter(dbCommand, "AfficheId", DbType.Int32, affiche.AfficheId);
            }
            if (action != DataProviderAction.Delete)
            {
                database.AddInParameter(dbCommand, "Title", DbType.String, affiche.Title);
                database.AddInParameter(dbCommand, "Content", DbType.String, DbValue(affiche.Content));
                database.AddInParameter(dbCommand, "AddedDate", DbType.DateTime, AddedDate(affiche.AddedDate));
                // Create is the only action that sends UserId, so updates cannot change the
                // publisher.
                if (action == DataProviderAction.Create)
                {
                    database.AddInParameter(dbCommand, "UserId", DbType.Int32, affiche.UserId);
                }
            }
            database.ExecuteNonQuery(dbCommand);
            object status = database.GetParameterValue(dbCommand, "Status");
            return status != null && status != DBNull.Value && Convert.ToInt32(status, CultureInfo.InvariantCulture) == 0;
        }

        public override int DeleteAffiches(IList<int> afficheIds)
        {
            return this.DeleteByIds("DELETE FROM Lanvoza_Affiche WHERE AfficheId = @Id", afficheIds);
        }

        #endregion

        #region 辅助

        internal static object DbValue(string value)
        {
            // Only null is mapped; an empty string is passed on as it is.
            return (value == null) ? DBNull.Value : value;
        }

        private static DateTime AddedDate(DateTime date)
        {
            // MinValue is what an unset DateTime property holds, so it stands for "no date given".
            return (date == DateTime.MinValue) ? DateTime.Now : date;
        }

        /// <summary>
        /// 查询的第一行由 populate 读出；没有行时为 null
        /// </summary>
        private T ReadFirst<T>(DbCommand dbCommand, Func<IDataReader, T> populate) where T : class
        {
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                // Only the first row is mapped; any further rows are ignored.
                return reader.Read() ? populate(reader) : null;
            }
        }

        /// <summary>
        /// 查询的每一行由 populate 读成一项
        /// </summary>
        private List<T> ReadList<T>(DbCommand dbCommand, Func<IDataReader, T> populate)
        {
            // When there are no rows the list is empty, never null.
            List<T> list = new List<T>();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(populate(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 逐个删除，返回实际删除了行的编号个数
        /// </summary>
        private int DeleteByIds(string sql, IList<int> ids)
        {
            int count = 0;
            // A null id list deletes nothing and returns 0.
            if (ids == null)
            {
                return count;
            }
            foreach (int id in ids)
            {
                // Each id gets a fresh command with its own @Id parameter. No transaction is
                // opened here, so an exception partway through leaves earlier deletions in place.
                DbCommand dbCommand = this.database.GetSqlStringCommand(sql);
                this.database.AddInParameter(dbCommand, "Id", DbType.Int32, id);
                if (this.database.ExecuteNonQuery(dbCommand) > 0)
                {
                    count++;
                }
            }
            return count;
        }

        private void AppendIdList(DbCommand dbCommand, StringBuilder sql, string column, IList<int> ids)
        {
            // A null or empty list adds no condition, so the query stays unfiltered by this
            // column.
            if (ids == null || ids.Count == 0)
            {
                return;
            }
            sql.Append(" AND ").Append(column).Append(" IN (");
            for (int i = 0; i < ids.Count; i++)
            {
                // Names are built from the index with the invariant culture: @Id0, @Id1 and so on,
                // one parameter per id.
                string name = "Id" + i.ToString(CultureInfo.InvariantCulture);
                sql.Append(i == 0 ? "@" : ",@").Append(name);
                this.database.AddInParameter(dbCommand, name, DbType.Int32, ids[i]);
            }
            sql.Append(")");
        }

        private void AppendArticleConditions(DbCommand dbCommand, StringBuilder where, ArticleQuery query, string titleColumn, string dateColumn)
        {
            // The alias is taken from the title column, for example "a.Title" gives "a.". A column
            // with no dot gives IndexOf -1 and an empty prefix.
            string prefix = titleColumn.Substring(0, titleColumn.IndexOf('.') + 1);
            if (query.CategoryId.HasValue)
            {
                where.Append(" AND ").Append(prefix).Append("CategoryId = @CategoryId");
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId.Value);
            }
            if (!string.IsNullOrEmpty(query.Keywords))
            {
                where.Append(" AND ").Append(titleColumn).Append(" LIKE @Keywords");
                // The keyword is wrapped in % so it matches anywhere in the title; for example,
                // "sale" becomes "%sale%".
                this.database.AddInParameter(dbCommand, "Keywords", DbType.String, "%" + query.Keywords + "%");
            }
            if (query.StartArticleTime.HasValue)
            {
                where.Append(" AND ").Append(dateColumn).Append(" >= @StartTime");
                this.database.AddInParameter(dbCommand, "StartTime", DbType.DateTime, query.StartArticleTime.Value);
            }
            if (query.EndArticleTime.HasValue)
            {
                where.Append(" AND ").Append(dateColumn).Append(" <= @EndTime");
                this.database.AddInParameter(dbCommand, "EndTime", DbType.DateTime, query.EndArticleTime.Value);
            }
        }

        /// <summary>
        /// 排序列只能是 allowed 中的一个（不区分大小写），否则用 defaultColumn；方向只有 ASC、DESC
        /// </summary>
        public static string OrderBy(Pagination page, string[] allowed, string prefix, string defaultColumn)
        {
            // SortBy is trimmed and compared without regard to case. If several allowed names
            // match, the last one wins.
            string column = defaultColumn;
            if (!string.IsNullOrEmpty(page.SortBy))
            {
                foreach (string name in allowed)
                {
                    if (string.Equals(name, page.SortBy.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        column = prefix + name;
                    }
                }
            }
            // Any value other than "Asc", including null, gives DESC.
            string direction = string.Equals(page.SortOrder, "Asc", StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
            return column + " " + direction;
        }

        /// <summary>
        /// 读到所请求一页的末尾为止要读的行数
        /// </summary>
        public static string Fetch(Pagination page)
        {
            // PageIndex and PageSize below 1 are treated as 1. Index 3 with size 10 gives "30",
            // and index 0 with size 20 gives "20".
            return (Math.Max(page.PageIndex, 1) * Math.Max(page.PageSize, 1)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 命令的第一个结果为总数，第二个为从头到所请求页末尾的行；Data 为所请求的那一页（DataTable）
        /// </summary>
        internal DbQueryResult GetPage(DbCommand dbCommand, Pagination page)
        {
            return GetPage(this.database, dbCommand, page);
        }

        public static DbQueryResult GetPage(Database database, DbCommand dbCommand, Pagination page)
        {
            DbQueryResult result = new DbQueryResult();
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // If the count result has no row, TotalRecords keeps its default.
                if (reader.Read())
                {
                    result.TotalRecords = Convert.ToInt32(reader[0], CultureInfo.InvariantCulture);
                }
                // This moves to the second result set, which holds the data rows for ReadPage.
                reader.NextResult();
                result.Data = ReadPage(reader, page);
            }
            return result;
        }

        /// <summary>
        /// 从读取器中跳过前几页的行，把所请求的一页装入 DataTable
        /// </summary>
        public static DataTable ReadPage(IDataReader reader, Pagination page)
        {
            DataTable table = new DataTable();
            // Columns are copied from the reader's schema, so an empty page still has the full
            // column set.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }
            // The same clamping as Fetch applies: index 3 with size 10 skips 20 rows, keeping rows
            // 21 to 30 of the 30 fetched.
            int skip = (Math.Max(page.PageIndex, 1) - 1) * Math.Max(page.PageSize, 1);
            int row = 0;
            while (reader.Read())
            {
                // The post-increment compares first, so exactly skip rows are dropped before any
                // are kept.
                if (row++ < skip)
                {
                    continue;
                }
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// neighbour 查出与 id 交换的那一行（编号、显示顺序）；没有时不变
        /// </summary>
        internal static void SwapSequence(Database database, string table, string idColumn, long id, string neighbour)
        {
            // One batch returns the neighbour row first, then the moving row's current sequence.
            // The id parameter is named after idColumn to match the neighbour SQL.
            DbCommand find = database.GetSqlStringCommand(neighbour + ";SELECT DisplaySequence FROM " + table + " WHERE " + idColumn + " = @" + idColumn);
            database.AddInParameter(find, idColumn, DbType.Int64, id);
            object otherId = null;
            object otherSequence = null;
            object sequence = null;
            using (IDataReader reader = database.ExecuteReader(find))
            {
                // An empty neighbour result leaves otherId null, which is the case for the first
                // or last category.
                if (reader.Read())
                {
                    otherId = reader[0];
                    otherSequence = reader[1];
                }
                // NextResult must succeed before reading, because the second statement's result
                // follows the neighbour's.
                if (reader.NextResult() && reader.Read())
                {
                    sequence = reader[0];
                }
            }
            // Without a neighbour, or when the id does not exist, nothing is updated.
            if (otherId == null || sequence == null)
            {
                return;
            }
            // The two rows exchange their values in one batch; for example, sequences 3 and 1
            // become 1 and 3.
            DbCommand swap = database.GetSqlStringCommand("UPDATE " + table + " SET DisplaySequence = @OtherSequence WHERE " + idColumn + " = @Id; UPDATE " + table + " SET DisplaySequence = @Sequence WHERE " + idColumn + " = @OtherId");
            database.AddInParameter(swap, "OtherSequence", DbType.Int32, otherSequence);
            database.AddInParameter(swap, "Sequence", DbType.Int32, sequence);
            database.AddInParameter(swap, "Id", DbType.Int64, id);
            database.AddInParameter(swap, "OtherId", DbType.Int64, otherId);
            database.ExecuteNonQuery(swap);
        }

        #endregion
    }
}
