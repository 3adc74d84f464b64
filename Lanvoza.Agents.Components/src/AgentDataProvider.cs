/*
 * Routes the agent's data operations to one provider object chosen from configuration, and maps
 * data-reader rows into info objects. The operations cover notices, help categories and help
 * articles, advertisements, friendly links, hot keywords, member ranks, balance transfers and
 * orders. The static constructor builds the shared instance once, and the manager classes reach
 * storage through Instance(). The static Popup helpers read only the reader's current row, so the
 * caller must already have positioned it with Read().
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lanvoza.Commodities.Components;
using Lanvoza.Comments.Components;
using Lanvoza.Customers.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Agents.Components
{
	public abstract class AgentDataProvider
	{
		/// <summary>
		/// Key that the static constructor looks up in the configured Providers collection to find
		/// which concrete type to create.
		/// </summary>
		public const string AgentDataProviderName = "AgentDataProvider";
		
		/// <summary>
		/// Assigned once in the static constructor and never changed. The `as` cast leaves it null,
		/// instead of throwing, when the configured type does not derive from AgentDataProvider.
		/// </summary>
		private static readonly AgentDataProvider _defaultInstance;

		public abstract List<AfficheInfo> GetAfficheList();
		public abstract AfficheInfo GetAffiche(int afficheId);
		public abstract bool AddAffiche(AfficheInfo affiche);
		public abstract bool UpdateAffiche(AfficheInfo affiche);
		public abstract bool DeleteAffiche(int afficheId);
		public abstract int DeleteAffiches(List<int> afficheIds);
		/// <summary>
		/// The type argument takes "Front" or "Next", the strings AgentSettingManage passes for the
		/// neighbouring notices.
		/// </summary>
		public abstract AfficheInfo GetFrontOrNextAffiche(int afficheId, string type);
		public abstract HelpCategoryInfo GetHelpCategory(int categoryId);
		public abstract IList<HelpCategoryInfo> GetHelpCategorys();
		public abstract bool DeleteHelpCategory(int helpCategoryId);
		public abstract int DeleteHelpCategories(List<int> categoryIds);
		public abstract DataSet GetHelps();
		public abstract void UpdateHelpCategoryDisplaySequence(int categoryId,SortAction action);
		public abstract DbQueryResult GetHelpList(ArticleQuery helpQuery);
		public abstract HelpInfo GetHelp(int helpId);
		public abstract bool AddHelp(HelpInfo help);
		public abstract bool UpdateHelp(HelpInfo help);
		public abstract bool DeleteHelp(int helpId);
		public abstract int DeleteHelps(IList<int> helps);
		public abstract int AddAdvertisement(AdvertisementInfo advertisement);
		public abstract int UpdateAdvertisement(AdvertisementInfo advertisement);
		public abstract int DeleteAdvertisement(long advertisementId);
		public abstract AdvertisementInfo GetAdvertisement(long advertisementId);
		public abstract IList<AdvertisementInfo> GetAdvertisements(long advPositionById);
		public abstract IList<FriendlyLinksInfo> GetFriendlyLinks();
		public abstract IList<FriendlyLinksInfo> GetFriendlyLinksIsVisible(int? numb);
		public abstract void UpdateFriendlyLinkDisplaySequence(int linkId, SortAction action);
		public abstract DataTable GetHotKeywords(int hotKeywordsNum);
		public abstract void AddHotkeywords(string keywords);
		public abstract bool SaveTQServer(SubSiteSettings subSeitSettings);
		public abstract bool VilatKidMemberRankPrice(int agnetRankId, string priceType, string priceOperations, decimal PriceValue);
		public abstract bool UpdateDefaultMemberRank(UserRankInfo memberRank);
		public abstract bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark);
		public abstract bool CreateUpdateDeleteUserRank(UserRankInfo userRank, DataProviderAction action);
		public abstract DbQueryResult GetUserOrderByAgentId(int userId, OrderQuery query);
		public abstract DataTable GetUserOrderStatistics(int agentId);
		
		/// <summary>
		/// Runs once, before the type is first used. If an exception is thrown here, every later
		/// access to AgentDataProvider throws TypeInitializationException.
		/// </summary>
		static AgentDataProvider()
		{
			HiConfiguration config = HiConfiguration.GetConfig();
			Provider provider = (Provider)config.Providers[AgentDataProviderName];
			_defaultInstance = DataProviders.CreateInstance(provider) as AgentDataProvider;
		}

		/// <summary>
		/// Returns the same cached object on every call. The CLR runs the static constructor only
		/// once, so no locking is needed here.
		/// </summary>
		public static AgentDataProvider Instance()
		{
			return _defaultInstance;
		}

		/// <summary>
		/// A null reader yields null. Otherwise all five columns must be non-null, because casting
		/// DBNull.Value to int, string or DateTime throws InvalidCastException.
		/// </summary>
		public static AfficheInfo PopupAffiche(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}

			AfficheInfo affiche = new AfficheInfo();
			affiche.AfficheId = (int)reader["AfficheId"];
			affiche.Title = (string)reader["Title"];
			affiche.Content = (string)reader["Content"];
			affiche.AddedDate = (DateTime)reader["AddedDate"];
			affiche.UserId = (int)reader["UserId"];
			return affiche;
		}

		public static HelpCategoryInfo PopubHelpCategory(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}
			HelpCategoryInfo helpCategory = new HelpCategoryInfo();
			// A boxed int unboxes into int?, so CategoryId gets a value whenever the column holds
			// an int.
			helpCategory.CategoryId = (int?)reader["CategoryId"];
			helpCategory.Name = (string)reader["Name"];
			helpCategory.DisplaySequence = (int)reader["DisplaySequence"];
			// IconUrl, IndexChar and Description may be DBNull and are then left at their
			// defaults. Name, DisplaySequence and IsShowFooter must be present or the cast throws.
			if (reader["IconUrl"] != DBNull.Value)
			{
				helpCategory.IconUrl = (string)reader["IconUrl"];
			}
			if (reader["IndexChar"] != DBNull.Value)
			{
				helpCategory.IndexChar = (string)reader["IndexChar"];
			}
			if (reader["Description"] != DBNull.Value)
			{
				helpCategory.Description = (string)reader["Description"];
			}
			helpCategory.IsShowFooter = (bool)reader["IsShowFooter"];
			return helpCategory;
		}

		/// <summary>
		/// A null reader yields null. Description is the only optional column; every other column
		/// is cast directly and must be non-null.
		/// </summary>
		public static HelpInfo PopupHelp(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}
			HelpInfo help = new HelpInfo();
			help.CategoryId = (int)reader["CategoryId"];
			help.HelpId = (int)reader["HelpId"];
			help.Title = (string)reader["Title"];
			if (reader["Description"] != DBNull.Value)
			{
				help.Description = (string)reader["Description"];
			}
			help.Content = (string)reader["Content"];
			help.AddedDate = (DateTime)reader["AddedDate"];
			help.IsShowFooter = (bool)reader["IsShowFooter"];
			help.UserId = (int)reader["UserId"];
			return help;
		}

		/// <summary>
		/// Takes IDataRecord, so any record, including a data reader, can be passed. Unlike the
		/// other helpers it has no null guard, so the record must be non-null.
		/// </summary>
		public static AdvertisementInfo PopupAdvertisement(IDataRecord reader)
		{
			AdvertisementInfo advertisement = new AdvertisementInfo();
			advertisement.AdvPositionId = (int)reader["AdvPositionId"];
			advertisement.AdvertisementId = (int)reader["AdvertisementId"];
			advertisement.AdvertisementName = (string)reader["AdvertisementName"];
			// AlternateText and NavigateUrl are optional. AdvPositionId, AdvertisementId,
			// AdvertisementName, ImageUrl and Impressions must be non-null.
			if (reader["AlternateText"] != DBNull.Value)
			{
				advertisement.AlternateText = (string)reader["AlternateText"];
			}
			advertisement.ImageUrl = (string)reader["ImageUrl"];
			if (reader["NavigateUrl"] != DBNull.Value)
			{
				advertisement.NavigateUrl = (string)reader["NavigateUrl"];
			}
			advertisement.Impressions = (int)reader["Impressions"];
			return advertisement;
		}

		/// <summary>
		/// A null record yields null. Title and LinkUrl are optional, while LinkId, ImageUrl,
		/// Visible and DisplaySequence are required.
		/// </summary>
		public static FriendlyLinksInfo PopupFriendlyLink(IDataRecord reader)
		{
			if (reader == null)
			{
				return null;
			}
			FriendlyLinksInfo FriendlyLink = new FriendlyLinksInfo();
			FriendlyLink.LinkId = (int)reader["LinkId"];
			FriendlyLink.ImageUrl = (string)reader["ImageUrl"];
			FriendlyLink.Visible = (bool)reader["Visible"];
			FriendlyLink.DisplaySequence = (int)reader["DisplaySequence"];
			if (reader["Title"] != DBNull.Value)
			{
				FriendlyLink.Title = (string)reader["Title"];
			}
			if (reader["LinkUrl"] != DBNull.Value)
			{
				FriendlyLink.LinkUrl = (string)reader["LinkUrl"];
			}
			return FriendlyLink;
		}
	}
}
