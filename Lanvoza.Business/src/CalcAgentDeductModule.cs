/*
 * Pays commission to a member's parent agent when one of the member's orders finishes. The
 * commission is the member's price minus the agent's price for each line item and each matching
 * lookup option, multiplied by the quantity. When it is positive, the agent's balance grows by
 * that amount, which is recorded as a Deduct balance entry, and a Common deduct request is stored.
 * Orders from members without a parent agent, or with zero or negative commission, write nothing.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.Globalization;
using System.Xml;

namespace Lanvoza.Business
{
    /// <summary>
    /// 表示一个计算地区经销商分成的模块
    /// </summary>
    public class CalcAgentDeductModule : IHiModule
    {
         #region IHiModule 成员

        public void Init(HiApplication hia, XmlNode node)
        {           

            if (hia == null)
                return;

            // The handler runs on every OrderFinished event raised by the application.
            hia.OrderFinished+= new OrderEventHandler(hia_OrderFinished);
        }


        void hia_OrderFinished(string orderId, IBizObject bizObject, HiEventArgs e)
        {
            // The order is reloaded by its id, and the bizObject argument is ignored.
            OrderInfo order = OrderDataProvider.Instance().GetOrderInfo(orderId);

            UserMember user = Users.GetUserMember(order.UserId, false);

            if (user != null)
            {
                

                //地区经销商佣金
                if (user.ParentUserId != null)
                {
                    // The member must have a parent agent, and that value must be nonzero.
                    if (user.ParentUserId.Value != 0)
                    {                        

                        decimal orderCommission = GetAgentorderCommission(order,user);

                        // Zero or negative commission stops here, so neither record is written.
                        if (orderCommission <= 0) return;

                        AccountSummaryInfo agentAccount = MemberDataProvider.Instance().GetAccountSummary(user.ParentUserId.Value);

                        // For example, an AccountAmount of 1000 plus a commission of 35 gives
                        // 1035, and that value is hashed for VerifyCode.
                        decimal balance = agentAccount.AccountAmount + orderCommission;

                      

                        BalanceDetailsInfo balanceDetails = new BalanceDetailsInfo();
                        balanceDetails.UserId = user.ParentUserId.Value;
                        balanceDetails.TradeDate = DateTime.UtcNow;
                        balanceDetails.TradeType = TradeTypes.Deduct;
                        balanceDetails.Income = orderCommission;
                        balanceDetails.Balance = balance;                        
                        balanceDetails.Payee = user.ParentUserId;                        
                        balanceDetails.VerifyCode = Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));

                        MemberDataProvider.Instance().InsertBalanceDetail(balanceDetails);



                        // A second record ties the agent, the buying member (KidUserId), the order
                        // and the same commission amount together.
                        DeductRequestInfo deductRequest = new DeductRequestInfo();
                        deductRequest.DeductType = DeductRequestType.Common;
                        deductRequest.UserId = user.ParentUserId.Value;
                        deductRequest.KidUserId = user.UserId;
                        deductRequest.OrderId = orderId;
                        deductRequest.DeductDate = DateTime.UtcNow;
                        deductRequest.DeductValues = orderCommission;
                        
                        MemberDataProvider.Instance().InsertDeduct(deductRequest);    
                    }
                    
                }  
            }
           
        }

        private decimal GetAgentorderCommission( OrderInfo order, UserMember user)
        {
            decimal orderCommission = 0;
            // If the agent cannot be loaded, the commission stays 0 and the handler returns
            // without writing.
            UserAgent agent = Users.GetUserAgent(user.ParentUserId.Value, false);

            if (agent != null)
            {
                foreach (LineItemInfo lineItem in order.LineItems)
                {
                    ProductBrowseItem agentInfo = BrowseDataProvider.Instance().GetProductDetailsByAgent(lineItem.ProductId, agent.UserId);

                    ProductBrowseItem userInfo = BrowseDataProvider.Instance().GetProductDetailsByMember(lineItem.ProductId, user.UserId);

                    // For example, a member price of 12, an agent price of 10 and a quantity of 3
                    // add 6.
                    orderCommission += (userInfo.Price - agentInfo.Price) * lineItem.Quantity ;

                    foreach (OrderItemLookupListItemInfo item in lineItem.LookupListItems)
                    {
                        // Options are matched by CLLItemId in the agent's list, and the same index
                        // i is then used in userInfo.Options, so both option lists must be in the
                        // same order. An option whose SalePrice is null on either side adds
                        // nothing. For example, an agent price of 2 and a member price of 3 at
                        // quantity 3 add 3.
                        for (int i = 0; i < agentInfo.Options.Count; i++)
                        {
                            if (item.CLLItemId == agentInfo.Options[i].CLLItemId && agentInfo.Options[i].SalePrice != null &&  userInfo.Options[i].SalePrice != null)
                            {
                                orderCommission += (userInfo.Options[i].SalePrice.Value - agentInfo.Options[i].SalePrice.Value) * lineItem.Quantity;
                            }
                        }
                    }
                }
                    
                
            }
 
            return orderCommission;
        }

        #endregion
    }
}
