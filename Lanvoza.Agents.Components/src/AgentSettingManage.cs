/*
 * Manages an agent's storefront content: notices, help categories and articles, advertisements,
 * friendly links, hot keywords, customer-service server settings and online service items. Most
 * calls forward to AgentDataProvider. Creating and updating help categories, friendly links and
 * online service items go to ArticleDataProvider or StoreManagementProvider, after the current
 * context user is stamped as owner. Online service items are scoped to the current user:
 * GetOnlineServiceItemById returns null for other users' items, and delete and reorder use it as
 * their gate.
 */
using System.Collections.Generic;
using System.Data;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.StoreManagement.Components;

namespace Lanvoza.Agents.Components
{
	public class AgentSettingManage
	{
		public static List<AfficheInfo> GetAfficheList()
		{
			return AgentDataProvider.Instance().GetAfficheList();
		}

		public static AfficheInfo GetAffiche(int afficheId)
		{
			return AgentDataProvider.Instance().GetAffiche(afficheId);
		}

		/// <summary>
		/// A null notice returns false without calling the provider; UpdateAffiche follows the same
		/// rule.
		/// </summary>
		public static bool CreateAffiche(AfficheInfo affiche)
		{
			if (affiche == null)
			{
				return false;
			}
            
			return AgentDataProvider.Instance().AddAffiche(affiche);
		}

		public static bool UpdateAffiche(AfficheInfo affiche)
		{
			if (affiche == null)
			{
				return false;
			}

			return AgentDataProvider.Instance().UpdateAffiche(affiche);
		}

		public static bool DeleteAffiche(int afficheId)
		{
			return AgentDataProvider.Instance().DeleteAffiche(afficheId);
		}

		public static int DeleteAffiches(List<int> affiches)
		{
			// A null or empty list returns 0 at once, so the provider is never asked to delete
			// nothing.
			if (affiches == null || affiches.Count==0)
			{
				return 0;
			}

			return AgentDataProvider.Instance().DeleteAffiches(affiches);
		}

		/// <summary>
		/// Fetches the neighbouring notice by passing the type string "Front"; GetNextAffiche
		/// passes "Next".
		/// </summary>
		public static AfficheInfo GetFrontAffiche(int afficheId)
		{
			return AgentDataProvider.Instance().GetFrontOrNextAffiche(afficheId, "Front");
		}

		public static AfficheInfo GetNextAffiche(int afficheId)
		{
			return AgentDataProvider.Instance().GetFrontOrNextAffiche(afficheId, "Next");
		}
		
		// 得到一个帮助类别
		public static HelpCategoryInfo GetHelpCategory(int categoryId)
		{
			return AgentDataProvider.Instance().GetHelpCategory(categoryId);
		}

        // 得到所有帮助类别
        public static IList<HelpCategoryInfo> GetHelpCategorys()
        {
            return AgentDataProvider.Instance().GetHelpCategorys();
        }

        // 增加帮助
		public static bool AddHelpCategory(HelpCategoryInfo helpCategory)
		{
			if (helpCategory == null)
			{
				return false;
			}
			// Mutates the caller's object: it is marked member-created and owned by the current
			// context user before the Create action.
			helpCategory.IsMemberCreated = true;
			helpCategory.UserId = HiContext.Current.User.UserId;
            return ArticleDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory,DataProviderAction.Create);
		}

		// 更新帮助
		public static bool UpdateHelpCategory(HelpCategoryInfo helpCategory)
		{
			if (helpCategory == null)
			{
				return false;
			}
			helpCategory.IsMemberCreated = true;
			helpCategory.UserId = HiContext.Current.User.UserId;
			return ArticleDataProvider.Instance().CreateUpdateDeleteHelpCategory(helpCategory,DataProviderAction.Update);
		}

        // 删除一个帮助类别
        public static bool DeleteHelpCategory(int helpCategoryId)
        {
            return AgentDataProvider.Instance().DeleteHelpCategory(helpCategoryId);
        }

        // 批量删除帮助类别
        public static int DeleteHelpCategories(List<int> categoryIds)
        {
            // Unlike DeleteAffiches, this has no null or empty guard; the list goes straight to
            // the provider.
            return AgentDataProvider.Instance().DeleteHelpCategories(categoryIds);
        }

        // 上移帮助类别
        public static void DESCHelpCategoryDisplaySequence(int helpCategoryId)
        {
            AgentDataProvider.Instance().UpdateHelpCategoryDisplaySequence(helpCategoryId, SortAction.Desc);
        }

        // 下移帮助类别
        public static void ASCHelpCategoryDisplaySequence(int helpCategoryId)
        {
            AgentDataProvider.Instance().UpdateHelpCategoryDisplaySequence(helpCategoryId, SortAction.Asc);
        }

        public static DataSet GetHelps()
        {
            return AgentDataProvider.Instance().GetHelps();
        }

		public static DbQueryResult GetHelpList(ArticleQuery helpQuery)
		{
			return AgentDataProvider.Instance().GetHelpList(helpQuery);
		}

		public static HelpInfo GetHelp(int helpId)
		{
			return AgentDataProvider.Instance().GetHelp(helpId);
		}

		public static bool AddHelp(HelpInfo help)
		{
			if (help == null)
			{
				return false;
			}

			return AgentDataProvider.Instance().AddHelp(help);
		}

		public static bool UpdateHelp(HelpInfo help)
		{
			if (help == null)
			{
				return false;
			}

			return AgentDataProvider.Instance().UpdateHelp(help);
		}

        public static bool DeleteHelp(int helpId)
        {
            return AgentDataProvider.Instance().DeleteHelp(helpId);
        }

        public static int DeleteHelps(IList<int> helps)
        {
            return AgentDataProvider.Instance().DeleteHelps(helps);
        }

        /// <summary>
        /// 添加广告
        /// </summary>
        public static int AddAdvertisement(AdvertisementInfo advertisement)
        {
            return AgentDataProvider.Instance().AddAdvertisement(advertisement);
        }

        /// <summary>
        /// 修改广告
        /// </summary>
        public static int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            return AgentDataProvider.Instance().UpdateAdvertisement(advertisement);
        }

        /// <summary>
        /// 删除广告
        /// </summary>
        public static int DeleteAdvertisement(long advertisementId)
        {
            // Fetched before the delete so that the image URL is still known afterwards.
            AdvertisementInfo info = AgentDataProvider.Instance().GetAdvertisement(advertisementId);
            int status = AgentDataProvider.Instance().DeleteAdvertisement(advertisementId);
            // The image file is removed only when the provider reports a positive status. Any
            // exception from the file removal is swallowed, so the database result is still
            // returned.
            if (status > 0)
            {
                try
                {
                    HiUploader.DeleteImage(info.ImageUrl);
                }
                catch { }
            }
            return status;
        }

        /// <summary>
        /// 获得某个广告
        /// </summary>
        public static AdvertisementInfo GetAdvertisement(long advertisementId)
        {
            return AgentDataProvider.Instance().GetAdvertisement(advertisementId);
        }

        /// <summary>
        /// 获得广告
        /// </summary>
        public static IList<AdvertisementInfo> GetAdvertisements(long advPositionById)
		{
            return AgentDataProvider.Instance().GetAdvertisements(advPositionById);
		}

		// 获得友情链接列表
		public static IList<FriendlyLinksInfo> GetFriendlyLinks()
		{
			return AgentDataProvider.Instance().GetFriendlyLinks();
		}

		public static IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? numb)
		{
			return AgentDataProvider.Instance().GetFriendlyLinksIsVisible(numb);
		}

		public static FriendlyLinksInfo GetFriendlyLink(int linkId)
		{
			// Reads a single link from StoreManagementProvider, while the list methods above read
			// through AgentDataProvider.
			return StoreManagementProvider.Instance().GetFriendlyLink(linkId);

		}

		// 增加一个友情链接
		public static bool AddFriendlyLink(FriendlyLinksInfo friendlyLink)
		{
			if (friendlyLink == null)
			{
				return false;
			}
			friendlyLink.IsMemberCreated = true;
			friendlyLink.UserId = HiContext.Current.User.UserId;
			return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink,DataProviderAction.Create);
		}
		

		// 更新一个友情链接
		public static bool UpdateFriendlyLink(FriendlyLinksInfo friendlyLink)
		{
			if (friendlyLink == null)
			{
				return false;
			}
			friendlyLink.IsMemberCreated = true;
			friendlyLink.UserId = HiContext.Current.User.UserId;
			return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink,DataProviderAction.Update);
		}

		// 删除一个友情链接
		public static bool DeleteFriendlyLink(int linkId)
		{
			// Only LinkId is filled in, because the Delete action needs only the id.
			FriendlyLinksInfo friendlyLink = new FriendlyLinksInfo();
			friendlyLink.LinkId = linkId;
			return StoreManagementProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Delete);
		}

		// 上移一个友情链接
		public static void ASCFriendlyLinkDisplaySequence(int linkId)
		{
		    AgentDataProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.Asc);
		}

		// 下移一个友情链接
		public static void DESCFriendlyLinkDisplaySequence(int linkId)
		{
		    AgentDataProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.Desc);
		}

		public static DataTable GetHotKeywords(int hotKeywordsNum)
		{
			return AgentDataProvider.Instance().GetHotKeywords(hotKeywordsNum);
		}

		public static void AddHotkeywords(string keywords)
		{
			AgentDataProvider.Instance().AddHotkeywords(keywords);
		}

		// 修改热门搜索词汇
		public static void UpdateHotWords(int hid, string hotKeyWords)
		{
			// The word is identified by hid; the new text replaces the stored one.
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
			// Exchanges the sequence positions of the two words identified by hid and replaceHid.
			StoreManagementProvider.Instance().SwapHotWordsSequence(hid, replaceHid);
		}

        public static bool SaveTQServer(SubSiteSettings subSeitSettings)
        {
            return AgentDataProvider.Instance().SaveTQServer(subSeitSettings);
         }

		// 在线客服：代理商自己的（UserId 为当前代理商）
		public static bool AddOnlineServiceItem(OnlineServiceInfo onlineService)
		{
			if (onlineService == null)
			{
				return false;
			}
			// The owner is always overwritten with the current user, so items cannot be created or
			// updated under another UserId.
			onlineService.UserId = HiContext.Current.User.UserId;
			return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Create);
		}

		public static bool UpdateOnlineServiceItem(OnlineServiceInfo onlineService)
		{
			if (onlineService == null)
			{
				return false;
			}
			onlineService.UserId = HiContext.Current.User.UserId;
			return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Update);
		}

		/// <summary>
		/// Only a service item of the current agent is deleted.
		/// </summary>
		public static bool DeleteOnlineServiceItem(OnlineServiceInfo onlineService)
		{
			// Ownership is checked by looking up ServiceId, and the caller's object itself is then
			// passed to Delete. A missing item and another user's item both return false.
			if (onlineService == null || GetOnlineServiceItemById(onlineService.ServiceId) == null)
			{
				return false;
			}
			return StoreManagementProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineService, DataProviderAction.Delete);
		}

		/// <summary>
		/// The item when it belongs to the current agent, otherwise null.
		/// </summary>
		public static OnlineServiceInfo GetOnlineServiceItemById(long serviceId)
		{
			OnlineServiceInfo onlineService = StoreManagementProvider.Instance().GetOnlineServiceItemById(serviceId);
			// Returns null both for a missing item and for another user's item, so callers cannot
			// tell the two cases apart.
			if (onlineService == null || onlineService.UserId != HiContext.Current.User.UserId)
			{
				return null;
			}
			return onlineService;
		}

		public static IList<OnlineServiceInfo> GetOnlineServiceItemList()
		{
			// Only items whose owner is the current context user are listed.
			return StoreManagementProvider.Instance().GetOnlineServiceItemList(HiContext.Current.User.UserId);
		}

		// 上移
		public static void ASCOnlineServiceItemDisplaySequence(long serviceId)
		{
			// Reordering silently does nothing when the item is missing or belongs to another
			// user.
			if (GetOnlineServiceItemById(serviceId) != null)
			{
				StoreManagementProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.Asc);
			}
		}

		// 下移
		public static void DESCOnlineServiceItemDisplaySequence(long serviceId)
		{
			if (GetOnlineServiceItemById(serviceId) != null)
			{
				StoreManagementProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.Desc);
			}
		}
	}
}
