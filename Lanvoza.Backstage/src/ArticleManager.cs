/*
 * Sits between backstage callers and the article data provider, creating, updating and deleting
 * article categories, articles, help categories, help entries and affiches. Each changing method
 * calls Roles.CheckPrivilege first, rejects null or empty input with UnknowError or 0, and then
 * makes one call to the provider with a DataProviderAction. When that call succeeds, it writes an
 * operation log entry. The class keeps no state: every call fetches the provider through
 * Instance(). Listing, lookup and reordering methods pass straight through to the provider with no
 * privilege call.
 */
using System;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Web;
using System.Globalization;

namespace Lanvoza.Backstage
{
    /// <summary>
    /// All members are static and the constructor is private, so callers use ArticleManager only as
    /// ArticleManager.Method(...) and never create an instance.
    /// </summary>
    public sealed class ArticleManager
    {
        /// <summary>
        /// Private so the class cannot be instantiated; it holds no fields to initialise.
        /// </summary>
        private ArticleManager()
        {
        }

        /// <summary>
        /// The attribute names the resource and operation for this method; the same pairing repeats
        /// on every changing method, with the resource picked per entity and the operation matching
        /// the verb.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLECATEGORIES, ResourceOperation.IDOP_CREATE)]
        public static ArticleActionStatus CreateArticleCategory(ArticleCategoryInfo articleCategory)
        {
            // Called before the null check and before any provider call, so the privilege step
            // runs even for input that is rejected right after.
            Roles.CheckPrivilege();
            // A null category is reported as UnknowError without reaching the provider and without
            // writing a log entry.
            if (articleCategory == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            // One provider method serves create, update and delete for categories; the
            // DataProviderAction argument picks the operation and the returned status is passed
            // back unchanged.
            ArticleActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticleCategory(articleCategory, DataProviderAction.IDTP_CREATE);
            if (status == ArticleActionStatus.Success)
            {
                // The log text is a format string read from the "Logs" global resource class by
                // key, filled with the category name and formatted with the invariant culture. It
                // is only written when the status is Success, so failed attempts leave no log
                // entry.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateArticleCategory"), new object[] { articleCategory.Name }));
            }
            return status;
        }  

        [PrivilegeCheck(Resource.IDR_ARTICLECATEGORIES, ResourceOperation.IDOP_UPDATE)]
        public static ArticleActionStatus UpdateArticleCategory(ArticleCategoryInfo articleCategory)
        {
            Roles.CheckPrivilege();
            if (articleCategory == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            // Same provider call as creation, but with IDTP_UPDATE; the category object must
            // already carry the id of the row to change.
            ArticleActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticleCategory(articleCategory, DataProviderAction.IDTP_UPDATE);
            if (status == ArticleActionStatus.Success)
            {
                // Logs the category id, not the name as creation does, so an update entry
                // identifies the row by number.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateArticleCategory"), new object[] { articleCategory.CategoryId }));
            }
            return status;
        }
   
        /// <summary>
        /// Deleting needs only the id, so no object is accepted and no null check is needed.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLECATEGORIES, ResourceOperation.IDOP_DELETE)]
        public static ArticleActionStatus DeleteArticleCategory(int categoryId)
        {
            Roles.CheckPrivilege();            
            ArticleActionStatus status = ArticleActionStatus.UnknowError;
            // A category object carrying just the id is built so the shared create/update/delete
            // provider method can be reused with IDTP_DELETE.
            ArticleCategoryInfo category = new ArticleCategoryInfo(categoryId);
            status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticleCategory(category, DataProviderAction.IDTP_DELETE);
            if (status == ArticleActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteArticleCategory"), new object[] { categoryId }));
            }
            return status;
        }

        /// <summary>
        /// Returns a count rather than a status, so partial success is visible to the caller.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLE, ResourceOperation.IDOP_DELETE)]
        public static int DeleteArticles(IList<int> articles)
        {
            Roles.CheckPrivilege();
            // A null or empty list returns 0 at once, so no provider call and no log entry happen
            // for an empty request.
            if (articles == null || articles.Count == 0)
            {
                return 0;
            }
            // The count comes from the provider and may be lower than the number of ids passed;
            // for example, three ids of which two exist would give 2.
            int deletedCount = ArticleManagerDataProvider.Instance().DeleteArticles(articles);
            // One log entry is written for the whole batch, holding the deleted count rather than
            // the ids, and only when at least one row went.
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteArticle"), new object[] { deletedCount }));
            }
            return deletedCount;
        }

        /// <summary>
        /// Follows the category pattern: null gives UnknowError, otherwise the article goes to
        /// CreateUpdateDeleteArticle with IDTP_CREATE and its title is logged on Success.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLE, ResourceOperation.IDOP_CREATE)]
        public static ArticleActionStatus CreateArticle(ArticleInfo article)
        {
            Roles.CheckPrivilege();
            if (article == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            ArticleActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.IDTP_CREATE);
            if (status == ArticleActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateArticle"), new object[] { article.Title }));
            }
            return status;
        }

        /// <summary>
        /// Logs ArticleId on success, so the article passed in must carry its id for the entry to
        /// be meaningful.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLE, ResourceOperation.IDOP_UPDATE)]
        public static ArticleActionStatus UpdateArticle(ArticleInfo article)
        {
            Roles.CheckPrivilege();
            if (article == null)
            {
                return ArticleActionStatus.UnknowError;
            }
            ArticleActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.IDTP_UPDATE);

            if (status == ArticleActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateArticle"), new object[] { article.ArticleId }));
            }
            return status;
        }

        /// <summary>
        /// Single-article delete; shares the log key IDS_Log_DeleteArticle with DeleteArticles, but
        /// this entry holds an id where the batch entry holds a count.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_ARTICLE, ResourceOperation.IDOP_DELETE)]
        public static ArticleActionStatus DeleteArticle(int articleId)
        {
            Roles.CheckPrivilege();
            // An article object built from the id alone is enough for the provider's delete
            // branch.
            ArticleInfo article = new ArticleInfo(articleId);
            ArticleActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteArticle(article, DataProviderAction.IDTP_DELETE);
            if (status == ArticleActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteArticle"), new object[] { articleId }));
            }
            return status;
        }

        /// <summary>
        /// Pure pass-through. Filtering and paging are defined entirely by the query and pagination
        /// objects the provider receives, and the result pairs an int with the page of browse rows.
        /// </summary>
        public static RecordSet<int, ArticleBrowseInfo> GetArticleList(ArticleListQuery articleQuery, Pagination page)
        {
            return ArticleManagerDataProvider.Instance().GetArticleList(articleQuery, page);
        }

        /// <summary>
        /// Exchanges the display order of two article categories. There is no return value, so a
        /// caller cannot tell whether the swap happened.
        /// </summary>
        public static void SwapCategorySequence(int categoryId, int replaceCategoryId)
        {
            // Both ids must be positive. For example, (5, 0) or (-1, 7) returns quietly without
            // touching the provider.
            if (replaceCategoryId <= 0 || categoryId <= 0)
            {
                return;
            }
            ArticleManagerDataProvider.Instance().SwapCategorySequence(categoryId, replaceCategoryId);
        }

        /// <summary>
        /// Help categories mirror article categories but report HelpActionStatus, and they go
        /// through CreateUpdateDeleteHelpCategory.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_CREATE)]
        public static HelpActionStatus CreateHelpCategory(HelpCategoryInfo helpCategory)
        {
            Roles.CheckPrivilege();
            if (helpCategory == null)
            {
                return HelpActionStatus.UnknowError;
            }
            HelpActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory, DataProviderAction.IDTP_CREATE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateHelpCategory"), new object[] { helpCategory.Name }));
            }
            return status;
        }

        /// <summary>
        /// Unlike UpdateArticleCategory, the log entry here records the category name rather than
        /// its id.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_UPDATE)]
        public static HelpActionStatus UpdateHelpCategory(HelpCategoryInfo helpCategory)
        {
            Roles.CheckPrivilege();
            if (helpCategory == null)
            {
                return HelpActionStatus.UnknowError;
            }
            HelpActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory, DataProviderAction.IDTP_UPDATE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateHelpCategory"), new object[] { helpCategory.Name }));
            }
            return status;
        }
      
        /// <summary>
        /// Delete by id: a null check is not needed, and the log entry records the id that was
        /// passed in.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_DELETE)]
        public static HelpActionStatus DeleteHelpCategory(int categoryId)
        {
            Roles.CheckPrivilege();
            HelpActionStatus status = HelpActionStatus.UnknowError;
            // HelpCategoryInfo is constructed from an int?, so the id is wrapped. The value passed
            // is always non-null here because it comes from an int parameter.
            HelpCategoryInfo category = new HelpCategoryInfo(new Nullable<int> (categoryId));
            status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelpCategory(category, DataProviderAction.IDTP_DELETE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteHelpCategory"), new object[] { categoryId }));
            }
            return status;
        }

        /// <summary>
        /// Read-only lookup passed straight to the provider, with no privilege call. What comes
        /// back for an unknown id is whatever the provider returns.
        /// </summary>
        public static HelpCategoryInfo GetHelpCategory(int categoryId)
        {
            return ArticleManagerDataProvider.Instance().GetHelpCategory(categoryId);
        }

        /// <summary>
        /// Batch delete for help categories: an empty or null list returns 0. The log reuses the
        /// single-delete key but fills it with the deleted count instead of an id.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPCATEGORIES, ResourceOperation.IDOP_DELETE)]
        public static int DeleteHelpCategorys(List<int> categoryIds)
        {
            Roles.CheckPrivilege();
            if (categoryIds == null || categoryIds.Count == 0)
            {
                return 0;
            }
            int deletedCount = ArticleManagerDataProvider.Instance().DeleteHelpCategorys(categoryIds);
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteHelpCategory"), new object[] { deletedCount }));
            }
            return deletedCount;
        }

        /// <summary>
        /// Batch delete for help entries. It follows the DeleteArticles flow: an empty list gives
        /// 0, otherwise there is one provider call and one count-based log entry when the count is
        /// above zero.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_DELETE)]
        public static int DeleteHelps(IList<int> helps)
        {
            Roles.CheckPrivilege();
            if (helps == null || helps.Count == 0)
            {
                return 0;
            }
            int deletedCount = ArticleManagerDataProvider.Instance().DeleteHelps(helps);
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteHelp"), new object[] { deletedCount }));
            }
            return deletedCount;
        }

        /// <summary>
        /// A null help gives UnknowError; otherwise the help title is logged when creation
        /// succeeds.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_CREATE)]
        public static HelpActionStatus CreateHelp(HelpInfo help)
        {
            Roles.CheckPrivilege();
            if (help == null)
            {
                return HelpActionStatus.UnknowError;
            }
            HelpActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.IDTP_CREATE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateHelp"), new object[] { help.Title }));
            }
            return status;
        }

        /// <summary>
        /// The help passed in must carry HelpId, because that is what the success log records.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_UPDATE)]
        public static HelpActionStatus UpdateHelp(HelpInfo help)
        {
            Roles.CheckPrivilege();
            if (help == null)
            {
                return HelpActionStatus.UnknowError;
            }
            HelpActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.IDTP_UPDATE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateHelp"), new object[] { help.HelpId }));
            }
            return status;
        }

        /// <summary>
        /// Delete by id through the shared help provider method, with a HelpInfo holding just the
        /// id.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_HELPS, ResourceOperation.IDOP_DELETE)]
        public static HelpActionStatus DeleteHelp(int helpId)
        {
            Roles.CheckPrivilege();
            // Only the id is set on this object; it is all the delete branch is given.
            HelpInfo help = new HelpInfo(helpId);
            HelpActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteHelp(help, DataProviderAction.IDTP_DELETE);
            if (status == HelpActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteHelp"), new object[] { help.HelpId }));
            }
            return status;
        }

        /// <summary>
        /// Moves a help category's display sequence using SortAction.ASC. It shares one provider
        /// method with the DESC variant, and neither has a privilege call or an id check.
        /// </summary>
        public static void ASCHelpCategoryDisplaySequence(int categoryId)
        {
            ArticleManagerDataProvider.Instance().UpdateHelpCategoryDisplaySequence(categoryId, SortAction.ASC);
        }

        /// <summary>
        /// Counterpart of ASCHelpCategoryDisplaySequence; the only difference is SortAction.Desc.
        /// </summary>
        public static void DESCHelpCategoryDisplaySequence(int categoryId)
        {
            ArticleManagerDataProvider.Instance().UpdateHelpCategoryDisplaySequence(categoryId, SortAction.Desc);
        }

        /// <summary>
        /// Batch delete for affiches, using the same empty-list shortcut and count-based log entry
        /// as the other batch deletes.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_AFFICHES, ResourceOperation.IDOP_DELETE)]
        public static int DeleteAffiches(List<int> affiches)
        {
            Roles.CheckPrivilege();
            if (affiches == null || affiches.Count == 0)
            {
                return 0;
            }
            int deletedCount = ArticleManagerDataProvider.Instance().DeleteAffiches(affiches);
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_Deleteaffiches"), new object[] { deletedCount }));
            }
            return deletedCount;
        }

        /// <summary>
        /// Affiche creation: null gives UnknowError, otherwise CreateUpdateDeleteAffiche runs with
        /// IDTP_CREATE and the title is logged on Success.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_AFFICHES, ResourceOperation.IDOP_CREATE)]
        public static AfficheActionStatus CreateAffiche(AfficheInfo affiche)
        {
            Roles.CheckPrivilege();
            if (affiche == null)
            {
                return AfficheActionStatus.UnknowError;
            }
            AfficheActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteAffiche(affiche, DataProviderAction.IDTP_CREATE);
            if (status == AfficheActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateAffiche"), new object[] { affiche.Title }));
            }
            return status;
        }

        /// <summary>
        /// Update logs AfficheId, so the affiche passed in must already hold the id of the row to
        /// change.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_AFFICHES, ResourceOperation.IDOP_UPDATE)]
        public static AfficheActionStatus UpdateAffiche(AfficheInfo affiche)
        {
            Roles.CheckPrivilege();
            if (affiche == null)
            {
                return AfficheActionStatus.UnknowError;
            }
            AfficheActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteAffiche(affiche, DataProviderAction.IDTP_UPDATE);
            if (status == AfficheActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateAffiche"), new object[] { affiche.AfficheId }));
            }
            return status;
        }

        /// <summary>
        /// Delete by id. The affiche object is built only to carry the id into the shared provider
        /// method, and the id that was passed in is what gets logged.
        /// </summary>
        [PrivilegeCheck(Resource.IDR_AFFICHES, ResourceOperation.IDOP_DELETE)]
        public static AfficheActionStatus DeleteAffiche(int afficheId)
        {
            Roles.CheckPrivilege();
            // The rest of the AfficheInfo is left at whatever the id-only constructor gives it.
            AfficheInfo affiche = new AfficheInfo(afficheId);
            AfficheActionStatus status = ArticleManagerDataProvider.Instance().CreateUpdateDeleteAffiche(affiche, DataProviderAction.IDTP_DELETE);
            if (status == AfficheActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteAffiche"), new object[] { afficheId }));
            }
            return status;
        }                                             
    }
}
