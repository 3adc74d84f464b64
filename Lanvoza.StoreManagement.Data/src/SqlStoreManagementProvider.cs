/*
 * Implements the store-content provider for SQL Server through an Enterprise Library Database that
 * is created when the provider is constructed. Most methods build one command, either inline SQL
 * with named parameters or a stored procedure, then run it and map the rows to info objects
 * through the ReadFirst and ReadList helpers. Child rows, such as advertisements and vote items,
 * are deleted in the same batch before their parent. Display-order swaps for friendly links and
 * online service items share SwapSequence. SwapSequence and the static hot keyword members take an
 * explicit Database and site UserId, so they can be called without a provider instance.
 */
namespace Lanvoza.StoreManagement.Data
{
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Microsoft SQL Server 网店内容（广告、友情链接、投票、热门关键字、在线客服）数据访问实现类。
    /// 友情链接、热门关键字、在线客服、广告的 UserId 为 0 是网店的，否则是该代理商站点的
    /// </summary>
    public class SqlStoreManagementProvider : StoreManagementProvider
    {
        /// <summary>
        /// Used by every instance method to build and run commands. It is assigned only in the
        /// constructor.
        /// </summary>
        private Database database;

        public SqlStoreManagementProvider()
        {
            // Called with no name, DatabaseFactory returns the database configured as the default
            // for Enterprise Library data access.
            this.database = DatabaseFactory.CreateDatabase();
        }

        #region 广告位、广告

        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery, not the id of the new position.
        /// </summary>
        public override int AddAdvPosition(AdvPositionInfo advPosition)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_AdvPositions (AdvPositionName, ShowType, RepeatColumns, Width, Height, AdvHtml) VALUES (@AdvPositionName, @ShowType, @RepeatColumns, @Width, @Height, @AdvHtml)");
            this.AddAdvPositionParameters(dbCommand, advPosition);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int UpdateAdvPosition(AdvPositionInfo advPosition)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_AdvPositions SET AdvPositionName = @AdvPositionName, ShowType = @ShowType, RepeatColumns = @RepeatColumns, Width = @Width, Height = @Height, AdvHtml = @AdvHtml WHERE AdvPositionId = @AdvPositionId");
            this.AddAdvPositionParameters(dbCommand, advPosition);
            // AdvPositionId is bound only for the update, because the INSERT leaves the id to the
            // database.
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPosition.AdvPositionId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Binds the columns shared by insert and update, so both statements must keep these
        /// parameter names. AdvHtml may be null and goes through DbValue so that it is stored as
        /// SQL NULL.
        /// </summary>
        private void AddAdvPositionParameters(DbCommand dbCommand, AdvPositionInfo advPosition)
        {
            this.database.AddInParameter(dbCommand, "AdvPositionName", DbType.String, advPosition.AdvPositionName);
            this.database.AddInParameter(dbCommand, "ShowType", DbType.Int32, (int)advPosition.ShowType);
            this.database.AddInParameter(dbCommand, "RepeatColumns", DbType.Int32, advPosition.RepeatColumns);
            this.database.AddInParameter(dbCommand, "Width", DbType.Int32, advPosition.Width);
            this.database.AddInParameter(dbCommand, "Height", DbType.Int32, advPosition.Height);
            this.database.AddInParameter(dbCommand, "AdvHtml", DbType.String, DbValue(advPosition.AdvHtml));
        }

        public override int DeleteAdvPosition(long advPositionId)
        {
            // Deletes the position's advertisements first, in the same batch, so no advertisement
            // is left pointing at a removed position.
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Advertisements WHERE AdvPositionId = @AdvPositionId; DELETE FROM Lanvoza_AdvPositions WHERE AdvPositionId = @AdvPositionId");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPositionId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override AdvPositionInfo GetAdvPositionById(long advPositionId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_AdvPositions WHERE AdvPositionId = @AdvPositionId");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPositionId);
            // Returns null when no position has this id.
            return this.ReadFirst(dbCommand, PopulateAdvPosition);
        }

        public override IList<AdvPositionInfo> GetAdvPositions(AdvPositionQuery query, out int total)
        {
            // ids is a SELECT AdvPositionId statement. It is used as the subquery of both the
            // count and the row query, so the name and ShowType filters apply to both.
            string ids = SqlGenerator.BuildAdvPositionQuery(query);
            // The first result set is the total number of matches; the second is every match in id
            // order. Paging happens in the loop below, not in SQL.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_AdvPositions WHERE AdvPositionId IN (" + ids + "); SELECT * FROM Lanvoza_AdvPositions WHERE AdvPositionId IN (" + ids + ") ORDER BY AdvPositionId");
            IList<AdvPositionInfo> advPositions = new List<AdvPositionInfo>();
            total = 0;
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // total stays 0 if the count result set has no row.
                    total = Convert.ToInt32(reader[0]);
                }
                reader.NextResult();
                // Rows before the requested page are skipped on the client, and a PageIndex or
                // PageSize below 1 is treated as 1. For example, PageIndex 3 and PageSize 10 give
                // skip 20, so rows 0 to 19 are read and dropped and rows 20 to 29 are returned.
                int skip = (Math.Max(query.Page.PageIndex, 1) - 1) * Math.Max(query.Page.PageSize, 1);
                int row = 0;
                // The loop ends when the page holds PageSize items or the rows run out. The last
                // page may therefore be short, and a page beyond the end is empty.
                while (reader.Read() && advPositions.Count < Math.Max(query.Page.PageSize, 1))
                {
                    // row counts every row read, including skipped ones. Because of the
                    // post-increment, the row whose index equals skip is the first one kept.
                    if (row++ >= skip)
                    {
                        advPositions.Add(PopulateAdvPosition(reader));
                    }
                }
            }
            return advPositions;
        }

        public override int CreateAdvertisement(AdvertisementInfo advertisement)
        {
            // UserId is fixed at 0, so advertisements created here belong to the shop and not to
            // an agent site.
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_Advertisements (AdvPositionId, AdvertisementName, AlternateText, NavigateUrl, ImageUrl, Impressions, UserId) VALUES (@AdvPositionId, @AdvertisementName, @AlternateText, @NavigateUrl, @ImageUrl, @Impressions, 0)");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advertisement.AdvPositionId);
            this.AddAdvertisementParameters(dbCommand, advertisement);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            // AdvPositionId is not part of the update, so an advertisement stays under the
            // position it was created in.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Advertisements SET AdvertisementName = @AdvertisementName, AlternateText = @AlternateText, NavigateUrl = @NavigateUrl, ImageUrl = @ImageUrl, Impressions = @Impressions WHERE AdvertisementId = @AdvertisementId");
            this.AddAdvertisementParameters(dbCommand, advertisement);
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisement.AdvertisementId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Shared by create and update. The optional text columns go through DbValue so that null
        /// becomes SQL NULL.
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
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId");
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisementId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override AdvertisementInfo GetAdvertisementById(long advertisementId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId");
            this.database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisementId);
            return this.ReadFirst(dbCommand, PopulateAdvertisement);
        }

        public override IList<AdvertisementInfo> GetAdvertisements(long advPositionId)
        {
            // Lists only the shop's advertisements (UserId 0) for the position, in AdvertisementId
            // order.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Advertisements WHERE AdvPositionId = @AdvPositionId AND UserId = 0 ORDER BY AdvertisementId");
            this.database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPositionId);
            return this.ReadList(dbCommand, PopulateAdvertisement);
        }

        #endregion

        #region 友情链接

        public override FriendlyLinksInfo GetFriendlyLink(int linkId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_FriendlyLinks WHERE LinkId = @LinkId");
            this.database.AddInParameter(dbCommand, "LinkId", DbType.Int32, linkId);
            // Returns null when no link has this id.
            return this.ReadFirst(dbCommand, PopulateFriendlyLink);
        }

        public override bool CreateUpdateDeleteFriendlyLink(FriendlyLinksInfo friendlyLink, DataProviderAction action)
        {
            // A null link returns false without touching the database. Otherwise the result is
            // true when at least one row changed.
            if (friendlyLink == null)
            {
                return false;
            }
            DbCommand dbCommand;
            if (action == DataProviderAction.Delete)
            {
                dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_FriendlyLinks WHERE LinkId = @LinkId");
                // A link without an id is matched as id 0.
                this.database.AddInParameter(dbCommand, "LinkId", DbType.Int32, friendlyLink.LinkId ?? 0);
                return this.database.ExecuteNonQuery(dbCommand) > 0;
            }
            if (action == DataProviderAction.Create)
            {
                // The new link is placed at the end of its site's list. The aggregate SELECT
                // yields one row even when the site has no links, so ISNULL gives 0 + 1 = 1 for a
                // first link; with existing sequences 1, 2 and 5, the new link gets 6.
                dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_FriendlyLinks (ImageUrl, LinkUrl, Title, Visible, DisplaySequence, IsMemberCreated, UserId) SELECT @ImageUrl, @LinkUrl, @Title, @Visible, ISNULL(MAX(DisplaySequence), 0) + 1, @IsMemberCreated, @UserId FROM Lanvoza_FriendlyLinks WHERE UserId = @UserId");
            }
            else
            {
                // Matching on UserId as well as LinkId confines the update to the link's own site.
                // DisplaySequence is not changed here; UpdateFriendlyLinkDisplaySequence changes
                // it.
                dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_FriendlyLinks SET ImageUrl = @ImageUrl, LinkUrl = @LinkUrl, Title = @Title, Visible = @Visible, IsMemberCreated = @IsMemberCreated WHERE LinkId = @LinkId AND UserId = @UserId");
                this.database.AddInParameter(dbCommand, "LinkId", DbType.Int32, friendlyLink.LinkId ?? 0);
            }
            // These parameters are bound for both insert and update; LinkId was added above only
            // for the update.
            this.database.AddInParameter(dbCommand, "ImageUrl", DbType.String, DbValue(friendlyLink.ImageUrl));
            this.database.AddInParameter(dbCommand, "LinkUrl", DbType.String, DbValue(friendlyLink.LinkUrl));
            this.database.AddInParameter(dbCommand, "Title", DbType.String, DbValue(friendlyLink.Title));
            this.database.AddInParameter(dbCommand, "Visible", DbType.Boolean, friendlyLink.Visible);
            this.database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, friendlyLink.IsMemberCreated);
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, friendlyLink.UserId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override IList<FriendlyLinksInfo> GetFriendlyLinks()
        {
            // Lists all of the shop's links, hidden ones included, in display order.
            return this.GetFriendlyLinks("SELECT * FROM Lanvoza_FriendlyLinks WHERE UserId = 0 ORDER BY DisplaySequence");
        }

        public override IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? maxNum)
        {
            // A TOP clause is added only for a positive limit, so null, 0 or a negative value
            // returns every visible link. The invariant culture keeps the number as plain digits
            // inside the SQL.
            string top = (maxNum.HasValue && maxNum.Value > 0) ? "TOP " + maxNum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " : string.Empty;
            return this.GetFriendlyLinks("SELECT " + top + "* FROM Lanvoza_FriendlyLinks WHERE UserId = 0 AND Visible = 1 ORDER BY DisplaySequence");
        }

        private IList<FriendlyLinksInfo> GetFriendlyLinks(string sql)
        {
            return this.ReadList(this.database.GetSqlStringCommand(sql), PopulateFriendlyLink);
        }

        public override void UpdateFriendlyLinkDisplaySequence(int linkId, SortAction action)
        {
            // Moves the link one place within its own site by swapping DisplaySequence with the
            // neighbouring link.
            SwapSequence(this.database, "Lanvoza_FriendlyLinks", "LinkId", linkId, action);
        }

        #endregion

        #region 投票

        public override long CreateVote(VoteInfo vote)
        {
            // The stored procedure inserts the vote and passes the new id back through the VoteId
            // output parameter.
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_Votes_Create");
            this.database.AddInParameter(dbCommand, "VoteName", DbType.String, vote.VoteName);
            this.database.AddInParameter(dbCommand, "IsBackup", DbType.Boolean, vote.IsBackup);
            this.database.AddInParameter(dbCommand, "MaxCheck", DbType.Int32, vote.MaxCheck);
            this.database.AddOutParameter(dbCommand, "VoteId", DbType.Int64, 8);
            this.database.ExecuteNonQuery(dbCommand);
            object voteId = this.database.GetParameterValue(dbCommand, "VoteId");
            // If no id comes back, 0 is returned and none of the items are inserted.
            if (voteId == null || voteId == DBNull.Value)
            {
                return 0;
            }
            vote.VoteId = Convert.ToInt64(voteId);
            if (vote.VoteItems != null)
            {
                // Each item is stamped with the new vote id and inserted by its own command after
                // the vote row already exists.
                foreach (VoteItemInfo voteItem in vote.VoteItems)
                {
                    voteItem.VoteId = vote.VoteId;
                    this.CreateVoteItem(voteItem);
                }
            }
            return vote.VoteId;
        }

        public override int UpdateVote(VoteInfo vote)
        {
            // Only the name and MaxCheck change; IsBackup is not part of this update.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Votes SET VoteName = @VoteName, MaxCheck = @MaxCheck WHERE VoteId = @VoteId");
            this.database.AddInParameter(dbCommand, "VoteName", DbType.String, vote.VoteName);
            this.database.AddInParameter(dbCommand, "MaxCheck", DbType.Int32, vote.MaxCheck);
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, vote.VoteId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int DeleteVote(long voteId)
        {
            // The items are deleted before the vote, in the same batch.
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_VoteItems WHERE VoteId = @VoteId; DELETE FROM Lanvoza_Votes WHERE VoteId = @VoteId");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override VoteInfo GetVoteById(long voteId)
        {
            // VoteCounts is the sum of all item counts. ISNULL makes it 0 for a vote that has no
            // items.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT v.*, (SELECT ISNULL(SUM(ItemCount), 0) FROM Lanvoza_VoteItems WHERE VoteId = v.VoteId) AS VoteCounts FROM Lanvoza_Votes v WHERE v.VoteId = @VoteId");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            return this.ReadFirst(dbCommand, PopulateVote);
        }

        public override IList<VoteItemInfo> GetVoteItems(long voteId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_VoteItems WHERE VoteId = @VoteId ORDER BY VoteItemId");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            IList<VoteItemInfo> voteItems = this.ReadList(dbCommand, PopulateVoteItem);
            // Two passes are needed because the total must be known before any percentage can be
            // set.
            int counts = 0;
            foreach (VoteItemInfo voteItem in voteItems)
            {
                counts += voteItem.ItemCount;
            }
            foreach (VoteItemInfo voteItem in voteItems)
            {
                // Percentage is the item's share of all votes, rounded to two places, and every
                // item gets 0 when there are no votes, which avoids dividing by zero. For example,
                // counts 3, 1 and 2 give 50, 16.67 and 33.33. Three items of 1 each give 33.33
                // apiece, so the shares need not add up to exactly 100.
                voteItem.Percentage = counts == 0 ? 0m : Math.Round(voteItem.ItemCount * 100m / counts, 2);
            }
            return voteItems;
        }

        public override DataSet GetVotes(VoteQuery query, out int total)
        {
            // Paging is left to the stored procedure, which receives the id-selecting SQL from
            // BuildVotesQuery as text in sqlPopulate.
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_Votes_Get");
            this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildVotesQuery(query));
            this.database.AddOutParameter(dbCommand, "TotalVotes", DbType.Int32, 4);
            DataSet votes = this.database.ExecuteDataSet(dbCommand);
            object totalVotes = this.database.GetParameterValue(dbCommand, "TotalVotes");
            // The output parameter is read after the data set is filled. A missing or NULL total
            // becomes 0.
            total = (totalVotes == null || totalVotes == DBNull.Value) ? 0 : Convert.ToInt32(totalVotes);
            return votes;
        }

        public override void SetVoteIsBackup(long voteId)
        {
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_Vote_IsBackup");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            this.database.ExecuteNonQuery(dbCommand);
        }

        public override DataSet GetVoteByIsShow()
        {
            // Both result sets are limited to votes with IsBackup = 1: first the votes, then the
            // items that belong to those votes.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Votes WHERE IsBackup = 1 ORDER BY VoteId; SELECT * FROM Lanvoza_VoteItems WHERE VoteId IN (SELECT VoteId FROM Lanvoza_Votes WHERE IsBackup = 1) ORDER BY VoteItemId");
            DataSet votes = this.database.ExecuteDataSet(dbCommand);
            // The tables are renamed before the relation is built, because the relation looks them
            // up by these names.
            votes.Tables[0].TableName = "Votes";
            votes.Tables[1].TableName = "VoteItems";
            // The relation named VoteItems links each vote to its items by VoteId. Passing false
            // for createConstraints means no unique or foreign key constraint is added to either
            // table.
            votes.Relations.Add("VoteItems", votes.Tables["Votes"].Columns["VoteId"], votes.Tables["VoteItems"].Columns["VoteId"], false);
            return votes;
        }

        public override int VoteCounts(long voteId)
        {
            // ISNULL makes a vote with no items return 0 instead of NULL, which Convert.ToInt32
            // could not convert.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT ISNULL(SUM(ItemCount), 0) FROM Lanvoza_VoteItems WHERE VoteId = @VoteId");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            return Convert.ToInt32(this.database.ExecuteScalar(dbCommand));
        }

        public override int CreateVoteItem(VoteItemInfo voteItem)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_VoteItems (VoteId, VoteItemName, ItemCount) VALUES (@VoteId, @VoteItemName, @ItemCount)");
            this.database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteItem.VoteId);
            this.database.AddInParameter(dbCommand, "VoteItemName", DbType.String, voteItem.VoteItemName);
            this.database.AddInParameter(dbCommand, "ItemCount", DbType.Int32, voteItem.ItemCount);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int UpdateVoteItem(VoteItemInfo voteItem)
        {
            // Only the name changes; ItemCount and the owning vote stay as they are.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_VoteItems SET VoteItemName = @VoteItemName WHERE VoteItemId = @VoteItemId");
            this.database.AddInParameter(dbCommand, "VoteItemName", DbType.String, voteItem.VoteItemName);
            this.database.AddInParameter(dbCommand, "VoteItemId", DbType.Int64, voteItem.VoteItemId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        public override int DeleteVoteItem(long voteItemId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_VoteItems WHERE VoteItemId = @VoteItemId");
            this.database.AddInParameter(dbCommand, "VoteItemId", DbType.Int64, voteItemId);
            return this.database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region 热门关键字

        public override DataTable GetHotKeywords(int hotKeywordsNum)
        {
            // The shop's own keywords are stored under UserId 0.
            return GetHotKeywords(this.database, 0, hotKeywordsNum);
        }

        /// <summary>
        /// 某站点（UserId 为 0 是网店）的热门关键字，按搜索次数从多到少
        /// </summary>
        public static DataTable GetHotKeywords(Database database, int userId, int hotKeywordsNum)
        {
            // A negative count is raised to 0, which gives an empty table. Ties in Frequency are
            // ordered by Hid, so the order is repeatable.
            DbCommand dbCommand = database.GetSqlStringCommand("SELECT TOP " + Math.Max(hotKeywordsNum, 0).ToString(System.Globalization.CultureInfo.InvariantCulture) + " Hid, Keywords, Frequency, SearchTime FROM Lanvoza_Hotkeywords WHERE UserId = @UserId ORDER BY Frequency DESC, Hid");
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            DataTable hotKeywords = new DataTable();
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // Load copies every row into the table before the reader is disposed.
                hotKeywords.Load(reader);
            }
            return hotKeywords;
        }

        public override void AddHotkeywords(string keywords)
        {
            AddHotkeywords(this.database, 0, keywords);
        }

        /// <summary>
        /// 记录某站点的一次关键字搜索：已有的次数加一，没有的新增
        /// </summary>
        public static void AddHotkeywords(Database database, int userId, string keywords)
        {
            // Null or empty input is ignored and nothing is written.
            if (string.IsNullOrEmpty(keywords))
            {
                return;
            }
            // The batch first increments an existing keyword for this site. The INSERT then adds a
            // row only when none exists, using a one-row derived table as its source so that NOT
            // EXISTS decides whether exactly one row is added. For example, the first search for a
            // word stores Frequency 1, and the next search raises it to 2.
            DbCommand dbCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Hotkeywords SET Frequency = Frequency + 1, SearchTime = @SearchTime WHERE UserId = @UserId AND Keywords = @Keywords; " +
                "INSERT INTO Lanvoza_Hotkeywords (Keywords, Frequency, SearchTime, UserId) SELECT @Keywords, 1, @SearchTime, @UserId FROM (SELECT 1 AS One) t WHERE NOT EXISTS (SELECT 1 FROM Lanvoza_Hotkeywords WHERE UserId = @UserId AND Keywords = @Keywords)");
            // The keyword is stored trimmed, so searches that differ only in surrounding spaces
            // count as the same word.
            database.AddInParameter(dbCommand, "Keywords", DbType.String, keywords.Trim());
            // SearchTime is the local time of the machine running this code.
            database.AddInParameter(dbCommand, "SearchTime", DbType.DateTime, DateTime.Now);
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            database.ExecuteNonQuery(dbCommand);
        }

        public override void UpdateHotWords(int hid, string hotKeyWords)
        {
            // Only the keyword text changes; Frequency and SearchTime are kept.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Hotkeywords SET Keywords = @Keywords WHERE Hid = @Hid");
            this.database.AddInParameter(dbCommand, "Keywords", DbType.String, hotKeyWords);
            this.database.AddInParameter(dbCommand, "Hid", DbType.Int32, hid);
            this.database.ExecuteNonQuery(dbCommand);
        }

        public override void DeleteHotKeywords(int hid)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Hotkeywords WHERE Hid = @Hid");
            this.database.AddInParameter(dbCommand, "Hid", DbType.Int32, hid);
            this.database.ExecuteNonQuery(dbCommand);
        }

        public override void SwapHotWordsSequence(int hid, int replaceHid)
        {
            // Both keyword ids are passed to the stored procedure, which performs the exchange.
            DbCommand dbCommand = this.database.GetStoredProcCommand("spb_Hotkeyword_SwapDisplaySequence");
            this.database.AddInParameter(dbCommand, "Hid", DbType.Int32, hid);
            this.database.AddInParameter(dbCommand, "Hid2", DbType.Int32, replaceHid);
            this.database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region 在线客服

        public override bool CreateUpdateDeleteOnlineServiceItem(OnlineServiceInfo onlineService, DataProviderAction action)
        {
            // A null item returns false without touching the database. Otherwise the result is
            // true when at least one row changed.
            if (onlineService == null)
            {
                return false;
            }
            DbCommand dbCommand;
            if (action == DataProviderAction.Delete)
            {
                dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_OnlineServiceItem WHERE ServiceId = @ServiceId");
                this.database.AddInParameter(dbCommand, "ServiceId", DbType.Int64, onlineService.ServiceId);
                return this.database.ExecuteNonQuery(dbCommand) > 0;
            }
            if (action == DataProviderAction.Create)
            {
                // A positive DisplaySequence is used as given; otherwise the item goes after its
                // site's last one. For example, 0 with existing sequences 1 to 4 gives 5, and a
                // site's first item gets 1.
                dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_OnlineServiceItem (ServiceName, ServiceAccount, ServiceType, IsShowItem, DisplaySequence, UserId) SELECT @ServiceName, @ServiceAccount, @ServiceType, @IsShowItem, CASE WHEN @DisplaySequence > 0 THEN @DisplaySequence ELSE ISNULL(MAX(DisplaySequence), 0) + 1 END, @UserId FROM Lanvoza_OnlineServiceItem WHERE UserId = @UserId");
            }
            else
            {
                // A DisplaySequence of 0 or less keeps the stored value. The UserId condition
                // confines the update to the item's own site.
                dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_OnlineServiceItem SET ServiceName = @ServiceName, ServiceAccount = @ServiceAccount, ServiceType = @ServiceType, IsShowItem = @IsShowItem, DisplaySequence = CASE WHEN @DisplaySequence > 0 THEN @DisplaySequence ELSE DisplaySequence END WHERE ServiceId = @ServiceId AND UserId = @UserId");
                this.database.AddInParameter(dbCommand, "ServiceId", DbType.Int64, onlineService.ServiceId);
            }
            this.database.AddInParameter(dbCommand, "ServiceName", DbType.String, DbValue(onlineService.ServiceName));
            this.database.AddInParameter(dbCommand, "ServiceAccount", DbType.String, DbValue(onlineService.ServiceAccount));
            this.database.AddInParameter(dbCommand, "ServiceType", DbType.Int32, (int)onlineService.ServiceType);
            this.database.AddInParameter(dbCommand, "IsShowItem", DbType.Boolean, onlineService.IsShowItem);
            this.database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, onlineService.DisplaySequence);
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, onlineService.UserId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override OnlineServiceInfo GetOnlineServiceItemById(long serviceId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_OnlineServiceItem WHERE ServiceId = @ServiceId");
            this.database.AddInParameter(dbCommand, "ServiceId", DbType.Int64, serviceId);
            return this.ReadFirst(dbCommand, PopulateOnlineService);
        }

        public override IList<OnlineServiceInfo> GetOnlineServiceItemList(int userId)
        {
            // ServiceId orders items that share the same DisplaySequence.
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_OnlineServiceItem WHERE UserId = @UserId ORDER BY DisplaySequence, ServiceId");
            this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            return this.ReadList(dbCommand, PopulateOnlineService);
        }

        public override void UpdateOnlineServiceItemDisplaySequence(long serviceId, SortAction action)
        {
            // Moves the item one place within its own site by swapping DisplaySequence with the
            // neighbouring item.
            SwapSequence(this.database, "Lanvoza_OnlineServiceItem", "ServiceId", serviceId, action);
        }

        #endregion

        #region 论坛整合

        public override IList<IntegrationForumInfo> GetIntegrationForum()
        {
            // Returns every integrated forum in id order, with no filter on the flags.
            return this.ReadList(this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_IntegrationForum ORDER BY IntegrationForumId"), PopulateIntegrationForum);
        }

        public override IntegrationForumInfo GetIntegrationForumById(int integrationForumId)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_IntegrationForum WHERE IntegrationForumId = @IntegrationForumId");
            this.database.AddInParameter(dbCommand, "IntegrationForumId", DbType.Int32, integrationForumId);
            return this.ReadFirst(dbCommand, PopulateIntegrationForum);
        }

        public override bool InsertIntegrationForum(IntegrationForumInfo integrationForum)
        {
            DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_IntegrationForum (IntegrationForumName, ApplicationName, IntegrationForumURL, IntegrationForumXML, IsOff, IsUsing) VALUES (@IntegrationForumName, @ApplicationName, @IntegrationForumURL, @IntegrationForumXML, @IsOff, @IsUsing)");
            this.database.AddInParameter(dbCommand, "IntegrationForumName", DbType.String, DbValue(integrationForum.IntegrationForumName));
            this.database.AddInParameter(dbCommand, "ApplicationName", DbType.String, DbValue(integrationForum.ApplicationName));
            this.database.AddInParameter(dbCommand, "IntegrationForumURL", DbType.String, DbValue(integrationForum.IntegrationForumURL));
            this.database.AddInParameter(dbCommand, "IntegrationForumXML", DbType.String, DbValue(integrationForum.IntegrationForumXML));
            this.database.AddInParameter(dbCommand, "IsOff", DbType.Boolean, integrationForum.IsOff);
            this.database.AddInParameter(dbCommand, "IsUsing", DbType.Boolean, integrationForum.IsUsing);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override bool UpdateIntegrationForum(int integrationForumId, string integrationForumXml, bool isOff, bool isUsing)
        {
            // Only the settings XML and the two flags change; the name, ApplicationName and URL
            // stay as stored.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_IntegrationForum SET IntegrationForumXML = @IntegrationForumXML, IsOff = @IsOff, IsUsing = @IsUsing WHERE IntegrationForumId = @IntegrationForumId");
            this.database.AddInParameter(dbCommand, "IntegrationForumXML", DbType.String, DbValue(integrationForumXml));
            this.database.AddInParameter(dbCommand, "IsOff", DbType.Boolean, isOff);
            this.database.AddInParameter(dbCommand, "IsUsing", DbType.Boolean, isUsing);
            this.database.AddInParameter(dbCommand, "IntegrationForumId", DbType.Int32, integrationForumId);
            return this.database.ExecuteNonQuery(dbCommand) > 0;
        }

        public override void SetIsOffForum(int integrationForumId)
        {
            // Clears IsOff on every forum except this one, which keeps its current value.
            DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_IntegrationForum SET IsOff = 0 WHERE IntegrationForumId <> @IntegrationForumId");
            this.database.AddInParameter(dbCommand, "IntegrationForumId", DbType.Int32, integrationForumId);
            this.database.ExecuteNonQuery(dbCommand);
        }

        private static IntegrationForumInfo PopulateIntegrationForum(IDataRecord reader)
        {
            IntegrationForumInfo integrationForum = new IntegrationForumInfo();
            integrationForum.IntegrationForumId = Convert.ToInt32(reader["IntegrationForumId"]);
            // The as string casts give null for a NULL column instead of throwing.
            integrationForum.IntegrationForumName = reader["IntegrationForumName"] as string;
            integrationForum.ApplicationName = reader["ApplicationName"] as string;
            integrationForum.IntegrationForumURL = reader["IntegrationForumURL"] as string;
            integrationForum.IntegrationForumXML = reader["IntegrationForumXML"] as string;
            integrationForum.IsOff = Convert.ToBoolean(reader["IsOff"]);
            integrationForum.IsUsing = Convert.ToBoolean(reader["IsUsing"]);
            return integrationForum;
        }

        #endregion

        public override IList<string> GetUserEmails(UserQuery query)
        {
            IList<string> emails = new List<string>();
            // Building the SQL also cleans query.SearchText in place.
            using (IDataReader reader = this.database.ExecuteReader(this.database.GetSqlStringCommand(SqlGenerator.BuildUserQuery(query))))
            {
                while (reader.Read())
                {
                    // Users with a NULL Email are skipped, so the list can be shorter than the
                    // number of matching users.
                    if (reader["Email"] != DBNull.Value)
                    {
                        emails.Add((string)reader["Email"]);
                    }
                }
            }
            return emails;
        }

        /// <summary>
        /// 与同一站点（UserId 相同）中显示顺序相邻的一行交换显示顺序：Asc 与前一行，Desc 与后一行；没有相邻行时不变
        /// </summary>
        public static void SwapSequence(Database database, string table, string idColumn, long id, SortAction action)
        {
            // The self-join pairs the target row t with rows o that have the same UserId. Asc
            // picks the nearest lower DisplaySequence and Desc the nearest higher one. Rows with
            // an equal DisplaySequence are never chosen, because both comparisons are strict.
            string neighbour = action == SortAction.Asc
                ? "SELECT TOP 1 o." + idColumn + ", o.DisplaySequence FROM " + table + " o, " + table + " t WHERE t." + idColumn + " = @Id AND o.UserId = t.UserId AND o.DisplaySequence < t.DisplaySequence ORDER BY o.DisplaySequence DESC"
                : "SELECT TOP 1 o." + idColumn + ", o.DisplaySequence FROM " + table + " o, " + table + " t WHERE t." + idColumn + " = @Id AND o.UserId = t.UserId AND o.DisplaySequence > t.DisplaySequence ORDER BY o.DisplaySequence";
            // The second statement returns the target's own DisplaySequence as a separate result
            // set.
            DbCommand find = database.GetSqlStringCommand(neighbour + "; SELECT DisplaySequence FROM " + table + " WHERE " + idColumn + " = @Id");
            database.AddInParameter(find, "Id", DbType.Int64, id);
            object otherId = null;
            object otherSequence = null;
            object sequence = null;
            using (IDataReader reader = database.ExecuteReader(find))
            {
                if (reader.Read())
                {
                    otherId = reader[0];
                    otherSequence = reader[1];
                }
                // NextResult reaches the target's sequence whether or not a neighbour row was read
                // from the first set.
                if (reader.NextResult() && reader.Read())
                {
                    sequence = reader[0];
                }
            }
            // Nothing changes when the target is already first (Asc) or last (Desc), or when the
            // id does not exist, because the join then finds no neighbour.
            if (otherId == null || sequence == null)
            {
                return;
            }
            // The two updates exchange the values. For example, with the target at 7, Asc and the
            // neighbour at 5, the target gets 5 and the neighbour gets 7.
            DbCommand swap = database.GetSqlStringCommand("UPDATE " + table + " SET DisplaySequence = @OtherSequence WHERE " + idColumn + " = @Id; UPDATE " + table + " SET DisplaySequence = @Sequence WHERE " + idColumn + " = @OtherId");
            database.AddInParameter(swap, "OtherSequence", DbType.Int32, otherSequence);
            database.AddInParameter(swap, "Sequence", DbType.Int32, sequence);
            database.AddInParameter(swap, "Id", DbType.Int64, id);
            database.AddInParameter(swap, "OtherId", DbType.Int64, otherId);
            database.ExecuteNonQuery(swap);
        }

        /// <summary>
        /// 查询的第一行由 populate 读出；没有行时为 null
        /// </summary>
        private T ReadFirst<T>(DbCommand dbCommand, Func<IDataReader, T> populate) where T : class
        {
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                // populate must read everything it needs from the current row here, because the
                // reader is disposed when the using block ends.
                return reader.Read() ? populate(reader) : null;
            }
        }

        /// <summary>
        /// 查询的每一行由 populate 读成一项
        /// </summary>
        private IList<T> ReadList<T>(DbCommand dbCommand, Func<IDataReader, T> populate)
        {
            IList<T> list = new List<T>();
            using (IDataReader reader = this.database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each item is read while the reader is on its row. An empty result gives an
                    // empty list, not null.
                    list.Add(populate(reader));
                }
            }
            return list;
        }

        private static object DbValue(string value)
        {
            // A null string would leave the parameter with no value, so it is sent as DBNull.Value
            // and stored as SQL NULL.
            return value == null ? DBNull.Value : value;
        }
    }
}
