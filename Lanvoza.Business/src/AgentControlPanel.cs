/*
 * Lets the signed-in regional dealer manage its own price templates, member ranks, members,
 * balance transfers and proxy orders through static calls to data provider singletons. Ownership
 * comes from HiContext.Current.User: the create, list and attach calls stamp or filter by that
 * user's id, so they need a request context with a signed-in user. Update, delete and
 * price-setting calls pass the given records or ids to the provider unchanged. Results come back
 * as status enums that start at UnknowError and change only when the provider reports success.
 * AddBalance is the one method that opens its own connection and transaction, so that its two
 * ledger rows are written together.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using Lanvoza.Messages;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Lanvoza.SystemServices;


namespace Lanvoza.Business
{
    /// <summary>
    /// 地区经销商管理
    /// </summary>
    public sealed class AgentControlPanel
    {
        /// <summary>
        /// The constructor is private and every member is static, so the class is used only through
        /// its type name.
        /// </summary>
        private AgentControlPanel() { }
        /// <summary>
        /// 创建地区经销商价格版本
        /// </summary>
        /// <param name="priceTemplet">价格版本</param>
        /// <returns>PriceTempletActionStatus</returns>
        public static PriceTempletActionStatus AddPriceTemplet(PriceTempletInfo priceTemplet)
        {
            // A null template returns UnknowError before any provider call.
            if (priceTemplet == null)
            {
                return PriceTempletActionStatus.UnknowError;
            }

            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            // Marks the template as dealer-created and owned by the current user.
            // GetAgentPriceTemplets and GetPriceTemplets pass this same pair of values, so a
            // template created here shows up in those lists.
            priceTemplet.IsMemberCreated = true;
            int userId = HiContext.Current.User.UserId;
            priceTemplet.CreatorUserId = userId;

            // The shared create/update/delete provider call takes the action flag, and its status
            // is returned unchanged.
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Create);

            return status;
        }

        /// <summary>
        /// 修改地区经销商价格版本
        /// </summary>
        /// <param name="priceTemplet">价格版本</param>
        /// <returns>PriceTempletActionStatus</returns>
        public static PriceTempletActionStatus UpdatePriceTemplet(PriceTempletInfo priceTemplet)
        {
            // A null template returns UnknowError without a provider call.
            if (priceTemplet == null)
            {
                return PriceTempletActionStatus.UnknowError;
            }

            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;

            // Creator fields are not re-stamped on update, so the record's ownership values are
            // saved as the caller supplied them.
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Update);

            return status;
        }

        /// <summary>
        /// 删除指定的地区经销商价格版本
        /// </summary>
        /// <param name="templetId">价格版本Id</param>
        /// <returns>PriceTempletActionStatus</returns>
        public static PriceTempletActionStatus DeletePriceTemplet(int templetId)
        {
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            // The provider's delete path takes a full record rather than an id, so the template is
            // loaded by id first.
            PriceTempletInfo priceTemplet = SalesDataProvider.Instance().GetPriceTemplet(templetId);
            
            status = SalesDataProvider.Instance().CreateUpdateDeletePriceTemplet(priceTemplet, DataProviderAction.Delete);

            return status;
        }

        /// <summary>
        /// 批量删除地区经销商价格版本
        /// </summary>
        /// <param name="templetIdList">一组价格版本Id</param>
        /// <returns>PriceTempletActionStatus</returns>
        public static PriceTempletActionStatus DeletePriceTemplets(IList<int> templetIdList)
        {
            PriceTempletActionStatus status = PriceTempletActionStatus.UnknowError;
            int ret = 0;

            string priceTempletNames = string.Empty;
            // Appends each template's name in single quotes, so ids named A and B give 'A''B'.
            foreach (int templetId in templetIdList)
            {
                priceTempletNames += string.Format(CultureInfo.InvariantCulture, "'{0}'", SalesDataProvider.Instance().GetPriceTemplet(templetId).Name);
            }

            // Success requires the affected count to equal the number of ids. For example, 3 ids
            // with 2 rows deleted gives UnknowError even though those 2 rows are gone, and an
            // empty list gives 0 == 0, which is Success.
            ret = SalesDataProvider.Instance().DeletePriceTemplets(templetIdList);
            if (ret == templetIdList.Count)
            {
                status = PriceTempletActionStatus.Success;
            }
            else
            {
                status = PriceTempletActionStatus.UnknowError;
            }
            return status;
        }

        /// <summary>
        /// 获得地区经销商的价格模版
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>价格版本列表</returns>
        public static RecordTable GetAgentPriceTemplets(PriceTempletQuery query)
        {
            // Overwrites any owner filters the caller set, so the listing is limited to the
            // current dealer's own templates. The passed query object is changed in place.
            query.IsMemberCreated = true;
            query.CreatorUserId = HiContext.Current.User.UserId;
            return SalesDataProvider.Instance().GetPriceTemplets(query);
        }

        /// <summary>
        /// 获得全部地区经销商价格版本
        /// </summary>
        /// <returns>价格版本列表</returns>
        public static IList<PriceTempletInfo> GetPriceTemplets()
        {
            // Passes true and the current user id, the same pair AddPriceTemplet stamps on new
            // templates.
            return SalesDataProvider.Instance().GetPriceTemplets(true, HiContext.Current.User.UserId);
        }

        /// <summary>
        /// 保存产品价格项
        /// </summary>
        /// <param name="templetId">价格版本Id</param>
        /// <param name="templetPrices">价格列表</param>
        /// <returns>result</returns>
        public static int SaveProductTempletPriceSettings(int templetId, IList<ProductTempletPriceInfo> templetPrices)
        {
            // The int result comes straight from the provider, and its meaning is defined there.
            int ret = SalesDataProvider.Instance().SaveProductTempletPriceSettings(templetId, templetPrices);

            return ret;
        }

        /// <summary>
        /// 保存产品扩展价格项
        /// </summary>
        /// <param name="templetId">价格版本Id</param>
        /// <param name="templetPrices">价格列表</param>
        /// <returns>result</returns>
        public static int SaveLookupListTempletPriceSettings(int templetId, IList<ProductLookupListTempletPriceInfo> templetPrices)
        {
            // Passes the lookup-list prices for the template straight to the provider and returns
            // its result.
            int ret = SalesDataProvider.Instance().SaveLookupListTempletPriceSettings(templetId, templetPrices);

            return ret;
        }

        /// <summary>
        /// 保存产品会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="memberPrices">一组会员价格</param>
        /// <returns>result</returns>
        public static int SaveProductMemberPriceSettings(int rankId, IList<ProductMemberPriceInfo> memberPrices)
        {
            // Passes the rank's member prices straight to the provider and returns its result.
            int ret = SalesDataProvider.Instance().SaveProductMemberPriceSettings(rankId, memberPrices);

            return ret;
        }

        /// <summary>
        /// 保存产品扩展会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="memberPrices">一组会员价格</param>
        /// <returns>result</returns>
        public static int SaveLookupListMemberPriceSettings(int rankId, IList<ProductLookupListMemberPriceInfo> memberPrices)
        {
            // Passes the lookup-list member prices for the rank straight to the provider.
            return SalesDataProvider.Instance().SaveLookupListMemberPriceSettings(rankId, memberPrices);
        }
        
       
        /// <summary>
        /// 创建地区经销商会员等级
        /// </summary>
        /// <param name="memberRank">会员等级信息</param>
        /// <returns>MemberRankActionStatus</returns>
        public static MemberRankActionStatus CreateMemberRank(MemberRankInfo memberRank)
        {
            // A null rank returns UnknowError without a provider call.
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }
            
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;
            
            // Unlike AddPriceTemplet, no owner is stamped here, so the rank is created exactly as
            // supplied.
            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Create);
            return status;
        }

        /// <summary>
        /// 修改地区经销商会员等级信息
        /// </summary>
        /// <param name="memberRank">会员等级信息</param>
        /// <returns>MemberRankActionStatus</returns>
        public static MemberRankActionStatus UpdateMemberRank(MemberRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;

            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Update);
            return status;
        }

        /// <summary>
        /// 删除地区经销商会员等级
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <returns>MemberRankActionStatus</returns>
        public static MemberRankActionStatus DeleteMemberRank(int rankId)
        {
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;
            User user = HiContext.Current.User;
            // The rank is loaded before the checks. Deletion is refused while any member holds the
            // rank, and that check runs first, so a default rank that is in use reports
            // CantDeleteUsed, not CantDeleteDefault.
            MemberRankInfo memberRank = Member.GetMemberRank(rankId);
            if (MemberDataProvider.Instance().GetMemberCount(rankId) > 0)
            {
                return MemberRankActionStatus.CantDeleteUsed;
            }

            if (memberRank.IsDefault)
            {
                return MemberRankActionStatus.CantDeleteDefault;
            }
            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Delete);
            
            return status;
        }

        /// <summary>
        /// 批量删除会员等级
        /// </summary>
        /// <param name="listRankId">会员等级Id列表</param>
        /// <returns>删除的数量</returns>
        public static int DeleteMemberRanks(List<int> listRankId)
        {
            List<int> listDeleteRankId = new List<int>();
            string messageAddition = string.Empty;
            // Applies the same two rules as DeleteMemberRank to each id. Ids that fail either rule
            // are skipped without a status, so the returned count can be lower than the list
            // length. Each kept id is appended as ",id", so ids 4 and 7 give ",4,7".
            foreach (int rankId in listRankId)
            {
                MemberRankInfo mr = Member.GetMemberRank(rankId);
                if (MemberDataProvider.Instance().GetMemberCount(rankId) <= 0 && !mr.IsDefault)
                {
                    listDeleteRankId.Add(rankId);
                    messageAddition += "," + rankId.ToString();
                }
            }

            // When every id was filtered out, an empty list goes to the provider. The method
            // returns that provider call's result.
            int rd = MemberDataProvider.Instance().DeleteMemberRanks(listDeleteRankId);

            return rd;
        }

        /// <summary>
        /// 获得当前会员的默认会员等级
        /// </summary>
        /// <returns>会员等级Id</returns>
        public static int GetDefaultMemberRank()
        {
            // Returns the current dealer's default rank id, found with the same true-plus-user-id
            // pair the other dealer listings use.
            return MemberDataProvider.Instance().GetDefaultMemberRank(true, HiContext.Current.User.UserId);
        }

        /// <summary>
        /// 获得当前地区经销商的会员等级信息列表
        /// </summary>
        /// <returns>会员等级列表</returns>
        public static IList<MemberRankInfo> GetMemberRanks()
        {
            // Lists only the ranks tied to the current dealer, using the same filter pair.
            return MemberDataProvider.Instance().GetMemberRanks(true, HiContext.Current.User.UserId);
        }

        /// <summary>
        /// 获得地区经销商会员列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>地区经销商会员列表</returns>
        public static RecordSet<int, User> GetMembers(MemberQuery query)
        {
            // Forces ParentUserId to the current user, so only members attached to this dealer are
            // returned. SetParentUserId is what creates that link.
            query.ParentUserId = HiContext.Current.User.UserId;
            return MemberDataProvider.Instance().GetMembers(query);
        }

        /// <summary>
        /// 设置会员等级
        /// </summary>
        /// <param name="userId">会员Id</param>
        /// <param name="rankId">会员等级Id</param>
        /// <returns>如果更新成功返回true，否则返回false</returns>
        public static bool SetMemberRank(int userId, int rankId)
        {
            bool isSuccess = false;

            // The ids go to the provider as given, and this method does not check the member's
            // parent dealer.
            isSuccess = MemberDataProvider.Instance().SetMemberRank(userId, rankId);

            return isSuccess;
        }


        /// <summary>
        /// 设置会员的所属地区经销商
        /// </summary>
        /// <param name="userId">会员Id</param>
        /// <returns>如果更新成功返回true，否则返回false</returns>
        public static bool SetParentUserId(int userId)
        {
            User user = HiContext.Current.User;

            // Makes the current user the member's parent dealer, which makes the member appear in
            // GetMembers.
            return AgentDataProvider.Instance().SetParentUserId(userId, user.UserId);
        }

        /// <summary>
        /// 商家转账给会员（付款）
        /// </summary>
        /// <param name="balanceDetails">转账信息</param>
        /// <returns>如果转账成功则返回Success</returns>
        public static BalanceDetailsActionStatus AddBalance(BalanceDetailsInfo balanceDetails)
        {
            // A null request returns UnknownError (spelled differently from the other enums)
            // before any connection is opened.
            if (balanceDetails == null)
                return BalanceDetailsActionStatus.UnknownError;

            BalanceDetailsActionStatus status = BalanceDetailsActionStatus.UnknownError;

            HiConfiguration config = HiConfiguration.GetConfig();
            // The connection comes from the provider registered under "DataHelperProvider". Both
            // inserts below share its transaction, so the two ledger rows are written together or
            // not at all.
            Provider provider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection dbconnection = DataHelperProvider.Instance(provider).Database.CreateConnection())
            {
                dbconnection.Open();
                DbTransaction dbTran = dbconnection.BeginTransaction();
                try
                {
                              
                    AccountSummaryInfo agentAccount = null;

                    // Reads the payer's account summary so that the balance after payment can be
                    // computed.
                    if (balanceDetails.Payer != null)
                    {
                        agentAccount = Member.GetAccountSummary(balanceDetails.Payer.Value);
                    }                                     

                    decimal balance = 0;

                    // The new balance is the payer's amount minus Income: 500 minus 120 gives 380.
                    // When Income is null, balance stays 0.
                    if (balanceDetails.Income != null)
                    { 
                        balance = agentAccount.AccountAmount - balanceDetails.Income.Value;
                    }
                

                    // The balance is formatted with the invariant culture before hashing, so the
                    // decimal separator is '.' whatever the server locale.
                    string verifyCode = Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));

                    // Builds a second Payment row stamped with the current user id and the current
                    // UTC time. It carries the computed balance and its hash, plus payee, payer
                    // and remark copied from the caller's record.
                    BalanceDetailsInfo balanceDetailsL = new BalanceDetailsInfo(0L, HiContext.Current.User.UserId, DateTime.UtcNow, TradeTypes.Payment, null, balanceDetails.Income, balance, balanceDetails.Payee, balanceDetails.Payer, balanceDetails.Remark, verifyCode);

                    // The transaction commits only when both inserts report more than zero rows.
                    // If either reports zero, nothing is committed and the status stays
                    // UnknownError.
                    if (MemberDataProvider.Instance().InsertBalanceDetail(balanceDetailsL, dbTran) > 0)
                    {

                        if (MemberDataProvider.Instance().InsertBalanceDetail(balanceDetails, dbTran) > 0)
                        {
                            dbTran.Commit();
                            status = BalanceDetailsActionStatus.Success;
                        }
                    }
                }
                catch
                {
                    // Any exception rolls back both inserts and is rethrown to the caller.
                    dbTran.Rollback();
                    dbconnection.Close();
                    throw;
                }
            }

            return status;
        }
        
        /// <summary>
        /// 获取地区经销商代客订单（查询）
        /// </summary>
        /// <param name="userId">会员ID</param>
        /// <param name="query">查询条件</param>      
        /// <param name="totalUserOrders">订单总数</param>
        /// <returns>代客订单列表</returns>
        public static DataTable GetAgentMemberOrders(int userId, OrdersQuery query, out int totalUserOrders)
        {
            // The total order count comes back through the out parameter, as the provider sets it.
            return AgentDataProvider.Instance().GetAgentMemberOrders(userId, query,out totalUserOrders);
        }

        /// <summary>
        /// 地区经销商代客订单付款
        /// </summary>
        /// <param name="order">订单信息</param>        
        /// <returns></returns>
        public static bool AgentPayForMember( OrderInfo order)
        {
            // The status arrives as a string and is parsed by enum member name. Enum.Parse throws
            // if the text matches no OrderStatus member.
            string sourceStatus = Order.GetCurrentOrderStatu(order.OrderId);

            // Payment goes ahead only if the mapper allows SELLER_AGENT_PAY from the current
            // status. Otherwise false is returned and no data changes.
            if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), sourceStatus), OrderActions.SELLER_AGENT_PAY))
            {
                if ((AgentDataProvider.Instance().AgentPayForMember(order, HiContext.Current.User.UserId)))
                {
                     // An email is queued only when an admin address is configured. Either way,
                     // true is returned once the payment has succeeded.
                     if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress))
                    {
                        System.Net.Mail.MailMessage messages = BizEmails.OrderPay("OrderPay", order);
                        Emails.EnqueuEmail(messages);
                    }
                
                     return true;
                }
               
            }
            return false;
        }

        /// <summary>
        /// 地区经销商为会员充值
        /// </summary>
        /// <param name="agentId">地区经销商Id</param>
        /// <param name="memberId">会员Id</param>
        /// <param name="amount">金额</param>
        /// <param name="remark">备注</param>
        public static bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark)
        {
            // Uses the explicit agentId rather than the signed-in user, and returns the provider's
            // result unchanged.
            return AgentDataProvider.Instance().AgentBalanceToMember(agentId,memberId,amount,remark);
        }
    }
}
