/*
 * Builds SQL query text for coupon, user, promotion and gift searches and returns it as a string;
 * nothing here runs the SQL. Each builder throws on a null query and starts from a base SELECT
 * whose WHERE clause is always true or a fixed condition, so each later filter can begin with AND.
 * Filters are added only for query fields that are set, and an optional ORDER BY comes last. Time
 * filters compare against DateTime.Now, which is the server's local clock.
 */
using System;
using System.Globalization;
using System.Text;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Customers.Components;
namespace Lanvoza.Promotions.Data
{
	public class SqlGenerator
	{
		public static string BuildCoupon(CouponsQuery query, CouponType couponType)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" SELECT CouponId FROM Lanvoza_Coupons WHERE 1 = 1");
			stringBuilder.AppendFormat(" AND Name LIKE '%{0}%'", DataHelper.CleanSearchString(query.Name));
			// The discount range applies only when both bounds are set; a query with just one
			// bound gets no discount filter.
			if (query.MaxDiscountValue.HasValue && query.MinDiscountValue.HasValue)
			{
				stringBuilder.AppendFormat(" AND DiscountValue >= {0} AND DiscountValue <= {1}", query.MinDiscountValue, query.MaxDiscountValue);
			}
			// Cupons and Binding both keep coupons that have not yet closed, split by whether any
			// Lanvoza_CouponItems row references them. Expired keeps closed ones, and any other
			// type adds no time filter.
			if (couponType == CouponType.Cupons)
			{
				stringBuilder.AppendFormat(" AND ClosingTime > '{0}'", DataHelper.GetSafeDateTimeFormat(System.DateTime.Now));
				stringBuilder.Append(" AND CouponId NOT IN (SELECT CouponId FROM Lanvoza_CouponItems)");
			}
			else if (couponType == CouponType.Binding)
			{
				stringBuilder.AppendFormat(" AND ClosingTime > '{0}'", DataHelper.GetSafeDateTimeFormat(System.DateTime.Now));
				stringBuilder.Append(" AND CouponId IN (SELECT CouponId FROM Lanvoza_CouponItems)");
			}
			else if (couponType == CouponType.Expired)
			{
				stringBuilder.AppendFormat("  AND ClosingTime <= '{0}'", DataHelper.GetSafeDateTimeFormat(System.DateTime.Now));
			}
			if (!string.IsNullOrEmpty(query.Page.SortBy))
			{
				stringBuilder.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
			}
			return stringBuilder.ToString();
		}
		public static string BuildUserQuery(UserSearchQuery query)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			// Writes the cleaned values back into the caller's query object, so the caller sees
			// the changed fields after this returns.
			query.UserName = DataHelper.CleanSearchString(query.UserName);
			query.AgentName = DataHelper.CleanSearchString(query.AgentName);
			query.SortBy = DataHelper.CleanSearchString(query.SortBy);
			query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);
			StringBuilder stringBuilder = new StringBuilder();
			// Prefixes a separate SET statement, so the returned text is a two-statement batch and
			// must run as a single command.
			stringBuilder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
			stringBuilder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P where UserRank is not null ");
			// The three flags are independent and their conditions are ANDed together. For
			// example, IsAgentSearch with IsMemberSearch requires IsAgentRank=1 and IsAgentRank =
			// 0 at once, so no rows can match.
			if (query.IsAgentSearch)
			{
				stringBuilder.Append(" AND IsAgentRank=1");
			}
			if (query.IsAgentMemberSearch)
			{
				stringBuilder.Append(" and  IsAgentRank=0 and IsMemberCreated =1");
			}
			if (query.IsMemberSearch)
			{
				stringBuilder.Append(" and IsMemberCreated =0 and IsAgentRank = 0");
			}
			if (query.Status != UserAccountStatus.All)
			{
				stringBuilder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
			}
			if (query.ParentUserId.HasValue)
			{
				stringBuilder.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId.Value);
			}
			if (query.ReferralUserId.HasValue)
			{
				stringBuilder.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId.Value);
			}
			if (!string.IsNullOrEmpty(query.AgentName))
			{
				stringBuilder.AppendFormat(" and ParentUserId=(select Hi_UserId from vw_Users_FullUser where UserName = '{0}' ) ", query.AgentName);
			}
			if (!string.IsNullOrEmpty(query.UserName))
			{
				stringBuilder.AppendFormat(" and UserName LIKE '%{0}%' ", query.UserName);
			}
			if (query.RankId.HasValue)
			{
				stringBuilder.AppendFormat(" and UserRank = {0}", query.RankId);
			}
			if (!string.IsNullOrEmpty(query.SortBy))
			{
				stringBuilder.AppendFormat(" ORDER BY {0} {1}", query.SortBy, query.SortOrder);
			}
			else
			{
				// With no sort column, results come newest user id first.
				stringBuilder.Append(" ORDER BY hi_UserId desc");
			}
			return stringBuilder.ToString();
		}
		public static string BuildPromoteSale(PromoteSalesQuery query, bool isOver)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" SELECT ActivityId FROM Lanvoza_PromoteSales WHERE 1 = 1");
			stringBuilder.AppendFormat(" AND Name LIKE '%{0}%'", DataHelper.CleanSearchString(query.Name));
			if (query.PromoteSalesType != PromoteType.All)
			{
				stringBuilder.AppendFormat(" AND PromoteType={0}", (int)query.PromoteSalesType);
			}
			// The two branches split at the current time: isOver keeps promotions that closed
			// strictly before now, and otherwise it keeps those closing at or after now.
			if (isOver)
			{
				stringBuilder.AppendFormat(" AND ClosingTime < '{0}'", DataHelper.GetSafeDateTimeFormat(System.DateTime.Now));
			}
			else
			{
				stringBuilder.AppendFormat(" AND ClosingTime >= '{0}'", DataHelper.GetSafeDateTimeFormat(System.DateTime.Now));
			}
			if (!string.IsNullOrEmpty(query.Page.SortBy))
			{
				stringBuilder.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
			}
			return stringBuilder.ToString();
		}
		public static string BuildGiftQuery(GiftQuery query)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			HiContext current = HiContext.Current;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("SELECT GiftId FROM Lanvoza_Gifts");
			stringBuilder.Append(" WHERE 0 = 0");
			// Enabled = 1 applies to every query except management queries, which also see
			// disabled gifts.
			if (!query.GetForManage)
			{
				stringBuilder.Append(" AND Enabled = 1");
			}
			if (query.UseChange)
			{
				stringBuilder.Append(" AND NeedPoint > 0");
			}
			if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
			{
				string sku = DataHelper.CleanSearchString(query.SKU).ToLower(System.Globalization.CultureInfo.InvariantCulture);
				// Keeps only the first SearchKeywordLength characters; with a length of 10,
				// "abcdefghijklm" becomes "abcdefghij".
				sku = ((sku.Length > current.SiteSettings.SearchKeywordLength) ? sku.Substring(0, current.SiteSettings.SearchKeywordLength) : sku);
				stringBuilder.AppendFormat(" AND LOWER(SKU) LIKE '%{0}%'", sku);
			}
			if (query.Keywords != null && query.Keywords.Count > 0)
			{
				stringBuilder.Append(" AND ((");
				// The loop breaks only once i exceeds SearchKeywordQuantity, so up to Quantity + 1
				// keywords are used. With Quantity 2 and five keywords, i = 0, 1, 2 each append a
				// LIKE clause. At i = 2 the check 3 <= 2 fails, so "))" closes the group, and i =
				// 3 breaks.
				for (int i = 0; i < query.Keywords.Count; i++)
				{
					if (i > current.SiteSettings.SearchKeywordQuantity)
					{
						break;
					}
					string keyword = DataHelper.CleanSearchString(query.Keywords[i]).ToLower(System.Globalization.CultureInfo.InvariantCulture);
					keyword = ((keyword.Length > current.SiteSettings.SearchKeywordLength) ? keyword.Substring(0, current.SiteSettings.SearchKeywordLength) : keyword);
					stringBuilder.AppendFormat("LOWER([Name]) LIKE '%{0}%'", keyword);
					// Emits ") OR (" only when another keyword will follow; otherwise it closes
					// both parentheses opened by " AND ((".
					stringBuilder.Append((i + 1 < query.Keywords.Count && i + 1 <= current.SiteSettings.SearchKeywordQuantity) ? ") OR (" : "))");
				}
			}
			if (!string.IsNullOrEmpty(query.Page.SortBy))
			{
				stringBuilder.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
			}
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Turns a comparison code into a SQL operator: -1 gives "&lt;", 0 gives "=", 1 gives
		/// "&gt;". Any other value, such as 2, also gives "=".
		/// </summary>
		public static string DateComparerString(int dateComparer)
		{
			switch (dateComparer)
			{
			case -1:
				return "<";
			case 0:
				return "=";
			case 1:
				return ">";
			default:
				return "=";
			}
		}
	}
}
