/*
 * Defines the abstract data-access contract for store content, plus static helpers that turn data
 * records into entity objects. A static constructor reads the provider entry named by
 * StoreManagementProviderName from HiConfiguration, builds it with DataProviders.CreateInstance,
 * and keeps it as the one instance that Instance returns to StoreManager and other callers.
 * Concrete providers implement the abstract members and can call the Populate methods once per
 * row. Each Populate method reads key and flag columns directly, and leaves optional columns at
 * the property default when they hold DBNull.
 */
namespace Lanvoza.StoreManagement.Components
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// 网店内容（广告、友情链接、投票、热门关键字、在线客服）的数据访问抽象类；实现类由配置文件的
    /// "StoreManagementProvider" 项指定，所有调用方共用一个实例。
    /// </summary>
    public abstract class StoreManagementProvider
    {
        /// <summary>
        /// Must match the provider entry name in the configuration; the static constructor looks it
        /// up in config.Providers by this exact key.
        /// </summary>
        public const string StoreManagementProviderName = "StoreManagementProvider";

        /// <summary>
        /// Assigned once in the static constructor and never changed. If the created object is not
        /// a StoreManagementProvider, the as-cast leaves this null and every Instance() caller
        /// receives null.
        /// </summary>
        private static readonly StoreManagementProvider _defaultInstance;

        /// <summary>
        /// Runs once, before the type is first used. Any exception thrown here surfaces as a
        /// TypeInitializationException, and the type stays unusable for the rest of the application
        /// domain.
        /// </summary>
        static StoreManagementProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[StoreManagementProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as StoreManagementProvider;
        }

        /// <summary>
        /// No locking is needed: the runtime guarantees that the static constructor has finished
        /// before this method runs, so every caller sees the same instance.
        /// </summary>
        public static StoreManagementProvider Instance()
        {
            return _defaultInstance;
        }

        #region 广告位、广告

        /// <summary>
        /// The returned status is passed straight back by StoreManager, which returns 0 on its own
        /// for a null argument without calling here.
        /// </summary>
        public abstract int AddAdvPosition(AdvPositionInfo advPosition);

        public abstract int UpdateAdvPosition(AdvPositionInfo advPosition);

        /// <summary>
        /// 删除广告位，连同其中的广告
        /// </summary>
        public abstract int DeleteAdvPosition(long advPositionId);

        public abstract AdvPositionInfo GetAdvPositionById(long advPositionId);

        /// <summary>
        /// The out total is reported alongside the returned list, so callers can build paging from
        /// query.Page and total together.
        /// </summary>
        public abstract IList<AdvPositionInfo> GetAdvPositions(AdvPositionQuery query, out int total);

        public abstract int CreateAdvertisement(AdvertisementInfo advertisement);

        public abstract int UpdateAdvertisement(AdvertisementInfo advertisement);

        /// <summary>
        /// StoreManager deletes the advertisement's image only when this returns a value greater
        /// than 0.
        /// </summary>
        public abstract int DeleteAdvertisement(long advertisementId);

        public abstract AdvertisementInfo GetAdvertisementById(long advertisementId);

        /// <summary>
        /// 网店自己在该广告位中的广告
        /// </summary>
        public abstract IList<AdvertisementInfo> GetAdvertisements(long advPositionId);

        #endregion

        #region 友情链接

        public abstract FriendlyLinksInfo GetFriendlyLink(int linkId);

        /// <summary>
        /// 创建、修改或者删除友情链接（删除只用 LinkId）；新链接排在同一站点链接的最后
        /// </summary>
        public abstract bool CreateUpdateDeleteFriendlyLink(FriendlyLinksInfo friendlyLink, DataProviderAction action);

        /// <summary>
        /// 网店自己的全部友情链接，按显示顺序
        /// </summary>
        public abstract IList<FriendlyLinksInfo> GetFriendlyLinks();

        /// <summary>
        /// 网店自己显示的友情链接，按显示顺序，最多 maxNum 个（为空或不大于 0 时不限）
        /// </summary>
        public abstract IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? maxNum);

        /// <summary>
        /// 与同一站点中显示顺序相邻的链接交换位置：Asc 上移，Desc 下移
        /// </summary>
        public abstract void UpdateFriendlyLinkDisplaySequence(int linkId, SortAction action);

        #endregion

        #region 投票

        /// <summary>
        /// 创建投票及其选项，返回新投票的编号（失败为 0）
        /// </summary>
        public abstract long CreateVote(VoteInfo vote);

        public abstract int UpdateVote(VoteInfo vote);

        /// <summary>
        /// 删除投票，连同其选项
        /// </summary>
        public abstract int DeleteVote(long voteId);

        public abstract VoteInfo GetVoteById(long voteId);

        public abstract IList<VoteItemInfo> GetVoteItems(long voteId);

        /// <summary>
        /// Returns a DataSet rather than VoteInfo objects; total is set through the out parameter
        /// beside it.
        /// </summary>
        public abstract DataSet GetVotes(VoteQuery query, out int total);

        public abstract void SetVoteIsBackup(long voteId);

        /// <summary>
        /// 显示在前台的投票（表 Votes）及其选项（表 VoteItems），以 VoteId 关联（关系 "VoteItems"）
        /// </summary>
        public abstract DataSet GetVoteByIsShow();

        /// <summary>
        /// 投票已得的总票数
        /// </summary>
        public abstract int VoteCounts(long voteId);

        public abstract int CreateVoteItem(VoteItemInfo voteItem);

        public abstract int UpdateVoteItem(VoteItemInfo voteItem);

        public abstract int DeleteVoteItem(long voteItemId);

        #endregion

        #region 热门关键字

        /// <summary>
        /// 网店的热门关键字（Hid, Keywords, Frequency, SearchTime），按搜索次数从多到少，最多 hotKeywordsNum 个
        /// </summary>
        public abstract DataTable GetHotKeywords(int hotKeywordsNum);

        /// <summary>
        /// 记录一次对网店关键字的搜索：已有的次数加一，没有的新增
        /// </summary>
        public abstract void AddHotkeywords(string keywords);

        public abstract void UpdateHotWords(int hid, string hotKeyWords);

        public abstract void DeleteHotKeywords(int hid);

        /// <summary>
        /// 交换两个关键字的排序（搜索次数）
        /// </summary>
        public abstract void SwapHotWordsSequence(int hid, int replaceHid);

        #endregion

        #region 在线客服

        /// <summary>
        /// One entry point for create, update and delete, chosen by action. StoreManager forces
        /// UserId to 0 for create and update, but passes the caller's object unchanged for delete.
        /// </summary>
        public abstract bool CreateUpdateDeleteOnlineServiceItem(OnlineServiceInfo onlineService, DataProviderAction action);

        public abstract OnlineServiceInfo GetOnlineServiceItemById(long serviceId);

        /// <summary>
        /// 某站点（UserId 为 0 是网店，否则为代理商）的在线客服，按显示顺序
        /// </summary>
        public abstract IList<OnlineServiceInfo> GetOnlineServiceItemList(int userId);

        /// <summary>
        /// 与同一站点中显示顺序相邻的客服交换位置：Asc 上移，Desc 下移
        /// </summary>
        public abstract void UpdateOnlineServiceItemDisplaySequence(long serviceId, SortAction action);

        #endregion

        /// <summary>
        /// 符合条件的会员的邮箱
        /// </summary>
        public abstract IList<string> GetUserEmails(UserQuery query);

        #region 论坛整合

        public abstract IList<IntegrationForumInfo> GetIntegrationForum();

        public abstract IntegrationForumInfo GetIntegrationForumById(int integrationForumId);

        public abstract bool InsertIntegrationForum(IntegrationForumInfo integrationForum);

        /// <summary>
        /// 保存整合论坛的设置、是否开启、是否可用
        /// </summary>
        public abstract bool UpdateIntegrationForum(int integrationForumId, string integrationForumXml, bool isOff, bool isUsing);

        /// <summary>
        /// 关闭除 integrationForumId 之外的所有整合论坛
        /// </summary>
        public abstract void SetIsOffForum(int integrationForumId);

        #endregion

        /// <summary>
        /// AdvPositionId goes through Convert.ToInt64, so either an int or a bigint column works;
        /// every other column is optional.
        /// </summary>
        public static AdvPositionInfo PopulateAdvPosition(IDataRecord reader)
        {
            AdvPositionInfo advPosition = new AdvPositionInfo();
            advPosition.AdvPositionId = Convert.ToInt64(reader["AdvPositionId"]);
            if (reader["AdvPositionName"] != DBNull.Value)
            {
                advPosition.AdvPositionName = (string)reader["AdvPositionName"];
            }
            if (reader["ShowType"] != DBNull.Value)
            {
                // The value is unboxed as int and then cast, so the column must hold exactly an
                // Int32. For example, 2 becomes (AdvPositionType)2 even if no member is named for
                // that value.
                advPosition.ShowType = (AdvPositionType)(int)reader["ShowType"];
            }
            if (reader["RepeatColumns"] != DBNull.Value)
            {
                // Stays null when the column is DBNull, unlike Width and Height below, which fall
                // back to 0.
                advPosition.RepeatColumns = (int)reader["RepeatColumns"];
            }
            if (reader["Width"] != DBNull.Value)
            {
                advPosition.Width = (int)reader["Width"];
            }
            if (reader["Height"] != DBNull.Value)
            {
                advPosition.Height = (int)reader["Height"];
            }
            if (reader["AdvHtml"] != DBNull.Value)
            {
                advPosition.AdvHtml = (string)reader["AdvHtml"];
            }
            return advPosition;
        }

        /// <summary>
        /// Both ids go through Convert.ToInt64, so the reader may return int or long for them; the
        /// name, text, URL and Impressions columns are all optional.
        /// </summary>
        public static AdvertisementInfo PopulateAdvertisement(IDataRecord reader)
        {
            AdvertisementInfo advertisement = new AdvertisementInfo();
            advertisement.AdvertisementId = Convert.ToInt64(reader["AdvertisementId"]);
            advertisement.AdvPositionId = Convert.ToInt64(reader["AdvPositionId"]);
            if (reader["AdvertisementName"] != DBNull.Value)
            {
                advertisement.AdvertisementName = (string)reader["AdvertisementName"];
            }
            if (reader["AlternateText"] != DBNull.Value)
            {
                advertisement.AlternateText = (string)reader["AlternateText"];
            }
            if (reader["ImageUrl"] != DBNull.Value)
            {
                advertisement.ImageUrl = (string)reader["ImageUrl"];
            }
            if (reader["NavigateUrl"] != DBNull.Value)
            {
                advertisement.NavigateUrl = (string)reader["NavigateUrl"];
            }
            if (reader["Impressions"] != DBNull.Value)
            {
                // The (int) unbox requires the stored value to be exactly Int32 whenever it is not
                // DBNull.
                advertisement.Impressions = (int)reader["Impressions"];
            }
            return advertisement;
        }

        /// <summary>
        /// LinkId, Visible, IsMemberCreated and UserId are unboxed without a DBNull check, so these
        /// columns must be non-null and of exactly int or bit type, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static FriendlyLinksInfo PopulateFriendlyLink(IDataRecord reader)
        {
            FriendlyLinksInfo friendlyLink = new FriendlyLinksInfo();
            friendlyLink.LinkId = (int)reader["LinkId"];
            if (reader["ImageUrl"] != DBNull.Value)
            {
                friendlyLink.ImageUrl = (string)reader["ImageUrl"];
            }
            if (reader["LinkUrl"] != DBNull.Value)
            {
                friendlyLink.LinkUrl = (string)reader["LinkUrl"];
            }
            if (reader["Title"] != DBNull.Value)
            {
                friendlyLink.Title = (string)reader["Title"];
            }
            friendlyLink.Visible = (bool)reader["Visible"];
            if (reader["DisplaySequence"] != DBNull.Value)
            {
                friendlyLink.DisplaySequence = (int)reader["DisplaySequence"];
            }
            friendlyLink.IsMemberCreated = (bool)reader["IsMemberCreated"];
            friendlyLink.UserId = (int)reader["UserId"];
            return friendlyLink;
        }

        /// <summary>
        /// VoteId and VoteCounts go through Convert, so they accept any numeric column type.
        /// IsBackup is unboxed directly and must be a non-null bit.
        /// </summary>
        public static VoteInfo PopulateVote(IDataRecord reader)
        {
            VoteInfo vote = new VoteInfo();
            vote.VoteId = Convert.ToInt64(reader["VoteId"]);
            if (reader["VoteName"] != DBNull.Value)
            {
                vote.VoteName = (string)reader["VoteName"];
            }
            if (reader["MaxCheck"] != DBNull.Value)
            {
                vote.MaxCheck = (int)reader["MaxCheck"];
            }
            vote.IsBackup = (bool)reader["IsBackup"];
            if (reader["VoteCounts"] != DBNull.Value)
            {
                // When VoteCounts is DBNull, the vote keeps the property's default value.
                vote.VoteCounts = Convert.ToInt32(reader["VoteCounts"]);
            }
            return vote;
        }

        /// <summary>
        /// Both ids are converted with Convert.ToInt64; a DBNull ItemCount leaves the property at
        /// its default.
        /// </summary>
        public static VoteItemInfo PopulateVoteItem(IDataRecord reader)
        {
            VoteItemInfo voteItem = new VoteItemInfo();
            voteItem.VoteItemId = Convert.ToInt64(reader["VoteItemId"]);
            voteItem.VoteId = Convert.ToInt64(reader["VoteId"]);
            if (reader["VoteItemName"] != DBNull.Value)
            {
                voteItem.VoteItemName = (string)reader["VoteItemName"];
            }
            if (reader["ItemCount"] != DBNull.Value)
            {
                voteItem.ItemCount = (int)reader["ItemCount"];
            }
            return voteItem;
        }

        /// <summary>
        /// ServiceType is unboxed as int and cast to OnlineServiceItemType, so a stored 1 reads as
        /// Qq, which is the same value as QQ. IsShowItem and UserId must be non-null.
        /// </summary>
        public static OnlineServiceInfo PopulateOnlineService(IDataRecord reader)
        {
            OnlineServiceInfo onlineService = new OnlineServiceInfo();
            onlineService.ServiceId = Convert.ToInt64(reader["ServiceId"]);
            if (reader["ServiceName"] != DBNull.Value)
            {
                onlineService.ServiceName = (string)reader["ServiceName"];
            }
            if (reader["ServiceAccount"] != DBNull.Value)
            {
                onlineService.ServiceAccount = (string)reader["ServiceAccount"];
            }
            if (reader["ServiceType"] != DBNull.Value)
            {
                onlineService.ServiceType = (OnlineServiceItemType)(int)reader["ServiceType"];
            }
            if (reader["DisplaySequence"] != DBNull.Value)
            {
                onlineService.DisplaySequence = (int)reader["DisplaySequence"];
            }
            onlineService.IsShowItem = (bool)reader["IsShowItem"];
            onlineService.UserId = (int)reader["UserId"];
            return onlineService;
        }
    }
}
