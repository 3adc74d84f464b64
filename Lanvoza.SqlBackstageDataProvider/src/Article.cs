/*
 * Stores and changes backstage articles, article categories, help entries, help categories and
 * affiches in a SQL database through one shared data helper. Each create/update/delete method
 * builds a stored procedure command, adds the parameters the chosen action needs, runs it, and
 * casts the procedure's Status output to the matching status enum. Bulk deletes prepare one text
 * command, then reset its single id parameter and run it once per id. Reads stream a data reader
 * into a RecordSet keyed by id and, when a count is requested, read the total from a second result
 * set.
 */
namespace Lanvoza.SqlBackstageDataProvider
{
    using Lanvoza.Backstage;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using SortAction = Lanvoza.Backstage.SortAction;
    using Lanvoza.SystemServices;
    using Lanvoza.SqlCommonDataProvider;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;

    /// <summary>
    /// Backstage data provider whose only state is the data helper picked at construction; every
    /// method builds its own command, so calls do not depend on each other's order.
    /// </summary>
    public class Article : Lanvoza.Backstage.ArticleManagerDataProvider
    {
        /// <summary>
        /// Set once by a constructor and never replaced; every command is created, filled and run
        /// through its Database.
        /// </summary>
        private Lanvoza.Common.DataHelperProvider dataHelper;

        public Lanvoza.Common.DataHelperProvider DataHelper
        {
            get
            {
                return this.dataHelper;
            }
        }

        /// <summary>
        /// Uses a SqlDataHelper built with no provider name.
        /// </summary>
        public Article()
        {
            this.dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// Hands providerName to SqlDataHelper unchanged; this class does not read it.
        /// </summary>
        public Article(string providerName)
        {
            this.dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// The parameter set depends on action: Create omits ArticleId and adds UserId; Delete
        /// sends only Action, Status, ArticleId and CategoryId; Update sends the id plus every
        /// content field but no UserId. For example, a Delete of article 7 in category 2 sends
        /// Action, the Status output, ArticleId 7 and CategoryId 2.
        /// </summary>
        public override ArticleActionStatus CreateUpdateDeleteArticle(ArticleInfo article, DataProviderAction action)
        {
            // A null article returns UnknowError without any database call.
            if (article == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Article_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int) action);
            // Status is a 4-byte Int32 output that the procedure fills in; it is read only after
            // ExecuteNonQuery.
            this.dataHelper.Database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "ArticleId", DbType.Int32, article.ArticleId);
            }
            // CategoryId is sent for every action, Delete included.
            this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, article.CategoryId);
            if (DataProviderAction.Delete != action)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Title", DbType.String, article.Title);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Description", DbType.String, article.Description);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Content", DbType.String, article.Content);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "AddedDate", DbType.DateTime, article.AddedDate);
                if (action == DataProviderAction.Create)
                {
                    this.dataHelper.Database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, article.UserId);
                }
            }
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            // The procedure's integer Status is cast straight to ArticleActionStatus, so its
            // values must match that enum's numbering.
            return (ArticleActionStatus) this.dataHelper.Database.GetParameterValue(storedProcCommand, "Status");
        }

        /// <summary>
        /// Same pattern as the article method: CategoryId is left out on Create, and Delete sends
        /// only Action, Status and CategoryId.
        /// </summary>
        public override ArticleActionStatus CreateUpdateDeleteArticleCategory(ArticleCategoryInfo articleCategory, DataProviderAction action)
        {
            // A null category returns UnknowError and the procedure is not run.
            if (articleCategory == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ArticleCategory_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int) action);
            this.dataHelper.Database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, articleCategory.CategoryId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Name", DbType.String, articleCategory.Name);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Int32, articleCategory.DisplaySequence);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "IconUrl", DbType.String, articleCategory.IconUrl);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Description", DbType.String, articleCategory.Description);
            }
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            return (ArticleActionStatus) this.dataHelper.Database.GetParameterValue(storedProcCommand, "Status");
        }

        /// <summary>
        /// One prepared command is reused for each id; the parameter is added without a value and
        /// set inside the loop. articles must not be null, since foreach on null throws.
        /// </summary>
        public override int DeleteArticles(IList<int> articles)
        {
            int processedCount = 0;
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Articles WHERE ArticleId = @ArticleId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "ArticleId", DbType.Int32);
            foreach (int articleId in articles)
            {
                this.dataHelper.Database.SetParameterValue(sqlStringCommand, "ArticleId", articleId);
                this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
                // Counts executions, not rows removed: an id that matches no row, or a repeated
                // id, still adds one, so [3, 3, 9] returns 3. An empty list returns 0.
                processedCount++;
            }
            return processedCount;
        }

        /// <summary>
        /// A null query returns an empty RecordSet without querying. Rows are mapped by
        /// DataMapper.PopupArticle and keyed by their ArticleId.
        /// </summary>
        public override RecordSet<int, ArticleInfo> GetArticles(ArticleQuery query)
        {
            if (query == null)
            {
                return new RecordSet<int, ArticleInfo>();
            }
            RecordSet<int, ArticleInfo> set = new RecordSet<int, ArticleInfo>();
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("sp_Articles_Get");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.PageIndex);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.PageSize);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.IsCount);
            // CategoryId is sent only when positive; 0 or a negative value leaves the parameter
            // out, so no category filter is passed.
            if (query.CategoryId > 0)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, query.CategoryId);
            }
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(storedProcCommand))
            {
                ArticleInfo info = null;
                while (reader.Read())
                {
                    info = DataMapper.PopupArticle(reader);
                    set.RecordDictionary.Add(info.ArticleId, info);
                }
                // The total is read only when IsCount was requested and a second result set
                // exists; it is the first column of that set's first row. Otherwise TotalRecords
                // keeps the RecordSet's default.
                if (query.IsCount && reader.NextResult())
                {
                    reader.Read();
                    set.TotalRecords = reader.GetInt32(0);
                }
            }
            return set;
        }

        /// <summary>
        /// articleQuery and page are used without null checks. Optional filters are added only when
        /// they carry a value, so a filter that is not set never reaches the procedure.
        /// </summary>
        public override RecordSet<int, ArticleBrowseInfo> GetArticleList(ArticleListQuery articleQuery, Pagination page)
        {
            RecordSet<int, ArticleBrowseInfo> set = new RecordSet<int, ArticleBrowseInfo>();
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Article_SearCh");
            // Both null and empty keywords are left out.
            if (!string.IsNullOrEmpty(articleQuery.Keywords))
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Keywords", DbType.String, articleQuery.Keywords);
            }
            if (articleQuery.StartArticleTime.HasValue)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "StartArticleTime", DbType.DateTime, articleQuery.StartArticleTime.Value);
            }
            if (articleQuery.EndArticleTime.HasValue)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "EndArticleTime", DbType.DateTime, articleQuery.EndArticleTime.Value);
            }
            if (articleQuery.CategoryId.HasValue)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, articleQuery.CategoryId.Value);
            }
            // Paging and sorting parameters are always sent, taken from page as given.
            this.dataHelper.Database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, page.PageIndex);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, page.PageSize);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "IsCount", DbType.Int32, page.IsCount);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "SortBy", DbType.String, page.SortBy);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "SortOrder", DbType.String, page.SortOrder);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    ArticleBrowseInfo info = DataMapper.PopubArticleBrowse(reader);
                    // The key is parsed from the ArticleId column's text with the invariant
                    // culture rather than taken from the mapped object, so that column must hold
                    // an integer in each row.
                    int articleId = int.Parse(reader["ArticleId"].ToString(), CultureInfo.InvariantCulture);
                    set.RecordDictionary.Add(articleId, info);
                }
                // Same two-result-set rule as GetArticles: the first column of the second set's
                // first row becomes TotalRecords.
                if (page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    set.TotalRecords = reader.GetInt32(0);
                }
            }
            return set;
        }

        /// <summary>
        /// Runs only when both ids are positive; otherwise it returns without effect or signal. Two
        /// equal positive ids still pass this check.
        /// </summary>
        public override void SwapCategorySequence(int categoryId, int categoryId2)
        {
            if ((categoryId > 0) && (categoryId2 > 0))
            {
                DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ArticleCategory_SwapDisplaySequence");
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, categoryId);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId2", DbType.Int32, categoryId2);
                this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            }
        }

        /// <summary>
        /// Follows the article category pattern and also sends IndexChar and IsShowFooter when the
        /// action is not Delete.
        /// </summary>
        public override HelpActionStatus CreateUpdateDeleteHelpCategory(HelpCategoryInfo helpCategory, DataProviderAction action)
        {
            // A null help category returns UnknowError with no database call.
            if (helpCategory == null)
            {
                return HelpActionStatus.UnknowError;
            }
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_HelpCategory_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int) action);
            this.dataHelper.Database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            // On Create no CategoryId is sent; Update and Delete both need it.
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, helpCategory.CategoryId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Name", DbType.String, helpCategory.Name);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Int32, helpCategory.DisplaySequence);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "IconUrl", DbType.String, helpCategory.IconUrl);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "IndexChar", DbType.String, helpCategory.IndexChar);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Description", DbType.String, helpCategory.Description);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "IsShowFooter", DbType.Boolean, helpCategory.IsShowFooter);
            }
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            // Status is cast to HelpActionStatus, so the procedure's values must match that enum.
            return (HelpActionStatus) this.dataHelper.Database.GetParameterValue(storedProcCommand, "Status");
        }

        /// <summary>
        /// Looks up one help category by id with a parameterized query.
        /// </summary>
        public override HelpCategoryInfo GetHelpCategory(int categoryId)
        {
            // Pre-built so that when no row matches, the caller gets an empty HelpCategoryInfo
            // rather than null.
            HelpCategoryInfo info = new HelpCategoryInfo();
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories WHERE CategoryId=@CategoryId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32, categoryId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(sqlStringCommand))
            {
                // Only the first row is mapped; any other rows are ignored.
                if (reader.Read())
                {
                    info = DataMapper.PopubHelpCategory(reader);
                }
            }
            return info;
        }

        /// <summary>
        /// A null list returns 0; an empty list also returns 0 and runs nothing.
        /// </summary>
        public override int DeleteHelpCategorys(List<int> categoryIds)
        {
            if (categoryIds == null)
            {
                return 0;
            }
            // One batch of two statements sharing @CategoryId: the category's help rows are
            // deleted before the category row.
            DbCommand sqlStringCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Helps WHERE CategoryId=@CategoryId;DELETE FROM Lanvoza_HelpCategories WHERE CategoryId=@CategoryId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "CategoryId", DbType.Int32);
            int processedCount = 0;
            foreach (int categoryId in categoryIds)
            {
                this.dataHelper.Database.SetParameterValue(sqlStringCommand, "CategoryId", categoryId);
                this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
                // Counts ids processed, not rows deleted; each id's batch removes both its helps
                // and the category.
                processedCount++;
            }
            return processedCount;
        }

        /// <summary>
        /// Unlike articles, CategoryId here goes only with Create and Update; Delete sends just
        /// Action, Status and HelpId. UserId is added only on Create.
        /// </summary>
        public override HelpActionStatus CreateUpdateDeleteHelp(HelpInfo help, DataProviderAction action)
        {
            // A null help returns UnknowError without touching the database.
            if (help == null)
            {
                return HelpActionStatus.UnknowError;
            }
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Help_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int) action);
            this.dataHelper.Database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "HelpId", DbType.Int32, help.HelpId);
            }
            // Update and Create send the full content set, including IsShowFooter and AddedDate.
            if (DataProviderAction.Delete != action)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, help.CategoryId);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Title", DbType.String, help.Title);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Description", DbType.String, help.Description);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Content", DbType.String, help.Content);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "IsShowFooter", DbType.Boolean, help.IsShowFooter);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "AddedDate", DbType.DateTime, help.AddedDate);
                if (action == DataProviderAction.Create)
                {
                    this.dataHelper.Database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, help.UserId);
                }
            }
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            return (HelpActionStatus) this.dataHelper.Database.GetParameterValue(storedProcCommand, "Status");
        }

        /// <summary>
        /// Same single-command loop as DeleteArticles: helps must not be null, and the result
        /// counts ids, not matched rows.
        /// </summary>
        public override int DeleteHelps(IList<int> helps)
        {
            int processedCount = 0;
            DbCommand sqlStringCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Helps WHERE HelpId=@HelpId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "HelpId", DbType.Int32);
            foreach (int helpId in helps)
            {
                this.dataHelper.Database.SetParameterValue(sqlStringCommand, "HelpId", helpId);
                this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
                processedCount++;
            }
            return processedCount;
        }

        /// <summary>
        /// The SortAction value goes to the procedure as its integer value in Sort. No id check and
        /// no status result: the call returns nothing whatever the procedure does.
        /// </summary>
        public override void UpdateHelpCategoryDisplaySequence(int categoryId, SortAction action)
        {
            DbCommand storedProcCommand = this.DataHelper.Database.GetStoredProcCommand("spb_HelpCategory_Sequence");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "CategoryId", DbType.Int32, categoryId);
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Sort", DbType.Int32, action);
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// No null guard, so afficheIds must not be null; each id runs the prepared delete once and
        /// adds one to the count, matched or not.
        /// </summary>
        public override int DeleteAffiches(List<int> afficheIds)
        {
            int processedCount = 0;
            DbCommand sqlStringCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Affiche WHERE AfficheId=@AfficheId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "AfficheId", DbType.Int32);
            foreach (int afficheId in afficheIds)
            {
                this.dataHelper.Database.SetParameterValue(sqlStringCommand, "AfficheId", afficheId);
                this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
                processedCount++;
            }
            return processedCount;
        }

        /// <summary>
        /// Same action-driven parameters as the other write methods: AfficheId is left out on
        /// Create, Delete sends only Action, Status and AfficheId, and UserId goes only with
        /// Create.
        /// </summary>
        public override AfficheActionStatus CreateUpdateDeleteAffiche(AfficheInfo affiche, DataProviderAction action)
        {
            // A null affiche returns UnknowError and no command is built.
            if (affiche == null)
            {
                return AfficheActionStatus.UnknowError;
            }
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Affiche_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int) action);
            this.dataHelper.Database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "AfficheId", DbType.Int32, affiche.AfficheId);
            }
            if (DataProviderAction.Delete != action)
            {
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Title", DbType.String, affiche.Title);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "Content", DbType.String, affiche.Content);
                this.dataHelper.Database.AddInParameter(storedProcCommand, "AddedDate", DbType.DateTime, affiche.AddedDate);
                if (action == DataProviderAction.Create)
                {
                    this.dataHelper.Database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, affiche.UserId);
                }
            }
            this.dataHelper.Database.ExecuteNonQuery(storedProcCommand);
            // The Status output is cast to AfficheActionStatus; its integer values must match that
            // enum.
            return (AfficheActionStatus) this.dataHelper.Database.GetParameterValue(storedProcCommand, "Status");
        }
    }
}
