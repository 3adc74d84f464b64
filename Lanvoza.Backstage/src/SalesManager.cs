/*
 * Back-office sales operations as one static facade over several data providers. It covers price
 * templates, agent and member rank prices, timed promotions with their gifts and products, coupons
 * and claim-code mail, payment modes, regions, votes, advertisements, friendly links, sales
 * statistics and online service items. Most write methods share one path: a null input returns an
 * error status, Roles.CheckPrivilege runs, the entity goes with a DataProviderAction to a combined
 * create/update/delete provider call, and only on success is an operation log written from a
 * "Logs" resource string. Payment-mode secrets are encrypted by EncryptPaymentMode before a save
 * and decrypted by DecryptPaymentMode after a single read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net.Mail;
using System.Web;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Messages;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage
{
    /// <summary>
    /// Holds no fields and no state between calls. Each method gets a provider through Instance()
    /// and works only with what that call returns, so methods can be called in any order.
    /// </summary>
    public sealed class SalesManager
    {
        /// <summary>
        /// The empty private constructor stops callers from creating instances, because every
        /// member is static and is reached through the type.
        /// </summary>
        private SalesManager()
        {

        }

        #region 价格体系管理
        /// <summary>
        /// 添加价格体系
        /// </summary>
        /// <param name="priceTemplet"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.Themes, ResourceOperation.Add)]
        public static PriceTempletActionStatus AddPriceTemplet(PriceTempletInfo priceTemplet)
        {
            // A null template returns UnknowError before the privilege check and before any
            // provider call, so nothing is written and nothing is logged.
            if (priceTemplet == null)
            {
                return PriceTempletActionStatus.UnknowError;
            }

            // The privilege check comes after the null guard, so a null argument returns without
            // reaching Roles.CheckPrivilege.
            Roles.CheckPrivilege();

            // Starts at UnknowError and is replaced by the provider's status on the next call, so
            // this value is returned only if that call does not set one.
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            // Forces the back-office flag off on the caller's object. GetPriceTemplets filters on
            // the same flag set to false and GetAgentPriceTemplets on true, so a template saved
            // here appears in the first list and not in the second.
            priceTemplet.IsMemberCreated = false;
            // One provider method serves create, update and delete, selected by
            // DataProviderAction. Its status is returned unchanged, so callers see the provider's
            // own result codes.
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Create);
            // The operation log is written only on Success. The format string is read from the
            // "Logs" global resource and the template name is its {0}.
            if (status == PriceTempletActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreatePriceTemplet"), priceTemplet.Name));
            }

            return status;
        }

        /// <summary>
        /// 更新价格体系
        /// </summary>
        /// <param name="priceTemplet"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.Themes, ResourceOperation.Edit)]
        public static PriceTempletActionStatus UpdatePriceTemplet(PriceTempletInfo priceTemplet)
        {
            if (priceTemplet == null)
            {
                return PriceTempletActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            // Unlike AddPriceTemplet, this does not reset IsMemberCreated, so whatever flag the
            // caller's object carries is passed to the provider with the update.
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Update);
            if (status == PriceTempletActionStatus.Success)
            {
                // The update log records the numeric TempletId where the create log records the
                // Name.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdatePriceTemplet"), priceTemplet.TempletId));
            }

            return status;
        }

        /// <summary>
        /// 删除价格体系
        /// </summary>
        /// <param name="templetId"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.Themes, ResourceOperation.Delete)]
        public static PriceTempletActionStatus DeletePriceTemplet(int templetId)
        {
            // This method has no null guard; the privilege check is its first step.
            Roles.CheckPrivilege();

            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            // The template is read before deletion so that its Name is still available for the log
            // entry. This read has to come before the delete call.
            PriceTempletInfo priceTemplet = SalesDataProvider.Instance().GetPriceTemplet(templetId);
            // The whole fetched object, not just the id, is handed to the provider with the Delete
            // action.
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Delete);
            if (status == PriceTempletActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreatePriceTemplet"), priceTemplet.Name));
            }
            return status;
        }

        /// <summary>
        /// 删除价格体系
        /// </summary>
        /// <param name="templetIdList"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.Themes, ResourceOperation.Delete)]
        public static PriceTempletActionStatus DeletePriceTemplets(IList<int> templetIdList)
        {
            // The privilege check runs before the name lookups, so no template is read for a
            // caller who fails it.
            Roles.CheckPrivilege();
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            int deleteCount = 0;
            // Collects every template name for one log entry, and is filled before the rows are
            // removed.
            string logDesc = string.Empty;
            foreach (int templetId in templetIdList)
            {
                // Each name is wrapped in single quotes with no separator between entries. For
                // names Retail and VIP the string becomes 'Retail''VIP'.
                logDesc += string.Format(CultureInfo.InvariantCulture, "'{0}'", SalesDataProvider.Instance().GetPriceTemplet(templetId).Name);
            }
            // The whole list is deleted in one provider call, which returns how many rows it
            // removed.
            deleteCount = SalesDataProvider.Instance().DeletePriceTemplets(templetIdList);
            // Success needs the deleted count to equal the list size. Two ids with a count of 1
            // give UnknowError and no log entry. An empty list gives 0 == 0, so it reports Success
            // and logs an empty name string.
            if (deleteCount == templetIdList.Count)
            {
                status = PriceTempletActionStatus.Success;
            }
            else
            {
                status = PriceTempletActionStatus.UnknowError;
            }

            if (status == PriceTempletActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeletePriceTemplets"), logDesc));
            }
            return status;
        }

        /// <summary>
        /// 获取价格体系列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static RecordTable GetPriceTemplets(PriceTempletQuery query)
        {
            // Sets the flag on the caller's query object itself, so the query still carries
            // IsMemberCreated = false after the call. A null query fails here.
            query.IsMemberCreated = false;
            return SalesDataProvider.Instance().GetPriceTemplets(query);
        }

        /// <summary>
        /// 获取代理商创建的价格体系列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static RecordTable GetAgentPriceTemplets(int creatorUserId, PriceTempletQuery query)
        {
            // Sets both the flag and the creator id on the caller's query, limiting the result to
            // templates that this user created with the flag set to true.
            query.IsMemberCreated = true;
            query.CreatorUserId = creatorUserId;
            return SalesDataProvider.Instance().GetPriceTemplets(query);
        }

        /// <summary>
        /// 获取价格体系列表
        /// </summary>
        /// <returns></returns>
        public static IList<PriceTempletInfo> GetPriceTemplets()
        {
            // This list overload passes false and null straight to the provider instead of
            // building a query object.
            return SalesDataProvider.Instance().GetPriceTemplets(false, null);
        }

        /// <summary>
        /// 保存产品价格体系
        /// </summary>
        /// <param name="templetId"></param>
        /// <param name="templetPrices"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.ProductPriceTemplet, ResourceOperation.Edit)]
        public static int SaveProductTempletPriceSettings(int templetId, IList<ProductTempletPriceInfo> templetPrices)
        {
            // Roles.CheckPrivilege runs before the provider saves anything.
            Roles.CheckPrivilege();

            // The provider returns how many price rows it saved for the template.
            int count = SalesDataProvider.Instance().SaveProductTempletPriceSettings(templetId, templetPrices);
            // The log is written only when every row was saved. Five prices with a count of 4 skip
            // the log, but 4 is still returned so the caller can compare it with its own list
            // size.
            if (count == templetPrices.Count)
            {
                // The template is read again here only to put its name into the log, together with
                // the saved count.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductTempletPrice"), count, SalesDataProvider.Instance().GetPriceTemplet(templetId).Name));
            }
            return count;
        }


        /// <summary>
        /// 保存搭配购产品价格体系
        /// </summary>
        /// <param name="templetId"></param>
        /// <param name="templetPrices"></param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.ProductPriceTemplet, ResourceOperation.Edit)]
        public static int SaveLookupListTempletPriceSettings(int templetId, IList<ProductLookupListTempletPriceInfo> templetPrices)
        {
            Roles.CheckPrivilege();

            // Same rule as product template prices: the returned count is compared with the list
            // size, and the log is written only when all rows were saved.
            int count = SalesDataProvider.Instance().SaveLookupListTempletPriceSettings(templetId, templetPrices);
            if (count == templetPrices.Count)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductLookupListTempletPrice"), count, SalesDataProvider.Instance().GetPriceTemplet(templetId).Name));
            }
            return count;
        }
        #endregion

        #region 营销活动管理

        #region 会员级别管理

        #region 产品价格管理

        #region 代理商级别产品

        /// <summary>
        /// 获取代理商级别产品价格
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static RecordTable GetProductAgentPriceSettings(int rankId, ProductQuery query)
        {
            // A null query returns null rather than an empty table, so callers must check for null
            // before binding the result.
            if (query == null)
            {
                return null;
            }

            // Agent rank prices are read and written through SalesManagerDataProvider, while
            // member rank prices below are saved through SalesDataProvider.
            return SalesManagerDataProvider.Instance().GetProductAgentPriceSettings(rankId, query);
        }

        /// <summary>
        /// 保存代理商级别产品价格
        /// </summary>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.AgentLeavelPrices, ResourceOperation.Edit)]
        public static int SaveProductAgentPriceSettings(int rankId, IList<ProductAgentPriceInfo> agentPrices)
        {
            Roles.CheckPrivilege();

            int result = 0;

            result = SalesManagerDataProvider.Instance().SaveProductAgentPriceSettings(rankId, agentPrices);
            // Here the log is written when at least one row was saved (result > 0), unlike
            // template prices, which need every row. The rank name comes from
            // Member.GetAgentialRank.
            if (result > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductAgentPrice"), result, Member.GetAgentialRank(rankId).Name));
            }

            return result;
        }

        /// <summary>
        /// 获取搭配购产品代理商级别价格
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static ProductLookupListPriceSet GetLookupListAgentPriceSettings(int rankId, ProductQuery query)
        {
            // A null query returns null instead of an empty ProductLookupListPriceSet.
            if (query == null)
            {
                return null;
            }

            return SalesManagerDataProvider.Instance().GetLookupListAgentPriceSettings(rankId, query);
        }

        /// <summary>
        /// 保存代理商级别搭配购产品价格
        /// </summary>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.AgentLeavelPrices, ResourceOperation.Edit)]
        public static int SaveLookupListAgentPriceSettings(int rankId, IList<ProductLookupListAgentPriceInfo> agentPrices)
        {
            Roles.CheckPrivilege();

            int result = 0;

            // The provider saves the lookup-list agent prices for the rank and returns how many
            // rows it stored.
            result = SalesManagerDataProvider.Instance().SaveLookupListAgentPriceSettings(rankId, agentPrices);
            // The log is written for any positive count, with the rank name taken from
            // Member.GetAgentialRank.
            if (result > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductLookupListAgentPrice"), result, Member.GetAgentialRank(rankId).Name));
            }

            return result;
        }
        #endregion

        #region 会员级别产品价格

        /// <summary>
        /// 保存会员级别产品价格
        /// </summary>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.MemberLeavelPrices, ResourceOperation.Edit)]
        public static int SaveProductMemberPriceSettings(int rankId, IList<ProductMemberPriceInfo> memberPrices)
        {
            Roles.CheckPrivilege();

            int result = 0;

            // Member rank prices go through SalesDataProvider. Its count is returned unchanged,
            // and zero means nothing was logged.
            result = SalesDataProvider.Instance().SaveProductMemberPriceSettings(rankId, memberPrices);
            if (result > 0)
            {
                // The rank name for this log comes from Member.GetMemberRank, not from the agent
                // rank lookup used above.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductMemberPrice"), result, Member.GetMemberRank(rankId).Name));

            }

            return result;
        }

        /// <summary>
        /// 保存会员级别搭配购产品价格
        /// </summary>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.MemberLeavelPrices, ResourceOperation.Edit)]
        public static int SaveLookupListMemberPriceSettings(int rankId, IList<ProductLookupListMemberPriceInfo> memberPrices)
        {
            Roles.CheckPrivilege();

            int result = 0;

            result = SalesDataProvider.Instance().SaveLookupListMemberPriceSettings(rankId, memberPrices);
            // Same rule as member product prices: any positive count is logged with the member
            // rank name.
            if (result > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetProductLookupListMemberPrice"), result, Member.GetMemberRank(rankId).Name));
            }

            return result;
        }

        #endregion

        #endregion

        #endregion

        #region 限时促销管理

        /// <summary>
        /// 获取进行中的活动
        /// </summary>
        public static DataTable GetEngatedPromotes(PromoteSalesQuery query, out int totalPromotes)
        {
            // The final false asks the shared provider method for promotions that are not overdue.
            // GetOverduePromotes passes true, and both fill totalPromotes through the out
            // parameter.
            return PromoteManagerDataProvider.Instance().GetPromotes(query, out totalPromotes,false);

        }

        /// <summary>
        /// 获取过期的促销
        /// </summary>
        public static DataTable GetOverduePromotes(PromoteSalesQuery query, out int totalPromotes)
        {
            return PromoteManagerDataProvider.Instance().GetPromotes(query, out totalPromotes,true);
        }

        /// <summary>
        /// 新建促销
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Add)]
        public static PromoteActionStatus CreatePromote(PromoteSalesInfo promote)
        {
            // A null promotion returns UnknowError before the privilege check and before any
            // provider call.
            if (promote == null)
            {
                return PromoteActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PromoteActionStatus status = PromoteActionStatus.UnknowError;

            // Creation goes through the same combined provider method that update and delete use,
            // selected by the action value.
            status = PromoteManagerDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Create);

            if (status == PromoteActionStatus.Success)
            {
                // After every successful create, update or delete of a promotion,
                // PromoteProcessor.ClearCache runs before the log is written, so cached promotion
                // data is dropped after each change.
                PromoteProcessor.ClearCache();

                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreatePromote"), promote.Name));
            }

            return status;
        }

        /// <summary>
        /// 修改促销
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Edit)]
        public static PromoteActionStatus UpdatePromote(PromoteSalesInfo promote)
        {
            if (promote == null)
            {
                return PromoteActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PromoteActionStatus status = PromoteActionStatus.UnknowError;

            status = PromoteManagerDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Update);
            if (status == PromoteActionStatus.Success)
            {
                PromoteProcessor.ClearCache();

                // The update log records ActivityId rather than the promotion name.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdatePromote"), promote.ActivityId));
            }

            return status;
        }

        /// <summary>
        /// 删除促销
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Delete)]
        public static bool DeletePromote(int activityId)
        {

            Roles.CheckPrivilege();

            PromoteActionStatus status = PromoteActionStatus.UnknowError;

            // The full promotion is read through PromoteDataProvider, not the manager provider,
            // before it is passed to the delete call and used for the log.
            PromoteSalesInfo promote = PromoteDataProvider.Instance().GetPromote(activityId);

            status = PromoteManagerDataProvider.Instance().CreateUpdateDeletePromote(promote, DataProviderAction.Delete);
            if (status == PromoteActionStatus.Success)
            {
                PromoteProcessor.ClearCache();
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeletePromote"), promote.ActivityId));
            }

            // The status enum is reduced to a bool, so callers cannot tell which failure happened.
            return status == PromoteActionStatus.Success;
        }

        /// <summary>
        /// 添加促销赠品
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Edit)]
        public static PromoteSalesGiftActionStatus CreatePromoteSalesGift(PromoteSalesGiftInfo promoteSalesGift)
        {
            if (promoteSalesGift == null)
            {
                return PromoteSalesGiftActionStatus.UnknowError;
            }

            // The privilege check runs after the null guard but before the duplicate lookup.
            Roles.CheckPrivilege();

            PromoteSalesGiftActionStatus status = PromoteSalesGiftActionStatus.UnknowError;

            // A gift already attached to the activity returns DuplicateGift without calling the
            // provider, so no second row and no log entry are written.
            if (Sales.PromoteSaleGiftsExists(promoteSalesGift))
            {
                return PromoteSalesGiftActionStatus.DuplicateGift;
            }

            // The gift provider method takes only Create or Delete. There is no update path for a
            // gift.
            status = PromoteManagerDataProvider.Instance().CreateDeletePromoteSalesGift(promoteSalesGift, DataProviderAction.Create);
            if (status == PromoteSalesGiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesAddGift"), promoteSalesGift.GiftId, promoteSalesGift.ActivityId));
            }

            return status;
        }

        /// <summary>
        /// 删除活动赠品
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Edit)]
        public static PromoteSalesGiftActionStatus DeletePromoteSalesGift(PromoteSalesGiftInfo promoteSalesGift)
        {
            if (promoteSalesGift == null)
            {
                return PromoteSalesGiftActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PromoteSalesGiftActionStatus status = PromoteSalesGiftActionStatus.UnknowError;

            // Deleting a gift has no existence check; the provider's status decides whether a log
            // entry is written.
            status = PromoteManagerDataProvider.Instance().CreateDeletePromoteSalesGift(promoteSalesGift, DataProviderAction.Delete);
            if (status == PromoteSalesGiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesDeleteGift"), promoteSalesGift.ActivityId, promoteSalesGift.GiftId));
            }

            return status;

        }

        /// <summary>
        /// 获取促销涉及的商品
        /// </summary>
        public static RecordTable GetPromotProducts(PromoteSalesProductQuery query)
        {
            // Read-only pass-through: no privilege check and no log.
            return PromoteManagerDataProvider.Instance().GetPromotProducts(query);
        }

        /// <summary>
        /// 设置促销涉及商品的类型
        /// </summary>
        public static int SetPromotProductType(int activityId, PromoteSalesProductType type)
        {
            // Passes the provider's result back directly without writing a log entry.
            return PromoteManagerDataProvider.Instance().SetPromotProductType(activityId, type);
        }

        /// <summary>
        /// 保存促销涉及的商品
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Edit)]
        public static PromoteSalesProductActionStatus CreatePromoteSalesProduct(PromoteSalesProductInfo promoteSalesProduct)
        {
            if (promoteSalesProduct == null)
            {
                return PromoteSalesProductActionStatus.UnknowError;
            }

            // The privilege check runs before the duplicate lookup, so an unauthorised caller does
            // not reach the product lookup.
            Roles.CheckPrivilege();

            PromoteSalesProductActionStatus status = PromoteSalesProductActionStatus.UnknowError;

            // A product already linked to the activity returns DuplicateProduct and skips the
            // provider insert.
            if (Sales.PromoteSalesProductExists(promoteSalesProduct))
            {
                return PromoteSalesProductActionStatus.DuplicateProduct;
            }

            status = PromoteManagerDataProvider.Instance().CreateDeletePromoteSalesProduct(promoteSalesProduct, DataProviderAction.Create);

            if (status == PromoteSalesProductActionStatus.Success)
            {
                // The product type is written to the log as "In" for PromoteSalesProductType.In
                // and as "Out" for any other value.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesProductAdd"), promoteSalesProduct.ActivityId, promoteSalesProduct.ProductId, ((promoteSalesProduct.ProductType == PromoteSalesProductType.In) ? "In" : "Out")));
            }

            return status;
        }

        /// <summary>
        /// 删除促销涉及的商品
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Promotion, ResourceOperation.Edit)]
        public static PromoteSalesProductActionStatus DeletePromoteSalesProduct(PromoteSalesProductInfo promoteSalesProduct)
        {
            if (promoteSalesProduct == null)
            {
                return PromoteSalesProductActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PromoteSalesProductActionStatus status = PromoteSalesProductActionStatus.UnknowError;

            status = PromoteManagerDataProvider.Instance().CreateDeletePromoteSalesProduct(promoteSalesProduct, DataProviderAction.Delete);

            if (status == PromoteSalesProductActionStatus.Success)
            {
                // The delete log uses the same arguments and the same In/Out mapping as the add
                // log.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_PromoteSalesProductDelete"), promoteSalesProduct.ActivityId, promoteSalesProduct.ProductId, ((promoteSalesProduct.ProductType == PromoteSalesProductType.In) ? "In" : "Out")));
            }

            return status;
        }

        #endregion

        #region 优惠券管理

        #region 优惠券表

        /// <summary>
        /// 获取进行中优惠券
        /// </summary>
        public static DataTable GetEngagedCoupons(CouponsQuery query, out int totalCoupons)
        {
            // The three coupon lists use one provider method. CouponType Engated, OverDue and New
            // select which set is returned, and the total count comes back through the out
            // parameter.
            return PromoteManagerDataProvider.Instance().GetCoupons(query,CouponType.Engated,out totalCoupons);
        }

        /// <summary>
        /// 获取过期优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.View)]
        public static DataTable GetOverdueCoupons(CouponsQuery query, out int totalCoupons)
        {
            return PromoteManagerDataProvider.Instance().GetCoupons(query,CouponType.OverDue,out totalCoupons);
        }

        /// <summary>
        /// 获取新建优惠券
        /// </summary>
        public static DataTable GetNewCoupons(CouponsQuery query, out int totalCoupons)
        {
            return PromoteManagerDataProvider.Instance().GetCoupons(query, CouponType.New, out totalCoupons);
        }

        /// <summary>
        /// 新建优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.Add)]
        public static CouponActionStatus CreateCoupon(CouponInfo coupon)
        {
            if (coupon == null)
            {
                return CouponActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            CouponActionStatus status = CouponActionStatus.UnknowError;

            // Coupons have separate create and update provider methods instead of the shared
            // action-based call used for templates and promotions.
            status = PromoteManagerDataProvider.Instance().CreateCoupon(coupon);
            if (status == CouponActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCoupon"), coupon.Name));
            }

            return status;
        }

        /// <summary>
        /// 修改优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.Edit)]
        public static CouponActionStatus UpdateCoupon(CouponInfo coupon)
        {
            if (coupon == null)
            {
                return CouponActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            CouponActionStatus status = CouponActionStatus.UnknowError;

            status = PromoteManagerDataProvider.Instance().UpdateCoupon(coupon);
            if (status == CouponActionStatus.Success)
            {
                // The update log records CouponId, not the coupon name.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateCoupon"), coupon.CouponId));
            }

            return status;
        }

        /// <summary>
        /// 删除优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.Delete)]
        public static bool DeleteCoupon(int couponId)
        {
            Roles.CheckPrivilege();

            bool status = false;

            // The provider returns a bool directly, so there is no status code to translate and a
            // log entry is written only for true.
            status = PromoteManagerDataProvider.Instance().DeleteCoupon(couponId);
            if (status == true)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCoupon"), couponId));
            }

            return status;
        }

        /// <summary>
        /// 批量删除优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.Delete)]
        public static int DeleteCoupons(string couponId)
        {
            Roles.CheckPrivilege();

            // The provider gets the string exactly as passed and returns a count.
            int status = PromoteManagerDataProvider.Instance().DeleteCoupons(couponId);
            // This log entry is written after the provider call whatever count it returned,
            // including zero, and it records the raw id string.
            EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCoupons"), couponId));

            return status;
        }

        /// <summary>
        /// 发送优惠券
        /// </summary>
        [PrivilegeCheckAttribute(Resource.CouponManager, ResourceOperation.SendCoupon)]
        public static IList<string> SendClaimCodes(int couponId, IList<CouponItemInfo> couponItems)
        {
            // Here the privilege check runs before the null guard, so it is reached even when
            // couponItems is null.
            Roles.CheckPrivilege();

            // A null item list returns null, while a coupon that cannot be found returns an empty
            // list. Callers can tell these two outcomes apart.
            if (couponItems == null)
            {
                return null;
            }

            IList<string> claimCodes = new List<string>();

            // The coupon details are loaded once and reused for every mail, giving each mail the
            // same description and coupon object.
            CouponInfo couponInfo = Sales.GetCouponDetails(couponId);
            if (couponInfo == null)
            {
                return claimCodes;
            }

            // The provider is asked for one claim code per item, in the order of couponItems. The
            // returned list keeps that order for the codes that pass the check below.
            foreach (CouponItemInfo couponItem in couponItems)
            {
                string claimCode = PromoteManagerDataProvider.Instance().SendClaimCodes(couponId, couponItem);
                // A code is mailed and returned only if it is non-empty and the site has an admin
                // email address set. Otherwise no mail is queued and the code is left out of the
                // result, although SendClaimCodes was already called for that item.
                if (!string.IsNullOrEmpty(claimCode) && !string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress))
                {
                    MailMessage message;
                    // An item with a UserId is mailed at that user's account address, found
                    // through Users.GetUser; an item without one uses its own EmailAddress.
                    if (couponItem.UserId != null)
                    {
                        User user = Users.GetUser(couponItem.UserId.Value, false);
                         message = BizEmails.Coupon("SendCoupon", user.Email, couponInfo.Description, couponInfo, claimCode);
                       
                    }
                    else
                    {
                         message = BizEmails.Coupon("SendCoupon", couponItem.EmailAddress, couponInfo.Description, couponInfo, claimCode);                      
                    }
                    // The message is handed to Emails.EnqueuEmail first, and the code is added to
                    // the result only after that.
                    Emails.EnqueuEmail(message);
                    claimCodes.Add(claimCode);
                }
            }
            return claimCodes;
        }

        /// <summary>
        /// 获取会员ID列表
        /// </summary>
        public static IList<int> GetMemberId(MemberQuery query)
        {

            // Returns the provider's list of member ids for the query without changing it.
            return PromoteManagerDataProvider.Instance().GetMemberId(query);
        }

        /// <summary>
        /// 获取代理商ID列表
        /// </summary>
        public static IList<int> GetAgentId(AgentQuery query)
        {
            return PromoteManagerDataProvider.Instance().GetAgentId(query);
        }

        #endregion

        #endregion

        #endregion

        #region 支付方式
        /// <summary>
        /// 支付方式下移
        /// </summary>
        public static void DescPaymentMode(int modeId)
        {
            // Moving a payment mode down or up uses one provider sort method with SortAction.Desc
            // or SortAction.ASC. Neither direction checks privilege or writes a log entry.
            SalesManagerDataProvider.Instance().SortPaymentMode(modeId, SortAction.Desc);
        }

        /// <summary>
        /// 支付方式上移
        /// </summary>
        public static void AscPaymentMode(int modeId)
        {
            SalesManagerDataProvider.Instance().SortPaymentMode(modeId, SortAction.ASC);
        }

        /// <summary>
        /// 添加支付方式
        /// </summary>
        /// <param name="paymentMode">支付方式信息</param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.PurchaseSettings, ResourceOperation.Add)]
        public static PaymentModeActionStatus CreatePaymentMode(PaymentModeInfo paymentMode)
        {
            // A null payment mode returns UnknowError before the privilege check and before
            // encryption.
            if (paymentMode == null)
            {
                return PaymentModeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;

            // Encrypts the caller's object in place, so after this call its key, password and
            // partner fields hold ciphertext. Saving the same instance again would encrypt those
            // values a second time.
            EncryptPaymentMode(paymentMode);
            status = SalesManagerDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Create);
            if (status == PaymentModeActionStatus.Success)
            {
                // The gateway's display name is looked up in the "Resources" file under
                // "IDS_PayInterface_" followed by the Gateway value. A gateway value G gives the
                // key IDS_PayInterface_G.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreatePaymentMode"), paymentMode.Name, (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PayInterface_" + paymentMode.Gateway)));
            }

            return status;
        }

        /// <summary>
        /// 更新支付方式
        /// </summary>
        /// <param name="paymentMode">支付方式信息</param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.PurchaseSettings, ResourceOperation.Edit)]
        public static PaymentModeActionStatus UpdatePaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return PaymentModeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;

            // Update encrypts before saving, as create does. Callers should pass plain values, for
            // example from a fresh GetPaymentMode result, not values they already encrypted.
            EncryptPaymentMode(paymentMode);
            status = SalesManagerDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Update);
            if (status == PaymentModeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdatePaymentMode"), paymentMode.ModeId));
            }

            return status;
        }

        /// <summary>
        /// 删除支付方式
        /// </summary>
        /// <param name="modeId">支付方式ID</param>
        /// <returns></returns>
        [PrivilegeCheckAttribute(Resource.PurchaseSettings, ResourceOperation.Delete)]
        public static bool DeletePaymentMode(int modeId)
        {
            Roles.CheckPrivilege();

            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
            // Deletion sends a new object with only ModeId set; every other field keeps its
            // default value.
            PaymentModeInfo paymentMode = new PaymentModeInfo();
            paymentMode.ModeId = modeId;
            status = SalesManagerDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Delete);
            if (status == PaymentModeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeletePaymentMode"), paymentMode.ModeId));
            }

            // The status is reduced to a bool for the caller.
            return (status == PaymentModeActionStatus.Success);
        }

        /// <summary>
        /// 获取支付方式列表
        /// </summary>
        public static IList<PaymentModeInfo> GetPaymentModes()
        {
            // Access is enforced with an IsManager test that throws AccessDeniedException, not
            // with Roles.CheckPrivilege.
            if (!HiContext.Current.User.IsManager)
            {
                throw new AccessDeniedException();
            }

            // This list is returned as stored, without DecryptPaymentMode, so its secret fields
            // keep the form they were saved in.
            return SalesDataProvider.Instance().GetPaymentModes();
        }

        /// <summary>
        /// 获取指定编号的支付方式
        /// </summary>
        public static PaymentModeInfo GetPaymentMode(int modeId)
        {
            // A single mode is read through SalesManagerDataProvider, whereas the list above comes
            // from SalesDataProvider.
            PaymentModeInfo paymentMode = SalesManagerDataProvider.Instance().GetPaymentMode(modeId);

            // Decryption turns the stored secrets back into plain values. A null from the provider
            // passes through, because DecryptPaymentMode returns early on null.
            DecryptPaymentMode(paymentMode);

            return paymentMode;
        }

        /// <summary>
        /// Encrypts SecretKey, SecondKey, Password and Partner each on its own. A null or empty
        /// field is left unchanged, so an unset key stays empty and does not become ciphertext.
        /// </summary>
        internal static void EncryptPaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(paymentMode.SecretKey))
            {
                paymentMode.SecretKey = Cryptographer.EncryptSymmetric(paymentMode.SecretKey);
            }
            if (!string.IsNullOrEmpty(paymentMode.SecondKey))
            {
                paymentMode.SecondKey = Cryptographer.EncryptSymmetric(paymentMode.SecondKey);
            }
            if (!string.IsNullOrEmpty(paymentMode.Password))
            {
                paymentMode.Password = Cryptographer.EncryptSymmetric(paymentMode.Password);
            }
            if (!string.IsNullOrEmpty(paymentMode.Partner))
            {
                paymentMode.Partner = Cryptographer.EncryptSymmetric(paymentMode.Partner);
            }
        }

        /// <summary>
        /// Mirrors EncryptPaymentMode over the same four fields with the same empty-value rule, so
        /// values saved by create or update come back readable through GetPaymentMode.
        /// </summary>
        internal static void DecryptPaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(paymentMode.SecretKey))
            {
                paymentMode.SecretKey = Cryptographer.DecryptSymmetric(paymentMode.SecretKey);
            }
            if (!string.IsNullOrEmpty(paymentMode.SecondKey))
            {
                paymentMode.SecondKey = Cryptographer.DecryptSymmetric(paymentMode.SecondKey);
            }

            if (!string.IsNullOrEmpty(paymentMode.Password))
            {
                paymentMode.Password = Cryptographer.DecryptSymmetric(paymentMode.Password);
            }

            if (!string.IsNullOrEmpty(paymentMode.Partner))
            {
                paymentMode.Partner = Cryptographer.DecryptSymmetric(paymentMode.Partner);
            }
        }

        #endregion

        #region 配送方式

        #region 省市区管理
        /// <summary>
        /// 获取指定父节点的区域列表
        /// </summary>
        public static RecordTable GetSubRegions(int parentId, Pagination pagin)
        {
            // Returns one page of regions under the parent, using the given Pagination, as the
            // provider returns it.
            return SalesManagerDataProvider.Instance().GetSubRegions(parentId, pagin);
        }

        /// <summary>
        /// 检查某个地区是否正在被收货地址使用
        /// </summary>
        public static bool ShippingAddressRegionExitis(int userId, int regionId)
        {
            return SalesManagerDataProvider.Instance().ShippingAddressRegionExitis(userId, regionId);
        }

        /// <summary>
        /// 创建指定父节点的区域信息
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Address, ResourceOperation.Add)]
        public static RegionsActionStatus CreateRegion(RegionsInfo regions)
        {
            // For regions the privilege check comes before the null guard, the reverse of the
            // price template and promotion methods.
            Roles.CheckPrivilege();

            if (regions == null)
            {
                return RegionsActionStatus.UnknowError;
            }

            RegionsActionStatus status = RegionsActionStatus.UnknowError;

            status = SalesManagerDataProvider.Instance().CreateUpdateDeleteRegion(regions, DataProviderAction.Create);
            if (status == RegionsActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateRegions"), regions.RegionName));
            }
            return status;
        }

        /// <summary>
        /// 更新指定区域信息
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Address, ResourceOperation.Edit)]
        public static RegionsActionStatus UpdateRegion(RegionsInfo regions)
        {
            // Same order as create: privilege check first, then the null guard.
            Roles.CheckPrivilege();

            if (regions == null)
            {
                return RegionsActionStatus.UnknowError;
            }

            RegionsActionStatus status = RegionsActionStatus.UnknowError;

            status = SalesManagerDataProvider.Instance().CreateUpdateDeleteRegion(regions, DataProviderAction.Update);
            if (status == RegionsActionStatus.Success)
            {
                // The update log records the region name, not its id.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateRegions"), regions.RegionName));
            }
            return status;
        }

        /// <summary>
        /// 删除指定区域
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Address, ResourceOperation.Delete)]
        public static RegionsActionStatus DeleteRegion(int regionId)
        {
            Roles.CheckPrivilege();

            RegionsActionStatus status = RegionsActionStatus.UnknowError;

            // The region used for deletion is built from the id alone; the other constructor
            // arguments are null and int.MinValue.
            RegionsInfo regions = new RegionsInfo(regionId, null, int.MinValue, int.MinValue);

            status = SalesManagerDataProvider.Instance().CreateUpdateDeleteRegion(regions, DataProviderAction.Delete);
            if (status == RegionsActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteRegions"), regionId));
            }
            return status;
        }

        /// <summary>
        /// 获取主省区域列表
        /// </summary>
        public static RecordTable GetMainRegions(Pagination pagin)
        {
            return SalesManagerDataProvider.Instance().GetMainRegions(pagin);
        }

        /// <summary>
        /// 区域升序
        /// </summary>
        public static void ASCRegionsDisplaySequence(int regionId)
        {
            // Moving a region up or down goes through one provider method, with SortAction.ASC or
            // SortAction.Desc deciding the direction.
            SalesManagerDataProvider.Instance().UpdateRegionsDisplaySequence(regionId, SortAction.ASC);
        }

        /// <summary>
        /// 区域降序
        /// </summary>
        public static void DESCRegionDisplaySequence(int regionId)
        {
            SalesManagerDataProvider.Instance().UpdateRegionsDisplaySequence(regionId, SortAction.Desc);
        }

        /// <summary>
        /// 批量删除区域
        /// </summary>
        [PrivilegeCheckAttribute(Resource.Address, ResourceOperation.Delete)]
        public static int DeleteRegions(IList<int> lstRegionsId)
        {
            Roles.CheckPrivilege();

            int intCount = 0;
            // Holds only the ids that pass the check below; the rest are dropped with no error
            // reported.
            IList<int> lstCanDelRegionsID = new List<int>();  //可删除的地区的ID集合
            string strRegionsId = string.Empty;
            foreach (int regionId in lstRegionsId)
            {
                // A region is deleted only when Sales.GetRegions for its id returns no entries.
                // Any id that still returns entries is skipped.
                if (Sales.GetRegions(regionId).Count <= 0)
                {
                    lstCanDelRegionsID.Add(regionId);
                    // Each kept id is added with a leading comma, so ids 5 and 9 give the log
                    // string ",5,9".
                    strRegionsId = strRegionsId + "," + regionId.ToString();
                }
            }

            // Only the filtered ids reach the provider. If every id was skipped, it is called with
            // an empty list.
            intCount = SalesManagerDataProvider.Instance().DeleteRegions(lstCanDelRegionsID);

            // The log is written for any positive count, even when fewer regions were removed than
            // were asked for. The returned count is the only sign of skipped ids.
            if (intCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteRegions"), strRegionsId));
            }
            return intCount;

        }
        #endregion

        #endregion

        #region 投票管理
        ///<summary>
        ///获取所有调查列表
        ///</summary>
        ///<param name="voteQuery">查询实体类</param>
        ///<param name="totalVote">获取总记录数</param>
        public static DataSet GetVotes(VoteQuery voteQuery, out int totalVote)
        {
            return SalesManagerDataProvider.Instance().GetVotes(voteQuery, out totalVote);
        }

        ///<summary>
        ///调查归档操作
        ///</summary>
        ///<param name="voteId">调查Id</param>
        public static int SetVoteIsBackup(long voteId)
        {
            // Returns the provider's integer result for the archive request unchanged.
            return SalesManagerDataProvider.Instance().SetVoteIsBackup(voteId);
        }


        ///<summary>
        ///创建调查
        ///</summary>
        ///<param name="vote">调查实体类</param>
        public static int CreateVote(VoteInfo vote)
        {
            // Stays 0 when the vote row is not created, and then no items are written.
            int status = 0;
            long voteId = SalesManagerDataProvider.Instance().CreateVote(vote);
            // A positive id means the vote was stored; it adds 1 to the result and becomes the
            // parent id for every item.
            if (voteId > 0)
            {
                status = 1;
                // With null VoteItems the vote alone is saved and the method returns 1.
                if (vote.VoteItems != null)
                {
                    foreach (VoteItemInfo voteItem in vote.VoteItems)
                    {
                        // Each of the caller's item objects is changed in place: it gets the new
                        // vote id and its count is reset to 0 before insertion.
                        voteItem.VoteId = voteId;
                        voteItem.ItemCount = 0;
                        // The item inserts add their results to the total. A vote with three items
                        // that each return 1 gives 1 + 3 = 4.
                        status += SalesManagerDataProvider.Instance().CreateVoteItem(voteItem);
                    }
                }

            }
            return status;
        }

        ///<summary>
        ///修改调查
        ///</summary>
        ///<param name="vote">调查实体类</param>
        public static int UpdateVote(VoteInfo vote)
        {
            // Vote and vote-item edits below return the provider's integer unchanged and write no
            // log entry.
            return SalesManagerDataProvider.Instance().UpdateVote(vote);
        }

        ///<summary>
        ///删除调查
        ///</summary>
        ///<param name="voteId">调查Id</param>
        public static int DeleteVote(long voteId)
        {
            return SalesManagerDataProvider.Instance().DeleteVote(voteId);
        }

        ///<summary>
        ///创建投票选项
        ///</summary>
        ///<param name="voteItem">投票选项实体类</param>
        public static int CreateVoteItem(VoteItemInfo voteItem)
        {
            return SalesManagerDataProvider.Instance().CreateVoteItem(voteItem);
        }

        ///<summary>
        ///修改投票选项
        ///</summary>
        ///<param name="voteItem">投票选项实体类</param>
        public static int UpdateVoteItem(VoteItemInfo voteItem)
        {
            return SalesManagerDataProvider.Instance().UpdateVoteItem(voteItem);
        }

        ///<summary>
        ///删除投票选项
        ///</summary>
        ///<param name="voteItemId">投票选项Id</param>
        public static int DeleteVoteItem(long voteItemId)
        {
            return SalesManagerDataProvider.Instance().DeleteVoteItem(voteItemId);
        }
        #endregion

        #region 广告管理
        /// <summary>
        ///  获取广告位列表
        /// </summary>
        /// <returns></returns>
        public static IList<AdvPositionInfo> GetAdvPositions()
        {
            // Returns the provider's list of advertisement positions directly.
            return SalesManagerDataProvider.Instance().GetAdvPositions();
        }

        /// <summary>
        /// 修改广告位
        /// </summary>
        /// <param name="advPosition">广告位实体类</param>
        public static int UpdateAdvPosition(AdvPositionInfo advPosition)
        {
            return SalesManagerDataProvider.Instance().UpdateAdvPosition(advPosition);
        }

        ///<summary>
        ///创建广告
        ///</summary>
        ///<param name="advertisement">广告实体类</param>
        public static int CreateAdvertisement(AdvertisementInfo advertisement)
        {
            return SalesManagerDataProvider.Instance().CreateAdvertisement(advertisement);
        }

        ///<summary>
        ///修改广告
        ///</summary>
        ///<param name="advertisement">广告实体类</param>
        public static int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            return SalesManagerDataProvider.Instance().UpdateAdvertisement(advertisement);
        }

        ///<summary>
        ///删除广告
        ///</summary>
        ///<param name="advertisementId">广告Id</param>
        public static int DeleteAdvertisement(long advertisementId)
        {
            // The advertisement is read before deletion so that its ImageUrl is still known once
            // the row is gone.
            AdvertisementInfo advertisementInfo = SalesDataProvider.Instance().GetAdvertisementById(advertisementId);
            int status = SalesManagerDataProvider.Instance().DeleteAdvertisement(advertisementId);
            // The image file is deleted only after the row delete reported at least one row.
            if (status > 0)
            {
                // Any exception while deleting the image is swallowed, including one from a record
                // that was not found, so the returned status reflects only the row delete.
                try
                {
                    HiUploader.DeleteImage(advertisementInfo.ImageUrl);
                }
                catch { }
            }
            return status;
        }
        #endregion

        #region 友情链接
        /// <summary>
        /// 获取所有友情链接
        /// </summary>
        /// <returns></returns>
        public static IList<FriendlyLinksInfo> GetFriendlyLinks()
        {
            // The link reads below are pass-throughs with no privilege check.
            return SalesManagerDataProvider.Instance().GetFriendlyLinks();
        }

        /// <summary>
        ///获取友情链接
        /// </summary>
        /// <param name="linkId">友情链接Id</param>
        public static FriendlyLinksInfo GetFriendlyLink(int linkId)
        {
            return SalesManagerDataProvider.Instance().GetFriendlyLink(linkId);
        }

        ///<summary>
        ///修改友情链接
        ///</summary>
        ///<param name="friendlyLink">友情链接实体类</param>
        [PrivilegeCheckAttribute(Resource.LinkSettings, ResourceOperation.Edit)]
        public static FriendlyLinksActionStatus UpdateFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            // The privilege check comes before the null guard, so it runs even for a null link.
            Roles.CheckPrivilege();

            if (friendlyLink == null)
            {
                return FriendlyLinksActionStatus.UnknowError;
            }

            FriendlyLinksActionStatus status = FriendlyLinksActionStatus.UnknowError;

            status = SalesManagerDataProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Update);
            if (status == FriendlyLinksActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateFriendlyLink"), friendlyLink.LinkId));
            }
            return status;
        }

        ///<summary>
        ///删除友情链接
        ///</summary>
        ///<param name="linkId">友情链接Id</param>
        [PrivilegeCheckAttribute(Resource.LinkSettings, ResourceOperation.Delete)]
        public static int FriendlyLinkDelete(int linkId)
        {
            Roles.CheckPrivilege();

            int status = 0;

            // Deletion uses its own provider method that returns a row count, and the log is
            // written only for a positive count.
            status = SalesManagerDataProvider.Instance().FriendlyLinkDelete(linkId);
            if (status > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteFriendlyLink"), linkId));
            }
            return status;
        }

        ///<summary>
        ///创建友情链接
        ///</summary>
        ///<param name="friendlyLink">友情链接实体类</param>
        [PrivilegeCheckAttribute(Resource.LinkSettings, ResourceOperation.Add)]
        public static FriendlyLinksActionStatus CreateFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            // Same order as update: privilege check first, then the null guard.
            Roles.CheckPrivilege();

            if (friendlyLink == null)
            {
                return FriendlyLinksActionStatus.UnknowError;
            }

            FriendlyLinksActionStatus status = FriendlyLinksActionStatus.UnknowError;

            status = SalesManagerDataProvider.Instance().CreateUpdateDeleteFriendlyLink(friendlyLink, DataProviderAction.Create);
            if (status == FriendlyLinksActionStatus.Success)
            {
                // The create log records the link's ImageUrl instead of an id.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateFriendlyLink"), friendlyLink.ImageUrl));

            }

            return status;
        }

        /// <summary>
        /// 友情链接上移
        /// </summary>
        public static void ASCFriendlyLinkDisplaySequence(int linkId)
        {
            // Moving a link up or down uses one provider method, with SortAction.ASC or
            // SortAction.Desc. Neither direction writes a log entry.
            SalesManagerDataProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.ASC);
        }

        /// <summary>
        /// 友情链接 下移
        /// </summary>
        public static void DESCFriendlyLinkDisplaySequence(int linkId)
        {
            SalesManagerDataProvider.Instance().UpdateFriendlyLinkDisplaySequence(linkId, SortAction.Desc);
        }
        #endregion

        #region 销售统计
        ///<summary>
        ///商品销售统计
        ///</summary>
        ///<param name="productSale">商品销售统计查询实体类</param>
        ///<param name="totalProductSales">获取总记录数</param>
        public static DataTable GetProductSales(SaleStatisticsQuery productSale, ref int totalProductSales)
        {
            // A null query sets the total to 0 and returns null instead of a table.
            if (productSale == null)
            {
                totalProductSales = 0;
                return null;
            }

            // The ref parameter is passed on as an out argument, so the provider overwrites
            // whatever value the caller put in it.
            return SalesManagerDataProvider.Instance().GetProductSales(productSale,out totalProductSales);
        }

        /// <summary>
        /// 用户统计
        /// </summary>
        /// <param name="page">分页信息</param>
        /// <param name="totalProductSaleVisits">获取总记录数</param>
        public static IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalProductSaleVisits)
        {
            // A null Pagination returns null with a total of 0 and does not call the provider.
            if (page == null)
            {
                totalProductSaleVisits = 0;
                return null;
            }

            return SalesManagerDataProvider.Instance().GetUserStatistics(page, out totalProductSaleVisits);
        }

        ///<summary>
        ///用户排行
        ///</summary>
        ///<param name="userOrder">用户排行查询实体类</param>
        ///<param name="totalUserOrders">获取总记录数</param>
        public static DataTable GetUserOrders(SaleStatisticsQuery userOrder, out int totalUserOrders)
        {
            // The null query case returns null and 0, as in the product sales overload.
            if (userOrder == null)
            {
                totalUserOrders = 0;
                return null;
            }

            return SalesManagerDataProvider.Instance().GetUserOrders(userOrder, out totalUserOrders);
        }

        ///<summary>
        ///首页销售统计数据
        ///</summary>
        public static StatisticsInfo GetStatistics()
        {
            // The statistics methods below pass their arguments to SalesManagerDataProvider and
            // return its result as-is.
            return SalesManagerDataProvider.Instance().GetStatistics();
        }

        ///<summary>
        ///获取一周的销售数据
        ///</summary>
        public static DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType)
        {
            return SalesManagerDataProvider.Instance().GetWeekSaleTota(saleStatisticsType);
        }

        ///<summary>
        ///获取一月的销售统计数据
        ///</summary>
        public static DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // The overload with year and month returns a table for the month; the overload below,
            // which also takes a day, returns one decimal total for that day.
            return SalesManagerDataProvider.Instance().GetDaySaleTotal(year, month, saleStatisticsType);
        }

        /// <summary>
        /// 获取日销售统计数值
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="saleStatisticsType"></param>
        /// <returns></returns>
        public static decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType)
        {
            return SalesManagerDataProvider.Instance().GetDaySaleTotal(year, month, day, saleStatisticsType);
        }

        /// <summary>
        /// 获取月销售统计数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // The overload with year and month returns one decimal total; the overload with only a
            // year returns a table for the year.
            return SalesManagerDataProvider.Instance().GetMonthSaleTotal(year, month, saleStatisticsType);
        }

        /// <summary>
        /// 获取年销售统计数据
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            return SalesManagerDataProvider.Instance().GetMonthSaleTotal(year, saleStatisticsType);
        }

        /// <summary>
        /// 获取年销售总额
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            // Returns the provider's single decimal total for the year and sale statistics type.
            return SalesManagerDataProvider.Instance().GetYearSaleTotal(year, saleStatisticsType);
        }

        /// <summary>
        /// 获取指定年份每月添加的用户统计数据
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static DataTable GetMonthUserAdd(int year)
        {
            return SalesManagerDataProvider.Instance().GetMonthUserAdd(year);
        }
        #endregion

        #region 在线客服管理
        /// <summary>
        ///  获取在线客服信息
        /// </summary>
        public static OnlineServiceInfo GetOnlineServiceItemById(long serviceId)
        {
            return SalesManagerDataProvider.Instance().GetOnlineServiceItemById(serviceId);
        }

        /// <summary>
        /// 得到在线客服列表
        /// </summary>
        public static IList<OnlineServiceInfo> GetOnlineServiceItemList()
        {
            return SalesManagerDataProvider.Instance().GetOnlineServiceItemList();
        }

        /// <summary>
        /// 在线客服修改
        /// </summary>
        /// <param name="onlineServiceItem"></param>
        /// <returns></returns>
        public static int UpdateOnlineServiceItem(OnlineServiceInfo onlineServiceItem)
        {
            // Create, update and delete of online service items share one provider method chosen
            // by DataProviderAction. They have no null guard, no privilege check and no log entry.
            return SalesManagerDataProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineServiceItem, DataProviderAction.Update);
        }

        /// <summary>
        /// 在线客服删除
        /// </summary>
        /// <param name="onlineServiceItem"></param>
        /// <returns></returns>
        public static int DeleteOnlineServiceItem(OnlineServiceInfo onlineServiceItem)
        {
            return SalesManagerDataProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineServiceItem, DataProviderAction.Delete);
        }


        /// <summary>
        /// 添加在线客服
        /// </summary>
        /// <param name="onlineServiceItem"></param>
        /// <returns></returns>
        public static int AddOnlineServiceItem(OnlineServiceInfo onlineServiceItem)
        {
            return SalesManagerDataProvider.Instance().CreateUpdateDeleteOnlineServiceItem(onlineServiceItem, DataProviderAction.Create);
        }


        /// <summary>
        /// 客服显示顺序上升
        /// </summary>
        /// <param name="serviceId"></param>
        public static void ASCOnlineServiceItemDisplaySequence(long serviceId)
        {
            // Moving an online service item up or down uses one provider method with
            // SortAction.ASC or SortAction.Desc.
            SalesManagerDataProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.ASC);
        }

        /// <summary>
        /// 客服显示顺序下降
        /// </summary>
        /// <param name="serviceId"></param>
        public static void DESCOnlineServiceItemDisplaySequence(long serviceId)
        {
            SalesManagerDataProvider.Instance().UpdateOnlineServiceItemDisplaySequence(serviceId, SortAction.Desc);
        }
        #endregion
    }
}
