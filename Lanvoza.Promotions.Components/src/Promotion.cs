/*
 * A static facade over PromotionDataProvider.Instance() for promotions, promotion gifts and
 * products, coupons, gift exchange, group buys and count-down sales. Most methods forward straight
 * to the provider. The create, update and delete methods also write an EventLogs operation entry,
 * built from a "Logs" global resource string formatted with the invariant culture, when the
 * provider reports success. The list of enabled promotions is cached in HiCache under one key, and
 * a successful promotion create, update or delete removes that entry so the next read reloads it.
 * Coupon sending pairs provider-issued claim codes with Messenger emails. Point spending writes
 * UserPointInfo records through Accounts.AddUserPoint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net.Mail;
using System.Web;
using Lanvoza.Customers.Components;
using Lanvoza.Messages;
using Lanvoza.SystemServices;

namespace Lanvoza.Promotions.Components
{
    public sealed class Promotion
    {
        /// <summary>
        /// This key is shared by GetAllEngatedPromotes, which fills the cache entry, and
        /// ClearCache, which removes it.
        /// </summary>
        private static string cacheKey = "Lanvoza_PromoteSales";

        /// <summary>
        /// 返回启用的促销活动列表
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalPromotes"></param>
        /// <returns></returns>
        public static DataTable GetEngatedPromotes(PromoteSalesQuery query, out int totalPromotes)
        {
            // Shares the provider call with GetOverduePromotes; the final false, instead of true,
            // is the only difference between them.
            return PromotionDataProvider.Instance().GetPromotes(query, out totalPromotes, false);
        }

        /// <summary>
        /// 取得所有启用了的促销活动信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllEngatedPromotes()
        {
            // Reads through the cache: a hit returns the cached table and a miss loads from the
            // provider.
            DataTable promotitonDataTable = HiCache.Get(cacheKey) as DataTable;
            if (promotitonDataTable == null)
            {
                //加载所启用的促销活动信息到缓存
                promotitonDataTable = PromotionDataProvider.Instance().GetAllEngatedPromotes();
                // A null result from the provider is not cached, so each later call asks the
                // provider again until it returns a table.
                if (promotitonDataTable != null)
                {
                    // The entry is stored with the value 120; its time unit is whatever
                    // HiCache.Insert defines.
                    HiCache.Insert(cacheKey, promotitonDataTable, 120);
                }
            }
            return promotitonDataTable;
        }
        
        //清除缓存中的促销活动
        private static void ClearCache()
        {
            // Called only after a promotion create, update or delete has succeeded, so a failed
            // write leaves the cached list in place.
            HiCache.Remove(cacheKey);
        }

    
        /// <summary>
        /// 返回过期的促销活动列表
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalPromotes"></param>
        /// <returns></returns>
        public static DataTable GetOverduePromotes(PromoteSalesQuery query, out int totalPromotes)
        {
            return PromotionDataProvider.Instance().GetPromotes(query, out totalPromotes, true);
        }

        /// <summary>
        /// 根据促销编号返回一个促销活动实体对象
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public static PromoteSalesInfo GetPromote(int activityId)
        {
            return PromotionDataProvider.Instance().GetPromote(activityId);
        }

        /// <summary>
        /// 返回与活动编号和活动类型相同的上一够活动
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="promoteType"></param>
        /// <returns></returns>
        public static PromoteSalesInfo GetFrontPromote(int activityId, PromoteType promoteType)
        {
            // The direction is chosen by the string "Front" here and "Next" in GetNextPromote; the
            // provider receives exactly these literals.
            return PromotionDataProvider.Instance().GetFrontOrNextPromoteInfo(activityId, promoteType, "Front");
        }

        /// <summary>
        /// 返回与活动编号和活动类型相同的下一个活动
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="promoteType"></param>
        /// <returns></returns>
        public static PromoteSalesInfo GetNextPromote(int activityId, PromoteType promoteType)
        {
            return PromotionDataProvider.Instance().GetFrontOrNextPromoteInfo(activityId, promoteType, "Next");
        }

      
        /// <summary>
        /// 创建促销活动
        /// </summary>
        /// <param name="promote"></param>
        /// <returns></returns>
        public static PromoteActionStatus CreatePromote(PromoteSalesInfo promote)
        {
            // A null promotion yields UnknowError instead of an exception, and the provider is
            // never called.
            if (promote == null) return PromoteActionStatus.UnknowError;

            PromoteActionStatus status = PromoteActionStatus.UnknowError;

            // On a repeated condition the method returns SameCondition before any write, so
            // nothing is cached, cleared or logged.
            if (PromotionDataProvider.Instance().IsConditionRepeat(promote))//不能触发相同的优惠条件
            {
                return PromoteActionStatus.SameCondition;
            }
            status = PromotionDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Create);
            if (status == PromoteActionStatus.Success)
            {
                // The cache must be cleared after a successful write, or GetAllEngatedPromotes
                // would keep serving the old list until the entry expires.
                ClearCache();//清除促销活动缓存信息
                EventLogs.WriteOperationLog(Privilege.CreatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreatePromote"), promote.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新促销活动
        /// </summary>
        /// <param name="promote"></param>
        /// <returns></returns>
        public static PromoteActionStatus UpdatePromote(PromoteSalesInfo promote)
        {
            if (promote == null) return PromoteActionStatus.UnknowError;

            PromoteActionStatus status = PromoteActionStatus.UnknowError;

            // The same condition check runs before an update, and a repeat stops it in the same
            // way.
            if (PromotionDataProvider.Instance().IsConditionRepeat(promote))//不能触发相同的优惠条件
            {
                return PromoteActionStatus.SameCondition;
            }
            status = PromotionDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Update);
            if (status == PromoteActionStatus.Success)
            {
                ClearCache();//清除促销活动缓存信息
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdatePromote"), promote.ActivityId));

            }
            return status;
        }

        /// <summary>
        /// 删除对应的促销活动
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public static bool DeletePromote(int activityId)
        {
            PromoteActionStatus status = PromoteActionStatus.UnknowError;
            // The stored promotion is loaded first and passed to the delete action. The success
            // log then reads its ActivityId.
            PromoteSalesInfo promote = PromotionDataProvider.Instance().GetPromote(activityId);
            status = PromotionDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Delete);
            if (status == PromoteActionStatus.Success)
            {
                ClearCache();//清除促销活动缓存信息
                // A delete is logged under the UpdatePromote privilege with the delete message.
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeletePromote"), promote.ActivityId));

            }

            // The caller gets only a success flag, so the specific failure status is lost here.
            return status == PromoteActionStatus.Success;
        }
        #region 促销赠品管理
        /// <summary>
        /// 返回促销赠品列表
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static DbQueryResult GetPromoteSaleGifts(int activityId, int pageIndex, int pageSize)
        {
            return PromotionDataProvider.Instance().GetPromoteSaleGifts(activityId, pageIndex, pageSize);
        }

        /// <summary>
        /// 批量添加赠品促销
        /// </summary>
        /// <param name="promoteSalesGifts"></param>
        /// <returns></returns>
        public static int CreatePromoteSalesGift(IList<PromoteSalesGiftInfo> promoteSalesGifts)
        {
            // A null or empty list returns 0 without reaching the provider or the log.
            if (promoteSalesGifts == null || promoteSalesGifts.Count == 0)
                return 0;

            int result = PromotionDataProvider.Instance().AddPromoteSalesGifts(promoteSalesGifts);

            if (result > 0)
            {
                // The log message uses the list's count and the first item's ActivityId, so a
                // batch is logged as belonging to one activity.
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesAddGift"), promoteSalesGifts.Count, promoteSalesGifts[0].ActivityId));

            }
            return result;
        }

        /// <summary>
        /// 批量删除赠品促销
        /// </summary>
        /// <param name="promoteSalesGifts"></param>
        /// <returns></returns>
        public static int DeletePromoteSalesGift(IList<PromoteSalesGiftInfo> promoteSalesGifts)
        {
            // The list goes to the provider as given. Its first item and its count are read for
            // the log only when the provider returns a positive result, and they are passed in the
            // reverse order from the add message.
            int result = PromotionDataProvider.Instance().DeletePromoteSalesGifts(promoteSalesGifts);
            if (result > 0)
            {
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesDeleteGift"), promoteSalesGifts[0].ActivityId, promoteSalesGifts.Count));

            }
            return result;
        }
        #endregion

        #region 促销商品管理
        /// <summary>
        /// 返回促销商品列表
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static DbQueryResult GetPromoteSalesProducts(int activityId, int pageIndex, int pageSize)
        {
            return PromotionDataProvider.Instance().GetPromoteSalesProducts(activityId, pageIndex, pageSize);
        }

        /// <summary>
        /// 添加促销商品
        /// </summary>
        /// <param name="promoteSalesProducts"></param>
        /// <returns></returns>
        public static int CreatePromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts)
        {
            if (promoteSalesProducts == null || promoteSalesProducts.Count == 0)
                return 0;

            int result = PromotionDataProvider.Instance().AddPromoteSalesProducts(promoteSalesProducts);
            if (result > 0)
            {
                // Besides the activity and count, the message includes the first item's
                // ProductType as text.
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesProductAdd"), promoteSalesProducts[0].ActivityId, promoteSalesProducts.Count, promoteSalesProducts[0].ProductType.ToString()));

            }
            return result;
        }

        /// <summary>
        /// 批量删除促销商品
        /// </summary>
        /// <param name="promoteSalesProducts"></param>
        /// <returns></returns>
        public static int DeletePromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts)
        {
            if (promoteSalesProducts == null || promoteSalesProducts.Count == 0)
                return 0;

            int result = PromotionDataProvider.Instance().DeletePromoteSalesProducts(promoteSalesProducts);
            if (result > 0)
            {
                EventLogs.WriteOperationLog(Privilege.UpdatePromote, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesProductDelete"), promoteSalesProducts[0].ActivityId, promoteSalesProducts.Count, promoteSalesProducts[0].ProductType.ToString()));

            }
            return result;
        }
        #endregion

        #region 优惠券管理
        /// <summary>
        /// 返回尚未过期的优惠券记录
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalCoupons"></param>
        /// <returns></returns>
        public static DataTable GetEngagedCoupons(CouponsQuery query, out int totalCoupons)
        {
            // All three coupon lists share one provider call and differ only in the CouponType
            // they pass: Engaged here, then Overdue and New.
            return PromotionDataProvider.Instance().GetCoupons(query, CouponType.Engaged, out totalCoupons);
        }

        /// <summary>
        /// 返回已过期的优惠券记录
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalCoupons"></param>
        /// <returns></returns>
        public static DataTable GetOverdueCoupons(CouponsQuery query, out int totalCoupons)
        {
            return PromotionDataProvider.Instance().GetCoupons(query, CouponType.Overdue, out totalCoupons);
        }

        /// <summary>
        /// 返回新的优惠券记录
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalCoupons"></param>
        /// <returns></returns>
        public static DataTable GetNewCoupons(CouponsQuery query, out int totalCoupons)
        {
            return PromotionDataProvider.Instance().GetCoupons(query, CouponType.New, out totalCoupons);
        }

        /// <summary>
        /// 根据优惠券编号返回优惠券信息
        /// </summary>
        /// <param name="couponCode"></param>
        /// <returns></returns>
        public static CouponInfo GetCoupon(string couponCode)
        {
            return PromotionDataProvider.Instance().GetCoupon(couponCode);
        }

        /// <summary>
        /// 创建优惠券
        /// </summary>
        /// <param name="coupon"></param>
        /// <returns></returns>
        public static CouponActionStatus CreateCoupon(CouponInfo coupon)
        {
            if (coupon == null)
                return CouponActionStatus.UnknowError;
            // Success is logged with the coupon's Name. UpdateCoupon logs the CouponId instead.
            CouponActionStatus status = PromotionDataProvider.Instance().CreateCoupon(coupon);
            if (status == CouponActionStatus.Success)
            {
                EventLogs.WriteOperationLog(Privilege.CreateCoupon, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCoupon"), coupon.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新优惠券
        /// </summary>
        /// <param name="coupon"></param>
        /// <returns></returns>
        public static CouponActionStatus UpdateCoupon(CouponInfo coupon)
        {
            if (coupon == null)
                return CouponActionStatus.UnknowError;
            CouponActionStatus status = PromotionDataProvider.Instance().UpdateCoupon(coupon);
            if (status == CouponActionStatus.Success)
            {

                EventLogs.WriteOperationLog(Privilege.UpdateCoupon, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateCoupon"), coupon.CouponId));
            }
            return status;
        }


        /// <summary>
        /// 删除优惠券
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public static bool DeleteCoupon(int couponId)
        {
            bool bSuccess = PromotionDataProvider.Instance().DeleteCoupon(couponId);
            if (bSuccess)
            {
                EventLogs.WriteOperationLog(Privilege.UpdateCoupon, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCoupon"), couponId));
            }
            return bSuccess;
        }

        /// <summary>
        /// 批量删除优惠券
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public static int DeleteCoupons(string couponId)
        {
            // The ids arrive as one string and are passed through unchanged. The log entry is
            // written whatever number the provider returns.
            int result = PromotionDataProvider.Instance().DeleteCoupons(couponId);

            EventLogs.WriteOperationLog(Privilege.UpdateCoupon, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCoupons"), couponId));


            return result;
        }  

        /// <summary>
        /// 发送优惠券给会员
        /// </summary>
        /// <param name="couponId"></param>
        /// <param name="couponItems"></param>
        /// <returns></returns>
        public static IList<string> SendClaimCodes(int couponId, IList<CouponItemInfo> couponItems)
        {
            // A null list returns null. A coupon that cannot be found returns an empty list, so
            // callers can tell the two cases apart.
            if (couponItems == null)
                return null;

            IList<string> claimCodes = new List<string>();

            // The coupon is loaded once before the loop, and its fields fill every email sent in
            // this call.
            CouponInfo coupon = GetCouponDetails(couponId);
            if (coupon == null)
                return claimCodes;
            foreach (CouponItemInfo item in couponItems)
            {
                // Each code returned is added even when it is empty, so the returned list has one
                // entry per input item, in input order.
                string claimCode = PromotionDataProvider.Instance().SendClaimCodes(couponId, item);
                claimCodes.Add(claimCode);

                // An email is sent only for items that received a non-empty claim code.
                if (!string.IsNullOrEmpty(claimCode))
                {
                    // Items with a UserId are mailed at that user's stored Email, looked up by id.
                    // Items without one use their own EmailAddress.
                    if(item.UserId.HasValue)
                    {
                        SiteSettings siteSettings = HiContext.Current.SiteSettings;
                        User user = Users.GetUser(item.UserId.Value, false);
                        // Amount is nullable; GetValueOrDefault passes 0 to the messenger when it
                        // has no value.
                        Lanvoza.Messages.Messenger.UserSendCoupon(user.Email, coupon.Description, coupon.Name, claimCode, coupon.Amount.GetValueOrDefault(), coupon.DiscountValue, coupon.ClosingTime, coupon.EnabledTimes, siteSettings);
                    }
                    else
                    {
                        SiteSettings siteSettings = HiContext.Current.SiteSettings;
                        Lanvoza.Messages.Messenger.UserSendCoupon(item.EmailAddress, coupon.Description, coupon.Name, claimCode, coupon.Amount.GetValueOrDefault(), coupon.DiscountValue, coupon.ClosingTime, coupon.EnabledTimes, siteSettings);
                    }
                }
            }
            return claimCodes;
        }
        /// <summary>
        /// 优惠券邮件通知
        /// </summary>
        /// <param name="emailType"></param>
        /// <param name="couponEmailTo"></param>
        /// <param name="couponDescription"></param>
        /// <param name="coupon"></param>
        /// <param name="couponCode"></param>
        /// <returns></returns>
        public static MailMessage Coupon(string emailType, string couponEmailTo, string couponDescription, CouponInfo coupon, string couponCode,int? parentId)
        {
         
            // The EmailTemplate is returned as a MailMessage. A null recipient returns null, while
            // an empty string is not caught here.
            EmailTemplate emailTemplet = null;
            if (couponEmailTo == null)
            {
                return null;
            }
            // A custom description becomes the body, with the coupon name as subject, and its
            // placeholders are filled in the body only. Otherwise the stored template for
            // emailType is used, and placeholders are filled in both subject and body.
            if (!string.IsNullOrEmpty(couponDescription))
            {
                emailTemplet = new EmailTemplate();
                emailTemplet.Body = couponDescription;
                emailTemplet.Subject = coupon.Name;
                emailTemplet.Body = CouponEmailFormatter(emailTemplet.Body, coupon, couponCode);
            }
            else
            {
                emailTemplet = Emails.GetEmailTemplet(emailType);
                emailTemplet.Subject = CouponEmailFormatter(emailTemplet.Subject, coupon, couponCode);
                emailTemplet.Body = CouponEmailFormatter(emailTemplet.Body, coupon, couponCode);
            }
            // $SiteUrl$ becomes the full URL of the home page. When parentId names a user whose
            // URL binding is approved and whose SiteUrl is set, the part matching the site's own
            // SiteUrl is replaced by that user's SiteUrl.
            if (parentId.HasValue)
            {
                User user = Users.GetUser(parentId.Value, false);
                if (user!=null && user.Settings.IsUrlBindApproved && !string.IsNullOrEmpty(user.Settings.SiteUrl))
                {
                    emailTemplet.Body = emailTemplet.Body.Replace("$SiteUrl$", Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("home")).Replace(HiContext.Current.SiteSettings.SiteUrl, user.Settings.SiteUrl));
                }
                else
                {
                    emailTemplet.Body = emailTemplet.Body.Replace("$SiteUrl$", Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("home")));
                }
            }
            else
            {
                emailTemplet.Body = emailTemplet.Body.Replace("$SiteUrl$", Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("home")));
            }
            // The sender is the site's admin address. The MailAddress constructor throws if that
            // setting is empty or malformed.
            emailTemplet.From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            EmailQueueProvider.PopulateHeaders(emailTemplet, couponEmailTo, null, null, true);
            return emailTemplet;
        }

        public static string CouponEmailFormatter(string stringToFormatter, CouponInfo coupon, string couponCode)
        {
            // An empty input yields the coupon name, so an empty stored subject or body becomes
            // the coupon name.
            if (string.IsNullOrEmpty(stringToFormatter))
            {
                return coupon.Name;
            }

            stringToFormatter = stringToFormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
            stringToFormatter = stringToFormatter.Replace("$CouponName$", coupon.Name);
            stringToFormatter = stringToFormatter.Replace("$CouponCode$", couponCode);
            // For a null Amount, the nullable's ToString gives an empty string, so the placeholder
            // is removed.
            stringToFormatter = stringToFormatter.Replace("$Amount$", coupon.Amount.ToString());
            stringToFormatter = stringToFormatter.Replace("$Discount$", coupon.DiscountValue.ToString());
            // The long date and long time are joined with no separator, and both use the current
            // culture's formats.
            stringToFormatter = stringToFormatter.Replace("$CouponTime$", coupon.ClosingTime.ToLongDateString() + coupon.ClosingTime.ToLongTimeString());
            stringToFormatter = stringToFormatter.Replace("$Times$", coupon.EnabledTimes.ToString());
            return stringToFormatter;
        }
        #endregion

        /// <summary>
        /// 根据查询条件返回会员编号列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IList<int> GetMemberId(UserSearchQuery query)
        {
            return PromotionDataProvider.Instance().GetMemberId(query);
        }

        /// <summary>
        /// 按查询条件返回代理商ID列表
        /// </summary>
        public static IList<int> GetAgentId(UserSearchQuery query)
        {
            // The flag is set on the caller's query object, which keeps it afterwards. The lookup
            // then runs the same provider method as GetMemberId.
            query.IsAgentSearch = true;
            return PromotionDataProvider.Instance().GetMemberId(query);
        }

        /// <summary>
        ///  返回促销活动的发送优惠券数量
        /// </summary>
        public static int SendCouponsCount(int couponId)
        {
            return PromotionDataProvider.Instance().SendCouponsCount(couponId);
        }


        /// <summary>
        /// 查看优惠券信息
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public static CouponInfo GetCouponDetails(int couponId)
        {
            return PromotionDataProvider.Instance().GetCouponDetails(couponId);
        }


        /// <summary>
        /// 返回优惠券的发放记录
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public static DataTable GetCouponItems(int couponId)
        {
            return PromotionDataProvider.Instance().GetCouponItems(couponId);
        }

        #region  礼品兑换

        /// <summary>
        /// 添加礼品
        /// </summary>
        /// <param name="gift">礼品的信息实体</param>
        /// <returns>返回当前所添加的兑换的结果</returns>
        public static GiftActionStatus AddGift(GiftInfo gift)
        {
            // A null gift yields UnknowError without calling the provider.
            if (gift == null)
                return GiftActionStatus.UnknowError;

            GiftActionStatus status = PromotionDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Create);
            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(Privilege.AddGift, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateGift"), gift.Name));

            }
            return status;
        }

        /// <summary>
        /// 更新礼品
        /// </summary>
        /// <param name="gift">礼品的实体信息</param>
        /// <returns>返回当前所更新的结果</returns>
        public static GiftActionStatus UpdateGift(GiftInfo gift)
        {
            if (gift == null)
                return GiftActionStatus.UnknowError;

            GiftActionStatus status = PromotionDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Update);
            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(Privilege.UpdateGift, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateGift"), gift.GiftId));

            }
            return status;
        }

        /// <summary>
        /// 删除礼品
        /// </summary>
        /// <param name="giftId">礼品的ID</param>
        /// <returns>返回删除是否成功的布尔值</returns>
        public static bool DeleteGift(int giftId)
        {
            GiftActionStatus status = GiftActionStatus.UnknowError;
            // A GiftInfo carrying only GiftId is enough for the provider's delete action.
            GiftInfo gift = new GiftInfo();
            gift.GiftId = giftId;
            status = PromotionDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Delete);
            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(Privilege.UpdateGift, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteGift"), giftId));
            }

            return status == GiftActionStatus.Success;

        }

        /// <summary>
        /// 查询礼品列表
        /// </summary>
        /// <param name="query">查询的实体</param>
        /// <returns></returns>
        public static DbQueryResult SearchGift(GiftQuery query)
        {
            return PromotionDataProvider.Instance().SearchGift(query);
        }

        /// <summary>
        /// 返回礼品信息
        /// </summary>
        /// <param name="giftIds">礼品Id列表</param>
        /// <returns>礼品信息列表</returns>
        public static IList<GiftInfo> GetGifts(IList<int> giftIds)
        {
            return PromotionDataProvider.Instance().GetGifts(giftIds);
        }

        /// <summary>
        /// 获取礼品信息详情
        /// </summary>
        /// <param name="giftId">礼品Id</param>
        /// <returns></returns>
        public static GiftInfo GetGiftDetails(int giftId)
        {
            return PromotionDataProvider.Instance().GetGiftDetails(giftId);
        }
        /// <summary>
        /// 减去会员相应需要积分
        /// </summary>
        /// <param name="orderId">提交的订单Id</param>
        /// <param name="needPoint">所需积分</param>
        /// <returns>true or false</returns>
        public static bool CutNeedPoint(string orderId, int needPoint)
        {
            // The user is reloaded by the current context user's id, and the new balance is
            // computed from the stored Points. For example, 100 points and a need of 30 record
            // Reduced 30 and Points 70. A need of 120 gives -20, so the method returns false
            // before anything is written.
            User user = Users.GetUser(HiContext.Current.User.UserId, false);

            UserPointInfo userInfo = new UserPointInfo();
            userInfo.OrderId = orderId;
            userInfo.UserId = user.UserId;
            userInfo.TradeDate = System.DateTime.Now;
            userInfo.TradeType = UserPointTradeType.Orders;
            userInfo.Increased = null;
            userInfo.Reduced = needPoint;
            userInfo.Points = user.Points - needPoint;
            if (userInfo.Points < 0)
            {
                return false;
            }
            else
            {
                return Accounts.AddUserPoint(userInfo, null);
            }
        }

        /// <summary>
        /// 获取会员还未积分换取的优惠券
        /// </summary>
        /// <param name="uId">会员ID</param>
        /// <returns>datatable</returns>
        public static DataTable GetUserCoupons(int uId)
        {
            return PromotionDataProvider.Instance().GetUserCoupons(uId);
        }

        /// <summary>
        /// 可以通过积分兑换的优惠券
        /// </summary>
        /// <returns>datatable</returns>
        public static DataTable GetChangeCoupons()
        {
            return PromotionDataProvider.Instance().GetChangeCoupons();
        }

        /// <summary>
        /// 积分换取优惠券
        /// </summary>
        /// <param name="couponId">优惠券Id</param>
        /// <param name="needPoint">积分所需</param>
        /// <param name="currentPoint">会员當前擁有積分</param>
        /// <returns>返回是否成功</returns>
        public static bool PointChageCoupon(int couponId, int needPoint, int currentPoint)
        {
            // A negative cost is refused. A cost of zero is allowed and records an unchanged
            // balance.
            if (needPoint < 0)
            {
                return false;
            }

            User user = Users.GetUser(HiContext.Current.User.UserId, false);

            UserPointInfo userInfo = new UserPointInfo();
            userInfo.OrderId = string.Empty;
            userInfo.UserId = user.UserId;
            userInfo.TradeDate = System.DateTime.Now;
            userInfo.TradeType = UserPointTradeType.pointChageCoupon;
            userInfo.Increased = null;
            userInfo.Reduced = needPoint;
            // The balance is computed the same way as in CutNeedPoint; a result below zero rejects
            // the exchange with no record written.
            userInfo.Points = user.Points - needPoint;

            if (userInfo.Points < 0)
            {
                return false;
            }
            else
            {
                // Points are deducted first, and the coupon item is created only if that record
                // was written. If AddUserPoint fails, the method falls through to return false.
                bool isPass = Accounts.AddUserPoint(userInfo, null);
                if (isPass) //扣除会员相应积分成功后
                {
                    CouponItemInfo info = new CouponItemInfo();
                    info.CouponId = couponId;
                    info.UserId = user.UserId;
                    info.EmailAddress = user.Email;
                    // The claim code is the first 15 of the 32 hex digits of a new GUID with its
                    // hyphens removed. IsExitCouponClaimCode is not checked before it is used.
                    info.ClaimCode = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 15);
                    info.GenerateTime = System.DateTime.Now;
                    // A non-empty code from the provider means the coupon item was issued, and the
                    // exchange succeeds.
                    if (!string.IsNullOrEmpty(PromotionDataProvider.Instance().SendClaimCodes(info.CouponId, info)))
                    {
                        return true;
                    }
                    // When no code comes back, a second record gives the points back: Increased is
                    // needPoint and Points is the balance before the deduction. For example, 100
                    // points and a cost of 30 write 70 first, then Increased 30 and Points 100.
                    UserPointInfo refundInfo = new UserPointInfo();
                    refundInfo.OrderId = string.Empty;
                    refundInfo.UserId = user.UserId;
                    refundInfo.TradeDate = System.DateTime.Now;
                    refundInfo.TradeType = UserPointTradeType.pointChageCoupon;
                    refundInfo.Increased = needPoint;
                    refundInfo.Points = user.Points;
                    Accounts.AddUserPoint(refundInfo, null);
                }
                return false;
            }
        }

        /// <summary>
        /// 判断会员领取优惠券的唯一码是否已存在
        /// </summary>
        /// <param name="claimCode">会员领取优惠券的唯一码</param>
        /// <returns>true or false</returns>
        public static bool IsExitCouponClaimCode(string claimCode)
        {
            return PromotionDataProvider.Instance().IsExitCouponClaimCode(claimCode);
        }

        /// <summary>
        /// 将会员领取的优惠券自动插入优惠券表中
        /// </summary>
        /// <param name="claimCode">会员领取优惠券码</param>
        /// <param name="userId">会员Id</param>
        /// <returns>int 返回优惠券的唯一码</returns>
        public static int InsertClaimCodeToUser(string claimCode, int userId)
        {
            return PromotionDataProvider.Instance().InsertClaimCodeToUser(claimCode, userId);
        }
        #endregion

        #region 团购

        /// <summary>
        /// 获取团购信息列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DbQueryResult GetGroupBuyList(GroupBuyQuery query)
        {
            // The group-buy methods forward straight to the provider, with no operation log and no
            // cache clearing.
            return PromotionDataProvider.Instance().GetGroupBuyList(query);
        }

        /// <summary>
        /// 根据删除团购列表
        /// </summary>
        /// <param name="groupBuyIdList"></param>
        /// <returns></returns>
        public static int DeleteGroupBuy(IList<int> groupBuyIdList)
        {
            return PromotionDataProvider.Instance().DeleteGroupBuy(groupBuyIdList);
        }

        /// <summary>
        /// 添加团购活动
        /// </summary>
        /// <param name="groupBuy"></param>
        /// <returns></returns>
        public static bool AddGroupBuy(GroupBuyInfo groupBuy)
        {
            return PromotionDataProvider.Instance().AddGroupBuy(groupBuy);
        }

        /// <summary>
        /// 获取商品的团购信息
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static GroupBuyInfo GetProductGroupBuyInfo(int productId)
        {
            return PromotionDataProvider.Instance().GetProductGroupBuyInfo(productId);
        }

        /// <summary>
        /// 判断商品有没有添加过团购
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static bool ProductGroupBuyExist(int productId)
        {
            return PromotionDataProvider.Instance().ProductGroupBuyExist(productId);
        }


        /// <summary>
        /// 团购排序
        /// </summary>
        /// <param name="groupBuyId"></param>
        /// <param name="action"></param>
        public static void UpdateGroupBuyDisplaySequence(int groupBuyId, SortAction action)
        {
            // The SortAction value is passed through unchanged; the provider decides how it moves
            // the display position.
            PromotionDataProvider.Instance().UpdateGroupBuyDisplaySequence(groupBuyId, action);
        }

        /// <summary>
        /// 获取编辑团购
        /// </summary>
        /// <param name="groupBuyId"></param>
        /// <returns></returns>
        public static GroupBuyInfo GetGroupBuy(int groupBuyId)
        {
            return PromotionDataProvider.Instance().GetGroupBuy(groupBuyId);
        }

        /// <summary>
        /// 根据团购ID获取相应团购的订单总数
        /// </summary>
        /// <param name="groupBuyId">团购ID</param>
        /// <returns>订单总数</returns>
        public static int GetOrderCount(int groupBuyId)
        {
            return PromotionDataProvider.Instance().GetOrderCount(groupBuyId);
        }

        /// <summary>
        /// 设置团购状态
        /// </summary>
        /// <param name="groupBuyId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static bool SetGroupBuyStatus(int groupBuyId, GroupBuyStatus status)
        {
            return PromotionDataProvider.Instance().SetGroupBuyStatus(groupBuyId, status);
        }

        /// <summary>
        /// 设置团购过期未处理
        /// </summary>
        /// <param name="groupBuyId"></param>
        /// <returns></returns>
        public static bool SetGroupBuyEndUntreated(int groupBuyId)
        {
            return PromotionDataProvider.Instance().SetGroupBuyEndUntreated(groupBuyId);
        }

        /// <summary>
        /// 更新团购活动
        /// </summary>
        /// <param name="groupBuy"></param>
        /// <returns></returns>
        public static bool UpdateGroupBuy(GroupBuyInfo groupBuy)
        {
            return PromotionDataProvider.Instance().UpdateGroupBuy(groupBuy);
        }

        #endregion

        #region 限时抢购
        /// <summary>
        /// 添加限时抢购
        /// </summary>
        /// <param name="countDownInfo"></param>
        /// <returns></returns>
        public static bool AddCountDown(CountDownInfo countDownInfo)
        {
            // The count-down methods are direct provider calls as well, returning the provider's
            // flag or result unchanged.
            return PromotionDataProvider.Instance().AddCountDown(countDownInfo);
        }

        /// <summary>
        /// 删除限时抢购
        /// </summary>
        /// <param name="countDownId"></param>
        /// <returns></returns>
        public static bool DeleteCountDown(int countDownId)
        {
            return PromotionDataProvider.Instance().DeleteCountDown(countDownId);
        }

        /// <summary>
        /// 获取限时抢购列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DbQueryResult SearchCountDowns(GroupBuyQuery query)
        {
            return PromotionDataProvider.Instance().SearchCountDowns(query);
        }

        /// <summary>
        /// 获取限时抢购记录信息
        /// </summary>
        /// <param name="countDownId"></param>
        /// <returns></returns>
        public static CountDownInfo GetCountDownInfo(int countDownId)
        {
            return PromotionDataProvider.Instance().GetCountDownInfo(countDownId);
        }

        /// <summary>
        /// 修改限时抢购
        /// </summary>
        /// <param name="countDownInfo"></param>
        /// <returns></returns>
        public static bool UpdateCountDown(CountDownInfo countDownInfo)
        {
            return PromotionDataProvider.Instance().UpdateCountDown(countDownInfo);
        }

        /// <summary>
        /// 商品限时抢购是否存在
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static bool ProductCountDownExist(int productId)
        {
            return PromotionDataProvider.Instance().ProductCountDownExist(productId);
        }

        /// <summary>
        /// 交换限时抢购的显示顺序
        /// </summary>
        /// <param name="countDownId"></param>
        /// <param name="replaceCountDownId"></param>
        public static void SwapCountDownSequence(int countDownId, int replaceCountDownId)
        {
            // The display order of the two given count-down records is swapped by the provider.
            PromotionDataProvider.Instance().SwapCountDownSequence(countDownId, replaceCountDownId);
        }

        /// <summary>
        /// 根据商品ID获取限时抢购有关信息
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static CountDownInfo GetCountDownInfoByProductId(int productId)
        {
            return PromotionDataProvider.Instance().GetCountDownInfoByProductId(productId);
        }

        #endregion
    }
}
