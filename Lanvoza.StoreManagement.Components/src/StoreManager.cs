/*
 * A static facade over the shared StoreManagementProvider instance for store content
 * administration. Most methods return 0 or false for a null argument and otherwise forward the
 * call. Some add their own steps: advertisement deletes remove uploaded images after the rows are
 * gone; friendly links and service items are tied to the store's UserId 0; mass email queues one
 * message per valid address; and DISCUZ!NT settings are turned into XML by reflection and can be
 * checked with a live SQL connection before they are saved.
 */
namespace Lanvoza.StoreManagement.Components
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Net.Mail;
    using System.Reflection;
    using System.Security;
    using System.Text;
    using System.Xml;
    using Lanvoza.Messages;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 网店内容管理：广告位与广告、友情链接、投票、热门关键字、在线客服、群发邮件
    /// </summary>
    public static class StoreManager
    {
        #region 广告位、广告

        public static int AddAdvPosition(AdvPositionInfo advPosition)
        {
            if (advPosition == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().AddAdvPosition(advPosition);
        }

        public static int UpdateAdvPosition(AdvPositionInfo advPosition)
        {
            if (advPosition == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().UpdateAdvPosition(advPosition);
        }

        /// <summary>
        /// 删除广告位及其中的广告，广告的图片也一并删除
        /// </summary>
        public static int DeleteAdvPosition(long advPositionId)
        {
            // The advertisements are read before the delete because the provider removes them
            // together with the slot, after which their ImageUrl values can no longer be found.
            IList<AdvertisementInfo> advertisements = StoreManagementProvider.Instance().GetAdvertisements(advPositionId);
            int status = StoreManagementProvider.Instance().DeleteAdvPosition(advPositionId);
            // Images are removed only when the delete reported a positive status, so a failed
            // delete leaves the files in place. For example, a status of 0 skips the loop
            // entirely.
            if (status > 0 && advertisements != null)
            {
                foreach (AdvertisementInfo advertisement in advertisements)
                {
                    DeleteImage(advertisement.ImageUrl);
                }
            }
            return status;
        }

        public static AdvPositionInfo GetAdvPositionById(long advPositionId)
        {
            return StoreManagementProvider.Instance().GetAdvPositionById(advPositionId);
        }

        public static IList<AdvPositionInfo> GetAdvPositions(AdvPositionQuery query, out int total)
        {
            return StoreManagementProvider.Instance().GetAdvPositions(query, out total);
        }

        public static int CreateAdvertisement(AdvertisementInfo advertisement)
        {
            if (advertisement == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().CreateAdvertisement(advertisement);
        }

        public static int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            if (advertisement == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().UpdateAdvertisement(advertisement);
        }

        /// <summary>
        /// 删除广告；删除成功后再删除它的图片
        /// </summary>
        public static int DeleteAdvertisement(long advertisementId)
        {
            // Fetched first for the same reason as in DeleteAdvPosition: once the row is deleted,
            // its ImageUrl can no longer be looked up.
            AdvertisementInfo advertisement = StoreManagementProvider.Instance().GetAdvertisementById(advertisementId);
            int status = StoreManagementProvider.Instance().DeleteAdvertisement(advertisementId);
            // If the id is unknown, advertisement is null and no image deletion is attempted,
            // whatever the status.
            if (status > 0 && advertisement != null)
            {
                DeleteImage(advertisement.ImageUrl);
            }
            return status;
        }

        public static AdvertisementInfo GetAdvertisementById(long advertisementId)
        {
            return StoreManagementProvider.Instance().GetAdvertisementById(advertisementId);
        }

        public static IList<AdvertisementInfo> GetAdvertisements(long advPositionId)
        {
            return StoreManagementProvider.Instance().GetAdvertisements(advPositionId);
        }

        #endregion

        #region 友情链接

        public static FriendlyLinksInfo GetFriendlyLink(int linkId)
        {
            return StoreManagementProvider.Instance().GetFriendlyLink(linkId);
        }

        public static IList<FriendlyLinksInfo> GetFriendlyLinks()
        {
            return StoreManagementProvider.Instance().GetFriendlyLinks();
        }

        public static IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? maxNum)
        {
            return StoreManagementProvider.Instance().GetFriendlyLinksIsVisible(maxNum);
        }

        /// <summary>
        /// Changes the caller's object: after the call, IsMemberCreated is false and UserId is 0,
        /// even if the call fails.
        /// </summary>
        public static bool CreateFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            if (friendlyLink == null)
            {
                return false;
            }
            // 网店自己的链接
            friendlyLink.IsMemberCreated = false;
            friendlyLink.UserId = 0;
            return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Create);
        }

        public static bool UpdateFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            if (friendlyLink == null)
            {
                return false;
            }
            // Update pins ownership to the store as well, overwriting whatever the caller loaded
            // into the object.
            friendlyLink.IsMemberCreated = false;
            friendlyLink.UserId = 0;
            return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除友情链接，成功返回 1，否则为 0
        /// </summary>
        public static int FriendlyLinkDelete(int linkId)
        {
            // Only LinkId matters for delete, so a bare object holding just the id is enough.
            FriendlyLinksInfo friendlyLink = new FriendlyLinksInfo();
            friendlyLink.LinkId = linkId;
            return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Delete) ? 1 : 0;
        }

        // 上移一个友情链接
        public static void ASCFriendlyLinkDisplaySequence(int linkId)
        {
            StoreManagementProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.Asc);
        }

        // 下移一个友情链接
        public static void DESCFriendlyLinkDisplaySequence(int linkId)
        {
            StoreManagementProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.Desc);
        }

        #endregion

        #region 投票

        /// <summary>
        /// 创建投票及其选项，返回新投票的编号，失败为 0
        /// </summary>
        public static int CreateVote(VoteInfo vote)
        {
            if (vote == null)
            {
                return 0;
            }
            // The provider returns a long id; the explicit int cast narrows it, and a 0 from the
            // provider stays 0.
            return (int)StoreManagementProvider.Instance().CreateVote(vote);
        }

        public static int UpdateVote(VoteInfo vote)
        {
            if (vote == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().UpdateVote(vote);
        }

        public static int DeleteVote(long voteId)
        {
            return StoreManagementProvider.Instance().DeleteVote(voteId);
        }

        public static VoteInfo GetVoteById(long voteId)
        {
            return StoreManagementProvider.Instance().GetVoteById(voteId);
        }

        public static IList<VoteItemInfo> GetVoteItems(long voteId)
        {
            return StoreManagementProvider.Instance().GetVoteItems(voteId);
        }

        public static DataSet GetVotes(VoteQuery query, out int total)
        {
            return StoreManagementProvider.Instance().GetVotes(query, out total);
        }

        /// <summary>
        /// 把投票设为在前台显示
        /// </summary>
        public static void SetVoteIsBackup(long voteId)
        {
            StoreManagementProvider.Instance().SetVoteIsBackup(voteId);
        }

        public static DataSet GetVoteByIsShow()
        {
            return StoreManagementProvider.Instance().GetVoteByIsShow();
        }

        public static int VoteCounts(long voteId)
        {
            return StoreManagementProvider.Instance().VoteCounts(voteId);
        }

        public static int CreateVoteItem(VoteItemInfo voteItem)
        {
            if (voteItem == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().CreateVoteItem(voteItem);
        }

        public static int UpdateVoteItem(VoteItemInfo voteItem)
        {
            if (voteItem == null)
            {
                return 0;
            }
            return StoreManagementProvider.Instance().UpdateVoteItem(voteItem);
        }

        public static int DeleteVoteItem(long voteItemId)
        {
            return StoreManagementProvider.Instance().DeleteVoteItem(voteItemId);
        }

        #endregion

        #region 热门关键字

        public static DataTable GetHotKeywords(int hotKeywordsNum)
        {
            return StoreManagementProvider.Instance().GetHotKeywords(hotKeywordsNum);
        }

        public static void AddHotkeywords(string keywords)
        {
            // Null or empty keywords are ignored, so a blank search never reaches the provider.
            if (!string.IsNullOrEmpty(keywords))
            {
                StoreManagementProvider.Instance().AddHotkeywords(keywords);
            }
        }

        // 修改热门搜索词汇
        public static void UpdateHotWords(int hid, string hotKeyWords)
        {
            StoreManagementProvider.Instance().UpdateHotWords(hid, hotKeyWords);
        }

        // 删除热门搜索词汇
        public static void DeleteHotKeywords(int hid)
        {
            StoreManagementProvider.Instance().DeleteHotKeywords(hid);
        }

        // 热门搜索排序
        public static void SwapHotWordsSequence(int hid, int replaceHid)
        {
            StoreManagementProvider.Instance().SwapHotWordsSequence(hid, replaceHid);
        }

        #endregion

        #region 在线客服

        public static bool AddOnlineServiceItem(OnlineServiceInfo onlineService)
        {
            if (onlineService == null)
            {
                return false;
            }
            // Overwrites the caller's UserId with 0, so the item lands in the store's own list,
            // which GetOnlineServiceItemList reads.
            onlineService.UserId = 0;
            return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Create);
        }

        public static bool UpdateOnlineServiceItem(OnlineServiceInfo onlineService)
        {
            if (onlineService == null)
            {
                return false;
            }
            onlineService.UserId = 0;
            return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Update);
        }

        public static bool DeleteOnlineServiceItem(OnlineServiceInfo onlineService)
        {
            if (onlineService == null)
            {
                return false;
            }
            // Unlike create and update, delete leaves the caller's UserId unchanged.
            return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Delete);
        }

        public static OnlineServiceInfo GetOnlineServiceItemById(long serviceId)
        {
            return StoreManagementProvider.Instance().GetOnlineServiceItemById(serviceId);
        }

        public static IList<OnlineServiceInfo> GetOnlineServiceItemList()
        {
            // Always asks for UserId 0, the store's own items.
            return StoreManagementProvider.Instance().GetOnlineServiceItemList(0);
        }

        // 上移
        public static void ASCOnlineServiceItemDisplaySequence(long serviceId)
        {
            StoreManagementProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.Asc);
        }

        // 下移
        public static void DESCOnlineServiceItemDisplaySequence(long serviceId)
        {
            StoreManagementProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.Desc);
        }

        #endregion

        /// <summary>
        /// 给符合条件的会员各发一封邮件（放入邮件队列），返回放入队列的封数
        /// </summary>
        public static int EmailToUser(UserQuery query, string subject, string body)
        {
            // A null query or an empty subject sends nothing and returns 0; an empty or null body
            // is still allowed.
            if (query == null || string.IsNullOrEmpty(subject))
            {
                return 0;
            }
            // Read once, so every message in the batch is queued with the same site settings.
            SiteSettings settings = HiContext.Current.SiteSettings;
            int count = 0;
            foreach (string email in StoreManagementProvider.Instance().GetUserEmails(query))
            {
                // Blank addresses are skipped and are not counted.
                if (string.IsNullOrEmpty(email))
                {
                    continue;
                }
                MailMessage message = new MailMessage();
                // The MailAddress constructor throws FormatException for a malformed address. That
                // recipient is skipped and the loop continues, so one bad address does not stop
                // the rest of the batch.
                try
                {
                    message.To.Add(new MailAddress(email));
                }
                catch (FormatException)
                {
                    continue;
                }
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;
                // Counts only the messages the queue accepted. For example, five addresses with
                // one blank and one malformed give at most 3.
                if (Emails.EnqueuEmail(message, settings))
                {
                    count++;
                }
            }
            return count;
        }

        #region 论坛整合

        /// <summary>
        /// 整合插件在配置中的名称（DISCUZ!NT）
        /// </summary>
        public const string DiscuzApplicationName = "DiscuzNT";

        public static IList<IntegrationForumInfo> GetIntegrationForum()
        {
            return StoreManagementProvider.Instance().GetIntegrationForum();
        }

        public static IntegrationForumInfo GetIntegrationForumById(int integrationForumId)
        {
            return StoreManagementProvider.Instance().GetIntegrationForumById(integrationForumId);
        }

        /// <summary>
        /// 新增一个未开启、未设置的 DISCUZ!NT 整合论坛
        /// </summary>
        public static bool InsertIntegrationForum()
        {
            // The new forum is built with default state and an XML document whose setting elements
            // are all empty.
            IntegrationForumInfo integrationForum = new IntegrationForumInfo();
            integrationForum.IntegrationForumName = "DISCUZ!NT";
            integrationForum.ApplicationName = DiscuzApplicationName;
            // Stored with a {0} format placeholder instead of an id, because the new row's id is
            // not known until the insert completes.
            integrationForum.IntegrationForumURL = "IntegrationDZSetting.aspx?IntegrationForumId={0}";
            // An all-empty DiscuzForumInfo turns every string property into an empty element, such
            // as <ForumName></ForumName>, so GetDiscuzForum later reads empty strings rather than
            // nulls.
            integrationForum.IntegrationForumXML = ToXml(new DiscuzForumInfo());
            return StoreManagementProvider.Instance().InsertIntegrationForum(integrationForum);
        }

        /// <summary>
        /// 整合论坛的 DISCUZ!NT 设置；没有时为空的设置
        /// </summary>
        public static DiscuzForumInfo GetDiscuzForum(int integrationForumId)
        {
            IntegrationForumInfo integrationForum = GetIntegrationForumById(integrationForumId);
            DiscuzForumInfo discuzForum = new DiscuzForumInfo();
            // An unknown id returns a blank settings object with IsOff false, never null.
            if (integrationForum == null)
            {
                return discuzForum;
            }
            if (!string.IsNullOrEmpty(integrationForum.IntegrationForumXML))
            {
                XmlDocument document = new XmlDocument();
                // LoadXml throws XmlException if the stored text is not well-formed XML; this
                // method does not catch it.
                document.LoadXml(integrationForum.IntegrationForumXML);
                // Each string property takes the InnerText of the child element with the same
                // name, which reverses the escaping ToXml applied; for example, A&amp;B reads back
                // as A&B. Missing elements leave the property null, and non-string properties are
                // skipped.
                foreach (PropertyInfo property in typeof(DiscuzForumInfo).GetProperties())
                {
                    XmlNode node = document.DocumentElement.SelectSingleNode(property.Name);
                    if (node != null && property.PropertyType == typeof(string))
                    {
                        property.SetValue(discuzForum, node.InnerText, null);
                    }
                }
            }
            // IsOff is never in the XML, so it is copied from the integration forum row.
            discuzForum.IsOff = integrationForum.IsOff;
            return discuzForum;
        }

        /// <summary>
        /// 保存 DISCUZ!NT 设置。requireTest 时先连接论坛数据库，连不上不保存；只有通过连接测试的设置才可用
        /// </summary>
        public static bool UpdateDiscuzForum(int integrationForumId, bool isOff, DiscuzForumInfo discuzForum, bool requireTest)
        {
            // A null settings object or an unknown forum id returns false before any connection
            // attempt or write.
            if (discuzForum == null || GetIntegrationForumById(integrationForumId) == null)
            {
                return false;
            }
            // With requireTest set, the Dbconnectstring is opened with SqlClient; any failure,
            // including a malformed connection string, returns false and nothing is saved.
            if (requireTest && !CanConnect(discuzForum.Dbconnectstring))
            {
                return false;
            }
            // requireTest is passed as isUsing, so a save that skipped the test marks the forum
            // unusable even when the write succeeds.
            return StoreManagementProvider.Instance().UpdateIntegrationForum(integrationForumId, ToXml(discuzForum), isOff, requireTest);
        }

        /// <summary>
        /// 只开启一个整合论坛：关闭其他的
        /// </summary>
        public static void SetIsOffForum(int integrationForumId)
        {
            StoreManagementProvider.Instance().SetIsOffForum(integrationForumId);
        }

        /// <summary>
        /// Opens the connection and disposes it immediately. Any exception, whether from parsing
        /// the string or from opening the connection, is turned into false.
        /// </summary>
        private static bool CanConnect(string connectionString)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a &lt;DiscuzForum&gt; root with one child per public string property, in the
        /// order GetProperties returns them. SecurityElement.Escape turns &lt;, &gt;, &amp;, quotes
        /// and apostrophes into entities, and null values become empty elements; for example,
        /// Tableprefix "dnt_" gives &lt;Tableprefix&gt;dnt_&lt;/Tableprefix&gt;.
        /// </summary>
        private static string ToXml(DiscuzForumInfo discuzForum)
        {
            StringBuilder xml = new StringBuilder("<DiscuzForum>");
            foreach (PropertyInfo property in typeof(DiscuzForumInfo).GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    xml.AppendFormat("<{0}>{1}</{0}>", property.Name, SecurityElement.Escape((string)property.GetValue(discuzForum, null) ?? string.Empty));
                }
            }
            return xml.Append("</DiscuzForum>").ToString();
        }

        #endregion

        /// <summary>
        /// Called only after a successful row delete. The URL is passed on unchanged, including
        /// null or empty values.
        /// </summary>
        private static void DeleteImage(string imageUrl)
        {
            // 图片删不掉时不影响已经完成的删除
            try
            {
                HiUploader.DeleteImage(imageUrl);
            }
            catch
            {
            }
        }
    }
}
