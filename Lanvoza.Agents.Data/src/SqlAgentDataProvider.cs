/*
 * Reads and writes SQL Server data for agent sites: notices, help categories and help articles,
 * advertisements, friendly links, hot keywords, member ranks, balance transfers and member orders,
 * all through one Enterprise Library Database. Most queries are built by GetCommand, which adds
 * @AgentId for the current agent; their SQL filters on UserId = @AgentId, so an agent reads and
 * changes only its own rows. Row mapping, paging, saving and sequence swaps go to static helpers
 * of the article and store management providers. The site settings, rank, transfer and order
 * methods instead use ids passed by the caller. Batch deletes repeat the single-row DeleteOwned
 * once per id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Lanvoza.Agents.Components;
using Lanvoza.Comments.Components;
using Lanvoza.Comments.Data;
using Lanvoza.SalesManagement.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.StoreManagement.Data;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Agents.Data
{
    /// <summary>
    /// Microsoft SQL Server 代理商站点数据（公告、帮助、广告、友情链接、热门关键字、会员等级、转账、订单）访问实现类。
    /// 数据属于当前代理商：在代理商自己的站点上是该站点的代理商，在代理商中心是登录的代理商
    /// </summary>
    public class SqlAgentDataProvider : AgentDataProvider
    {
        /// <summary>
        /// One Database for the life of the provider; every command and the transfer transaction
        /// use it.
        /// </summary>
        private Database database;

        public SqlAgentDataProvider()
        {
            // The name-less overload gives the default database of the Enterprise Library data
            // configuration.
            this.database = DatabaseFactory.CreateDatabase();
        }

        /// <summary>
        /// 当前代理商的用户编号
        /// </summary>
        private static int AgentUserId
        {
            // Read again on every call, so the owner always comes from the current request's
            // HiContext.
            get
            {
                HiContext context = HiContext.Current;
                // On an agent's own storefront the owner is that site's agent; otherwise, as in
                // the agent center, it is the logged-in user.
                return context.IsAgentRequest ? context.AgentId : context.User.UserId;
            }
        }

        private DbCommand GetCommand(string sql)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand(sql);
            this.database.AddInParameter(dbCommand, "AgentId", DbType.Int32, AgentUserId);
            return dbCommand;
        }

        #region 公告

        /// <summary>
        /// Newest notices come first; AfficheId breaks ties between notices added at the same
        /// moment.
        /// </summary>
        public override List<AfficheInfo> GetAfficheList()
        {
            List<AfficheInfo> affiches = new List<AfficheInfo>();
            using (IDataReader reader = this.database.ExecuteReader(this.GetCommand("SELECT * FROM Lanvoza_Affiche WHERE UserId = @AgentId ORDER BY AddedDate DESC, AfficheId DESC")))
            {
                while (reader.Read())
                {
                    affiches.Add(ArticleDataProvider.PopulateAffiche(reader));
                }
            }
            return affiches;
        }

        /// <summary>
        /// Gives null both when the notice does not exist and when another user owns it.
        /// </summary>
        public override AfficheInfo GetAffiche(int afficheId)
        {
            DbCommand dbCommand = this.GetCommand("SELECT * FROM Lanvoza_Affiche WHERE AfficheId = @AfficheId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "AfficheId", DbType.Int32, afficheId);
            return this.ReadAffiche(dbCommand);
        }

        /// <summary>
        /// Maps only the first row; an empty result gives null.
        /// </summary>
        private AfficheInfo ReadAffiche(DbCommand dbCommand)
        {
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                return reader.Read() ? ArticleDataProvider.PopulateAffiche(reader) : null;
            }
        }

        /// <summary>
        /// The owner is overwritten with the current agent before saving, so a UserId set by the
        /// caller is not kept.
        /// </summary>
        public override bool AddAffiche(AfficheInfo affiche)
        {
            affiche.UserId = AgentUserId;
            return SqlArticleDataProvider.SaveAffiche(this.database, affiche, DataProviderAction.Create);
        }

        /// <summary>
        /// The owner condition in the WHERE means a notice of another user is left untouched and
        /// the method returns false, the same as for a missing id.
        /// </summary>
        public override bool UpdateAffiche(AfficheInfo affiche)
        {
            DbCommand dbCommand = this.GetCommand("UPDATE Lanvoza_Affiche SET Title = @Title, Content = @Content, AddedDate = @AddedDate WHERE AfficheId = @AfficheId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "Title", DbType.String, affiche.Title);
            this.database.AddInParameter(dbCommand, "Content", DbType.String, DbValue(affiche.Content));
            // An unset date (DateTime.MinValue) is stored as the current time instead.
            this.database.AddInParameter(dbCommand, "AddedDate", DbType.DateTime, affiche.AddedDate == DateTime.MinValue ? DateTime.Now : affiche.AddedDate);
            this.database.AddInParameter(dbCommand, "AfficheId", DbType.Int32, affiche.AfficheId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override bool DeleteAffiche(int afficheId)
        {
            // True only when a row owned by the current agent was removed.
            return this.DeleteOwned("DELETE FROM Lanvoza_Affiche WHERE AfficheId = @Id AND UserId = @AgentId", afficheId) > 0;
        }

        public override int DeleteAffiches(List<int> afficheIds)
        {
            // Returns how many of the ids removed a row, not how many ids were given.
            return this.DeleteOwned("DELETE FROM Lanvoza_Affiche WHERE AfficheId = @Id AND UserId = @AgentId", afficheIds);
        }

        /// <summary>
        /// type 为 "Front" 时是编号在前的一条，否则是编号在后的一条
        /// </summary>
        public override AfficheInfo GetFrontOrNextAffiche(int afficheId, string type)
        {
            // "Front" gives the nearest lower AfficheId, any other value (null too) the nearest
            // higher one; with own notices 3, 7 and 9 and afficheId 7, "Front" gives 3 and "Next"
            // gives 9. At either end ReadAffiche returns null.
            string sql = type == "Front"
                ? "SELECT TOP 1 * FROM Lanvoza_Affiche WHERE AfficheId < @AfficheId AND UserId = @AgentId ORDER BY AfficheId DESC"
                : "SELECT TOP 1 * FROM Lanvoza_Affiche WHERE AfficheId > @AfficheId AND UserId = @AgentId ORDER BY AfficheId";
            DbCommand dbCommand = this.GetCommand(sql);
            this.database.AddInParameter(dbCommand, "AfficheId", DbType.Int32, afficheId);
            return this.ReadAffiche(dbCommand);
        }

        #endregion

        #region 帮助

        public override HelpCategoryInfo GetHelpCategory(int categoryId)
        {
            // Only member-created categories of the current agent match, so site-wide categories
            // are never returned here.
            DbCommand dbCommand = this.GetCommand("SELECT * FROM Lanvoza_HelpCategories WHERE CategoryId = @CategoryId AND IsMemberCreated = 1 AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                return reader.Read() ? ArticleDataProvider.PopulateHelpCategory(reader) : null;
            }
        }

        public override IList<HelpCategoryInfo> GetHelpCategorys()
        {
            IList<HelpCategoryInfo> categories = new List<HelpCategoryInfo>();
            // Listed by DisplaySequence, with CategoryId as the tie-break.
            using (IDataReader reader = this.database.ExecuteReader(this.GetCommand("SELECT * FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 1 AND UserId = @AgentId ORDER BY DisplaySequence, CategoryId")))
            {
                while (reader.Read())
                {
                    categories.Add(ArticleDataProvider.PopulateHelpCategory(reader));
                }
            }
            return categories;
        }

        /// <summary>
        /// 删除帮助分类，连同其中的帮助
        /// </summary>
        public override bool DeleteHelpCategory(int helpCategoryId)
        {
            // True when the batch removed anything from an owned, member-created category.
            return this.DeleteOwned(SQL_DELETE_HELP_CATEGORY, helpCategoryId) > 0;
        }

        public override int DeleteHelpCategories(List<int> categoryIds)
        {
            return this.DeleteOwned(SQL_DELETE_HELP_CATEGORY, categoryIds);
        }

        /// <summary>
        /// The help articles are deleted first because their subquery finds the category by the
        /// same id and owner; deleting the category first would leave its articles unmatched.
        /// </summary>
        private const string SQL_DELETE_HELP_CATEGORY = "DELETE FROM Lanvoza_Helps WHERE CategoryId IN (SELECT CategoryId FROM Lanvoza_HelpCategories WHERE CategoryId = @Id AND IsMemberCreated = 1 AND UserId = @AgentId); DELETE FROM Lanvoza_HelpCategories WHERE CategoryId = @Id AND IsMemberCreated = 1 AND UserId = @AgentId";

        public override DataSet GetHelps()
        {
            // Two result sets in one round-trip: the agent's categories, then the agent's articles
            // that sit in those categories, newest first.
            return SqlArticleDataProvider.GetHelpsDataSet(this.database, this.GetCommand(
                "SELECT * FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 1 AND UserId = @AgentId ORDER BY DisplaySequence, CategoryId;" +
                "SELECT * FROM Lanvoza_Helps WHERE UserId = @AgentId AND CategoryId IN (SELECT CategoryId FROM Lanvoza_HelpCategories WHERE IsMemberCreated = 1 AND UserId = @AgentId) ORDER BY AddedDate DESC"));
        }

        /// <summary>
        /// The swap helper receives no agent id, so ownership is checked first with
        /// GetHelpCategory; an id that is not the agent's own member-created category does nothing.
        /// </summary>
        public override void UpdateHelpCategoryDisplaySequence(int categoryId, SortAction action)
        {
            if (this.GetHelpCategory(categoryId) != null)
            {
                SqlArticleDataProvider.SwapHelpCategorySequence(this.database, categoryId, action);
            }
        }

        /// <summary>
        /// The WHERE clause grows with each filter and its parameter is added at the same time, so
        /// the text and the parameters always match.
        /// </summary>
        public override DbQueryResult GetHelpList(ArticleQuery helpQuery)
        {
            StringBuilder where = new StringBuilder(" WHERE h.UserId = @AgentId");
            // Created with empty text so parameters can be added before the final SQL is known;
            // CommandText is set once all filters are in.
            DbCommand dbCommand = this.GetCommand(string.Empty);
            if (helpQuery.CategoryId.HasValue)
            {
                where.Append(" AND h.CategoryId = @CategoryId");
                this.database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, helpQuery.CategoryId.Value);
            }
            if (!string.IsNullOrEmpty(helpQuery.Keywords))
            {
                where.Append(" AND h.Title LIKE @Keywords");
                // The keyword is wrapped in % for a contains match and is sent as a parameter, not
                // joined into the SQL.
                this.database.AddInParameter(dbCommand, "Keywords", DbType.String, "%" + helpQuery.Keywords + "%");
            }
            if (helpQuery.StartArticleTime.HasValue)
            {
                where.Append(" AND h.AddedDate >= @StartTime");
                this.database.AddInParameter(dbCommand, "StartTime", DbType.DateTime, helpQuery.StartArticleTime.Value);
            }
            if (helpQuery.EndArticleTime.HasValue)
            {
                where.Append(" AND h.AddedDate <= @EndTime");
                this.database.AddInParameter(dbCommand, "EndTime", DbType.DateTime, helpQuery.EndArticleTime.Value);
            }
            // The first statement counts all matches for the pager, the second fetches the rows;
            // both use the same WHERE, so the total and the page describe the same set.
            dbCommand.CommandText = "SELECT COUNT(*) FROM Lanvoza_Helps h" + where.ToString() + ";" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(helpQuery) + " h.*, c.Name FROM Lanvoza_Helps h LEFT JOIN Lanvoza_HelpCategories c ON c.CategoryId = h.CategoryId" + where.ToString() +
                " ORDER BY " + SqlArticleDataProvider.OrderBy(helpQuery, new string[] { "Title", "AddedDate", "HelpId" }, "h.", "h.AddedDate");
            return SqlArticleDataProvider.GetPage(this.database, dbCommand, helpQuery);
        }

        /// <summary>
        /// Null when the article is missing or belongs to another user.
        /// </summary>
        public override HelpInfo GetHelp(int helpId)
        {
            DbCommand dbCommand = this.GetCommand("SELECT * FROM Lanvoza_Helps WHERE HelpId = @HelpId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "HelpId", DbType.Int32, helpId);
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                return reader.Read() ? ArticleDataProvider.PopulateHelp(reader) : null;
            }
        }

        /// <summary>
        /// 帮助只能放在代理商自己的分类中
        /// </summary>
        public override bool AddHelp(HelpInfo help)
        {
            // An article may only go into a member-created category of the current agent;
            // otherwise nothing is written and false is returned.
            if (this.GetHelpCategory(help.CategoryId) == null)
            {
                return false;
            }
            // The owner is forced to the current agent, as for notices.
            help.UserId = AgentUserId;
            return SqlArticleDataProvider.SaveHelp(this.database, help, DataProviderAction.Create);
        }

        public override bool UpdateHelp(HelpInfo help)
        {
            // Both the existing article and the target category must belong to the current agent,
            // so an article cannot be moved into another user's category.
            if (this.GetHelp(help.HelpId) == null || this.GetHelpCategory(help.CategoryId) == null)
            {
                return false;
            }
            return SqlArticleDataProvider.SaveHelp(this.database, help, DataProviderAction.Update);
        }

        public override bool DeleteHelp(int helpId)
        {
            // Owner-filtered, so another user's article is never deleted.
            return this.DeleteOwned("DELETE FROM Lanvoza_Helps WHERE HelpId = @Id AND UserId = @AgentId", helpId) > 0;
        }

        public override int DeleteHelps(IList<int> helps)
        {
            // Counts the ids that actually removed an article.
            return this.DeleteOwned("DELETE FROM Lanvoza_Helps WHERE HelpId = @Id AND UserId = @AgentId", helps);
        }

        #endregion

        #region 广告

        public override int AddAdvertisement(AdvertisementInfo advertisement)
        {
            // The UserId column is filled from @AgentId, so a new advertisement always belongs to
            // the current agent; the result is the rows affected, not the new id.
            DbCommand dbCommand = this.GetCommand("INSERT INTO Lanvoza_Advertisements (AdvPositionId, AdvertisementName, AlternateText, NavigateUrl, ImageUrl, Impressions, UserId) VALUES (@AdvPositionId, @AdvertisementName, @AlternateText, @NavigateUrl, @ImageUrl, @Impressions, @AgentId)");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advertisement.AdvPositionId);
            this.AddAdvertisementParameters(dbCommand, advertisement);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            // Owner-filtered, so 0 comes back for another user's advertisement; AdvPositionId is
            // not in the SET list and stays as it was.
            DbCommand dbCommand = this.GetCommand("UPDATE Lanvoza_Advertisements SET AdvertisementName = @AdvertisementName, AlternateText = @AlternateText, NavigateUrl = @NavigateUrl, ImageUrl = @ImageUrl, Impressions = @Impressions WHERE AdvertisementId = @AdvertisementId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisement.AdvertisementId);
            this.AddAdvertisementParameters(dbCommand, advertisement);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Shared by insert and update; a null optional text is stored as SQL NULL through DbValue.
        /// </summary>
        private void AddAdvertisementParameters(DbCommand dbCommand, AdvertisementInfo advertisement)
        {
            this.database.AddInParameter(dbCommand, "AdvertisementName", DbType.String, advertisement.AdvertisementName);
            this.database.AddInParameter(dbCommand, "AlternateText", DbType.String, DbValue(advertisement.AlternateText));
            this.database.AddInParameter(dbCommand, "NavigateUrl", DbType.String, DbValue(advertisement.NavigateUrl));
            this.database.AddInParameter(dbCommand, "ImageUrl", DbType.String, DbValue(advertisement.ImageUrl));
            this.database.AddInParameter(dbCommand, "Impressions", DbType.Int32, advertisement.Impressions);
        }

        public override int DeleteAdvertisement(long advertisementId)
        {
            // Returns 0 when the id is missing or owned by another user.
            DbCommand dbCommand = this.GetCommand("DELETE FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisementId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override AdvertisementInfo GetAdvertisement(long advertisementId)
        {
            // Null when the advertisement is not the current agent's.
            DbCommand dbCommand = this.GetCommand("SELECT * FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisementId);
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                return reader.Read() ? StoreManagementProvider.PopulateAdvertisement(reader) : null;
            }
        }

        public override IList<AdvertisementInfo> GetAdvertisements(long advPositionById)
        {
            // Only the agent's own ads at that position, in AdvertisementId order.
            DbCommand dbCommand = this.GetCommand("SELECT * FROM Lanvoza_Advertisements WHERE AdvPositionId = @AdvPositionId AND UserId = @AgentId ORDER BY AdvertisementId");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPositionById);
            IList<AdvertisementInfo> advertisements = new List<AdvertisementInfo>();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    advertisements.Add(StoreManagementProvider.PopulateAdvertisement(reader));
                }
            }
            return advertisements;
        }

        #endregion

        #region 友情链接、热门关键字

        public override IList<FriendlyLinksInfo> GetFriendlyLinks()
        {
            // Includes links whose Visible flag is off; the storefront uses
            // GetFriendlyLinksIsVisible.
            return this.GetFriendlyLinks("SELECT * FROM Lanvoza_FriendlyLinks WHERE UserId = @AgentId ORDER BY DisplaySequence");
        }

        public override IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? numb)
        {
            // A null or non-positive numb leaves out TOP and returns every visible link; numb 5
            // gives "TOP 5 ". The invariant culture keeps the number in plain digits inside the
            // SQL.
            string top = (numb.HasValue && numb.Value > 0) ? "TOP " + numb.Value.ToString(CultureInfo.InvariantCulture) + " " : string.Empty;
            return this.GetFriendlyLinks("SELECT " + top + "* FROM Lanvoza_FriendlyLinks WHERE UserId = @AgentId AND Visible = 1 ORDER BY DisplaySequence");
        }

        private IList<FriendlyLinksInfo> GetFriendlyLinks(string sql)
        {
            IList<FriendlyLinksInfo> friendlyLinks = new List<FriendlyLinksInfo>();
            using (IDataReader reader = this.database.ExecuteReader(this.GetCommand(sql)))
            {
                while (reader.Read())
                {
                    friendlyLinks.Add(StoreManagementProvider.PopulateFriendlyLink(reader));
                }
            }
            return friendlyLinks;
        }

        public override void UpdateFriendlyLinkDisplaySequence(int linkId, SortAction action)
        {
            // SwapSequence is not given the agent id, so ownership is counted first; a link of
            // another user leaves the order unchanged.
            DbCommand dbCommand = this.GetCommand("SELECT COUNT(*) FROM Lanvoza_FriendlyLinks WHERE LinkId = @LinkId AND UserId = @AgentId");
            this.database.AddInParameter(dbCommand, "LinkId", DbType.Int32, linkId);
            if (Convert.ToInt32(this.database.ExecuteScalar(dbCommand), CultureInfo.InvariantCulture) > 0)
            {
                SqlStoreManagementProvider.SwapSequence(this.database, "Lanvoza_FriendlyLinks", "LinkId", linkId, action);
            }
        }

        public override DataTable GetHotKeywords(int hotKeywordsNum)
        {
            // The agent id is passed explicitly because the helper builds its own command.
            return SqlStoreManagementProvider.GetHotKeywords(this.database, AgentUserId, hotKeywordsNum);
        }

        public override void AddHotkeywords(string keywords)
        {
            SqlStoreManagementProvider.AddHotkeywords(this.database, AgentUserId, keywords);
        }

        #endregion

        #region 站点设置、会员等级、转账

        public override bool SaveTQServer(SubSiteSettings subSeitSettings)
        {
            // Built without GetCommand: the row updated is the profile of subSeitSettings.UserId,
            // not of the current agent, so the caller must supply the right id.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Agent_IsShowTQServer = @IsShowTQServer, Agent_TQServices = @TQServices WHERE UserId = @UserId");
            this.database.AddInParameter(dbCommand, "IsShowTQServer", DbType.Boolean, subSeitSettings.IsShowTQServer);
            this.database.AddInParameter(dbCommand, "TQServices", DbType.String, DbValue(subSeitSettings.TQServices));
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, subSeitSettings.UserId);
            // True when a profile row with that UserId existed.
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        /// <summary>
        /// 以 priceType（SalePrice 或 MarketPrice）按 priceOperations、PriceValue 算出的会员价，是否没有一件商品低于该代理商等级的进货价
        /// （代理商价，没有时为一口价）
        /// </summary>
        public override bool VilatKidMemberRankPrice(int agnetRankId, string priceType, string priceOperations, decimal PriceValue)
        {
            // The column name is joined into the SQL text, so only these two names are accepted;
            // any other value returns false, the same answer as a failed check.
            if (priceType != "SalePrice" && priceType != "MarketPrice")
            {
                return false;
            }
            string price;
            // The operator is joined into the SQL as well and is limited to these four; anything
            // else returns false.
            switch (priceOperations)
            {
                case "+":
                case "-":
                case "*":
                    price = "p." + priceType + " " + priceOperations + " @PriceValue";
                    break;
                case "/":
                    // A zero divisor is refused here rather than left to fail in SQL Server.
                    if (PriceValue == 0m)
                    {
                        return false;
                    }
                    price = "p." + priceType + " / @PriceValue";
                    break;
                default:
                    return false;
            }
            // Counts live products (a NULL Deleted counts as not deleted) whose derived member
            // price is below the agent rank's purchase price: the highest agent price for the
            // rank, or the product's SalePrice when there is none. With SalePrice 100, "*" and 0.9
            // the member price is 90; an agent price of 95 makes the product count.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_Products p WHERE ISNULL(p.Deleted, 0) = 0 AND " + price +
                " < ISNULL((SELECT MAX(a.SalePrice) FROM Lanvoza_ProductAgentPrices a WHERE a.ProductId = p.ProductId AND a.RankId = @RankId), p.SalePrice)");
            this.database.AddInParameter(dbCommand, "PriceValue", DbType.Decimal, PriceValue);
            this.database.AddInParameter(dbCommand, "RankId", DbType.Int32, agnetRankId);
            // Valid only when no product at all would be priced below cost.
            return Convert.ToInt32(this.database.ExecuteScalar(dbCommand), CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// 把等级设为其创建者的默认会员等级（同一创建者的其他等级不再是默认）
        /// </summary>
        public override bool UpdateDefaultMemberRank(UserRankInfo memberRank)
        {
            // The creator is read from the rank itself, with NULL treated as 0 so site-wide ranks
            // form one group; the other member ranks of that creator lose the flag first, then
            // this rank gets it, as long as it is not an agent rank.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserRanks SET IsDefault = 0 WHERE IsAgentRank = 0 AND RankId <> @RankId AND ISNULL(CreatorUserId, 0) = (SELECT ISNULL(CreatorUserId, 0) FROM (SELECT CreatorUserId FROM Lanvoza_UserRanks WHERE RankId = @RankId) r);" +
                "UPDATE Lanvoza_UserRanks SET IsDefault = 1 WHERE RankId = @RankId AND IsAgentRank = 0");
            this.database.AddInParameter(dbCommand, "RankId", DbType.Int32, memberRank.RankId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        /// <summary>
        /// 代理商把余额转给自己的会员：代理商可用余额（余额减去提现申请中的）不足、会员不是其下级或金额不大于 0 时不转；
        /// 两人各记一条收支明细，全部成功或全部不写
        /// </summary>
        public override bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark)
        {
            // Non-positive amounts and transfers to oneself are refused before any database work.
            if (amount <= 0m || agentId == memberId)
            {
                return false;
            }
            // An own connection and transaction hold the debit, credit and both detail rows
            // together; a failure at any step leaves none of them.
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    // The check and the debit are one statement: available balance is Balance
                    // minus RequestBalance, and the member's ParentUserId must be the agent. With
                    // Balance 500 and RequestBalance 200, 300 can be moved but 301 cannot.
                    DbCommand draw = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Balance = Balance - @Amount WHERE UserId = @AgentId AND Balance - RequestBalance >= @Amount AND EXISTS (SELECT 1 FROM (SELECT UserId FROM Lanvoza_UserProfile WHERE UserId = @MemberId AND ParentUserId = @AgentId) m)");
                    this.database.AddInParameter(draw, "Amount", DbType.Decimal, amount);
                    this.database.AddInParameter(draw, "AgentId", DbType.Int32, agentId);
                    this.database.AddInParameter(draw, "MemberId", DbType.Int32, memberId);
                    // No row means the agent was not found, lacked funds or is not the member's
                    // parent; the transaction is rolled back and false returned.
                    if (this.database.ExecuteNonQuery(draw, transaction) <= 0)
                    {
                        transaction.Rollback();
                        return false;
                    }
                    // The member's row count is not checked; the earlier EXISTS already found this
                    // member.
                    DbCommand save = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Balance = Balance + @Amount WHERE UserId = @MemberId");
                    this.database.AddInParameter(save, "Amount", DbType.Decimal, amount);
                    this.database.AddInParameter(save, "MemberId", DbType.Int32, memberId);
                    this.database.ExecuteNonQuery(save, transaction);
                    // One timestamp for both detail rows, so the two halves of the transfer carry
                    // the same date.
                    DateTime now = DateTime.Now;
                    // The agent's row records an expense of type 4, the member's row an income of
                    // type 3; both name the agent as payer and the member as payee.
                    this.AddBalanceDetail(transaction, agentId, now, 4, 0m, amount, agentId, memberId, remark);
                    this.AddBalanceDetail(transaction, memberId, now, 3, amount, 0m, agentId, memberId, remark);
                    transaction.Commit();
                    return true;
                }
                catch
                {
                    // Any error undoes all steps and is rethrown; the using block then closes the
                    // connection.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 收支明细（交易类型 3 存入、4 支出），余额为交易后的余额
        /// </summary>
        private void AddBalanceDetail(DbTransaction transaction, int userId, DateTime tradeDate, int tradeType, decimal income, decimal expenses, int payer, int payee, string remark)
        {
            // INSERT ... SELECT copies the current Balance from the profile inside the
            // transaction, so the detail shows the balance after both updates; a user with no
            // profile row gets no detail row.
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_BalanceDetails (UserId, TradeDate, TradeType, Income, Expenses, Balance, Payer, Payee, Remark) SELECT @UserId, @TradeDate, @TradeType, @Income, @Expenses, Balance, @Payer, @Payee, @Remark FROM Lanvoza_UserProfile WHERE UserId = @UserId");
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            this.database.AddInParameter(dbCommand, "TradeDate", DbType.DateTime, tradeDate);
            this.database.AddInParameter(dbCommand, "TradeType", DbType.Int32, tradeType);
            this.database.AddInParameter(dbCommand, "Income", DbType.Decimal, income);
            this.database.AddInParameter(dbCommand, "Expenses", DbType.Decimal, expenses);
            this.database.AddInParameter(dbCommand, "Payer", DbType.Int32, payer);
            this.database.AddInParameter(dbCommand, "Payee", DbType.Int32, payee);
            this.database.AddInParameter(dbCommand, "Remark", DbType.String, DbValue(remark));
            this.database.ExecuteNonQuery(dbCommand, transaction);
        }

        /// <summary>
        /// 会员等级的新增、修改、删除；设为默认的等级使同一创建者的其他等级不再是默认。修改不改变等级的创建者
        /// </summary>
        public override bool CreateUpdateDeleteUserRank(UserRankInfo userRank, DataProviderAction action)
        {
            DbCommand dbCommand;
            if (action == DataProviderAction.Delete)
            {
                // Prices tied to the rank are removed before the rank itself, in one batch.
                dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductPrices WHERE RankId = @RankId; DELETE FROM Lanvoza_CategoryRankPrice WHERE RankId = @RankId; DELETE FROM Lanvoza_UserRanks WHERE RankId = @RankId");
                this.database.AddInParameter(dbCommand, "RankId", DbType.Int32, userRank.RankId);
                return this.database.ExecuteNonQuery(dbCommand) > 0;
            }
            if (action == DataProviderAction.Create)
            {
                // When the new rank is to be default, the other ranks of the same kind (agent or
                // member) and creator lose the flag first; a NULL creator compares as 0.
                dbCommand = this.database.GetSqlStringCommand((userRank.IsDefault ? "UPDATE Lanvoza_UserRanks SET IsDefault = 0 WHERE IsAgentRank = @IsAgentRank AND ISNULL(CreatorUserId, 0) = @CreatorUserId; " : string.Empty) +
                    "INSERT INTO Lanvoza_UserRanks (Name, Description, IsAgentRank, IsMemberCreated, CreatorUserId, IsDefault, Point, PriceType, PriceOperations, PriceValue) VALUES (@Name, @Description, @IsAgentRank, @IsMemberCreated, @CreatorUserId, @IsDefault, @Point, @PriceType, @PriceOperations, @PriceValue)");
                this.database.AddInParameter(dbCommand, "IsAgentRank", DbType.Boolean, userRank.IsAgentRank);
                this.database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, userRank.IsMemberCreated);
                // A rank with no creator is stored with CreatorUserId 0, not NULL.
                this.database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32, userRank.CreatorUserId ?? 0);
            }
            else
            {
                // Clears the default of the creator's other member ranks when this one becomes
                // default; CreatorUserId, IsAgentRank and IsMemberCreated are not in the SET list,
                // so an update keeps them.
                dbCommand = this.database.GetSqlStringCommand((userRank.IsDefault ? "UPDATE Lanvoza_UserRanks SET IsDefault = 0 WHERE RankId <> @RankId AND IsAgentRank = 0 AND ISNULL(CreatorUserId, 0) = (SELECT ISNULL(CreatorUserId, 0) FROM (SELECT CreatorUserId FROM Lanvoza_UserRanks WHERE RankId = @RankId) r); " : string.Empty) +
                    "UPDATE Lanvoza_UserRanks SET Name = @Name, Description = @Description, IsDefault = @IsDefault, Point = @Point, PriceType = @PriceType, PriceOperations = @PriceOperations, PriceValue = @PriceValue WHERE RankId = @RankId");
                this.database.AddInParameter(dbCommand, "RankId", DbType.Int32, userRank.RankId);
            }
            // These parameters apply to both create and update; null texts become SQL NULL.
            this.database.AddInParameter(dbCommand, "Name", DbType.String, userRank.Name);
            this.database.AddInParameter(dbCommand, "Description", DbType.String, DbValue(userRank.Description));
            this.database.AddInParameter(dbCommand, "IsDefault", DbType.Boolean, userRank.IsDefault);
            this.database.AddInParameter(dbCommand, "Point", DbType.Int32, userRank.Point);
            this.database.AddInParameter(dbCommand, "PriceType", DbType.String, DbValue(userRank.PriceType));
            this.database.AddInParameter(dbCommand, "PriceOperations", DbType.String, DbValue(userRank.PriceOperations));
            this.database.AddInParameter(dbCommand, "PriceValue", DbType.Decimal, userRank.PriceValue);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        #endregion

        #region 订单

        /// <summary>
        /// 代理商（userId）的下级会员的订单分页
        /// </summary>
        public override DbQueryResult GetUserOrderByAgentId(int userId, OrderQuery query)
        {
            // Orders of the users whose ParentUserId is the given userId; the id comes from the
            // caller, not from AgentUserId.
            StringBuilder where = new StringBuilder(" WHERE o.UserId IN (SELECT UserId FROM Lanvoza_UserProfile WHERE ParentUserId = @ParentUserId)");
            // Empty text for now; parameters come with each filter and the SQL is set at the end.
            DbCommand dbCommand = this.database.GetSqlStringCommand(string.Empty);
            this.database.AddInParameter(dbCommand, "ParentUserId", DbType.Int32, userId);
            if (!string.IsNullOrEmpty(query.OrderId))
            {
                where.Append(" AND o.OrderId = @OrderId");
                // The order id is matched exactly after trimming, while user name and recipient
                // below are contains matches.
                this.database.AddInParameter(dbCommand, "OrderId", DbType.String, query.OrderId.Trim());
            }
            if (!string.IsNullOrEmpty(query.UserName))
            {
                where.Append(" AND o.UserName LIKE @UserName");
                this.database.AddInParameter(dbCommand, "UserName", DbType.String, "%" + query.UserName.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(query.ShipTo))
            {
                where.Append(" AND o.ShipTo LIKE @ShipTo");
                this.database.AddInParameter(dbCommand, "ShipTo", DbType.String, "%" + query.ShipTo.Trim() + "%");
            }
            // PaymentStatus.All, like ShippingStatus.All, means no filter on that status.
            if (query.PaymentStatus != PaymentStatus.All)
            {
                where.Append(" AND o.PaymentStatus = @PaymentStatus");
                this.database.AddInParameter(dbCommand, "PaymentStatus", DbType.Int32, (int)query.PaymentStatus);
            }
            if (query.ShippingStatus != ShippingStatus.All)
            {
                where.Append(" AND o.ShippingStatus = @ShippingStatus");
                this.database.AddInParameter(dbCommand, "ShippingStatus", DbType.Int32, (int)query.ShippingStatus);
            }
            if (query.StartDate.HasValue)
            {
                where.Append(" AND o.OrderDate >= @StartDate");
                this.database.AddInParameter(dbCommand, "StartDate", DbType.DateTime, query.StartDate.Value);
            }
            if (query.EndDate.HasValue)
            {
                where.Append(" AND o.OrderDate <= @EndDate");
                this.database.AddInParameter(dbCommand, "EndDate", DbType.DateTime, query.EndDate.Value);
            }
            // Count then page with the same WHERE, as in GetHelpList; the sortable names are
            // OrderDate, OrderTotal, UserName and OrderId, with o.OrderDate as the default.
            dbCommand.CommandText = "SELECT COUNT(*) FROM Lanvoza_Orders o" + where.ToString() + ";" +
                "SELECT TOP " + SqlArticleDataProvider.Fetch(query.Page) + " o.* FROM Lanvoza_Orders o" + where.ToString() +
                " ORDER BY " + SqlArticleDataProvider.OrderBy(query.Page, new string[] { "OrderDate", "OrderTotal", "UserName", "OrderId" }, "o.", "o.OrderDate");
            return SqlArticleDataProvider.GetPage(this.database, dbCommand, query.Page);
        }

        /// <summary>
        /// 代理商的每个下级会员的订单数与订单总额
        /// </summary>
        public override DataTable GetUserOrderStatistics(int agentId)
        {
            // One row per member who has orders; members without orders do not appear. MAX picks
            // one UserName for each UserId, and the largest totals come first.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT o.UserId, MAX(o.UserName) AS UserName, COUNT(*) AS OrderNumber, ISNULL(SUM(o.OrderTotal), 0) AS OrderTotal FROM Lanvoza_Orders o WHERE o.UserId IN (SELECT UserId FROM Lanvoza_UserProfile WHERE ParentUserId = @AgentId) GROUP BY o.UserId ORDER BY OrderTotal DESC");
            this.database.AddInParameter(dbCommand, "AgentId", DbType.Int32, agentId);
            DataTable statistics = new DataTable();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                // Load copies the whole result into the table before the reader is closed.
                statistics.Load(reader);
            }
            return statistics;
        }

        #endregion

        #region 辅助

        /// <summary>
        /// ADO.NET needs DBNull.Value to send SQL NULL; an empty string stays an empty string.
        /// </summary>
        private static object DbValue(string value)
        {
            return (value == null) ? DBNull.Value : value;
        }

        /// <summary>
        /// 删除当前代理商的一行（sql 以 @Id、@AgentId 为参数），返回删除的行数
        /// </summary>
        private int DeleteOwned(string sql, int id)
        {
            // The SQL must use @Id and @AgentId; GetCommand supplies the second.
            DbCommand dbCommand = this.GetCommand(sql);
            this.database.AddInParameter(dbCommand, "Id", DbType.Int32, id);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 逐个删除，返回实际删除了行的编号个数
        /// </summary>
        private int DeleteOwned(string sql, IList<int> ids)
        {
            // A null list deletes nothing and returns 0. Each id is a separate command with no
            // shared transaction, so deletions done before an error stay; a repeated id finds
            // nothing the second time and counts once: ids 5, 5 and 8, with 8 not owned, give 1.
            int count = 0;
            if (ids == null)
            {
                return count;
            }
            foreach (int id in ids)
            {
                if (this.DeleteOwned(sql, id) > 0)
                {
                    count++;
                }
            }
            return count;
        }

        #endregion
    }
}
