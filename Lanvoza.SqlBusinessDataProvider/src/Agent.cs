/*
 * Carries out agent-side account work against a SQL Server database: reassigning a member's
 * parent, paging the orders of an agent's members, paying a member's order from the agent's
 * balance, and moving balance from an agent to a member. Each method builds a command through the
 * DataHelper wrapper, adds typed parameters and runs it. The two money methods first read account
 * summaries from the member provider and compute each new balance and a hash of it. They then pass
 * everything to one stored procedure and treat an output Status of 0 as success, all while holding
 * a single static lock.
 */
using System.Data;
using System.Data.Common;
using Lanvoza.Business;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SqlCommonDataProvider;

namespace Lanvoza.SqlBusinessDataProvider
{
    /// <summary>
    /// 提供了商城业务方面与 SQL Server数据库相关的功能
    /// </summary>
    public class Agent : AgentDataProvider
    {
        /// <summary>
        /// Set once by a constructor and used by every method; nothing reassigns it afterwards.
        /// </summary>
        private DataHelperProvider dataHelper;
        /// <summary>
        /// Static, so every Agent instance in the process shares it; the payment and transfer
        /// methods hold it from reading balances through the procedure call, so two of them cannot
        /// both pass the balance check using the same summary.
        /// </summary>
        private static readonly object balanceLock = new object();
        public DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }

        /// <summary>
        /// Builds the helper with its default settings.
        /// </summary>
        public Agent()
        {
            this.dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// Builds the helper from providerName instead of the default settings.
        /// </summary>
        public Agent(string providerName)
        {
            this.dataHelper = new SqlDataHelper(providerName);
        }


        public override bool SetParentUserId(int userId, int parentUserId)
        {
            System.Data.Common.DbCommand command = this.DataHelper.Database.GetSqlStringCommand("Update Lanvoza_Members SET ParentUserId  = @ParentUserId WHERE UserId = @UserId ");
            this.dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
            this.dataHelper.Database.AddInParameter(command, "ParentUserId", DbType.Int32, parentUserId);

            // True only when exactly one row changed; an unknown userId updates nothing and
            // returns false.
            return (1 == this.dataHelper.Database.ExecuteNonQuery(command));
        }

        /// <summary>
        /// The procedure gets the page settings plus a SQL fragment generated for this agent's
        /// members, and returns the total number of matching orders in an output parameter.
        /// </summary>
        public override System.Data.DataTable GetAgentMemberOrders(int userId, OrdersQuery query, out int totalUserOrders)
        {
            System.Data.Common.DbCommand command = dataHelper.Database.GetStoredProcCommand("spf_UserOrders_Get");
            dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(command, "sqlPopulate", DbType.String, SqlGenerator.BuildAgentMemberOrdersQuery(userId, query, dataHelper));
            dataHelper.Database.AddOutParameter(command, "TotalUserOrders", DbType.Int32, 4);
            DataTable userOrders = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                userOrders = dataHelper.ConverDataReaderToDataTable(reader);
            }
            // Read only after the reader is disposed, because ADO.NET fills output parameters only
            // once the reader is closed.
            totalUserOrders = (int)dataHelper.Database.GetParameterValue(command, "TotalUserOrders");
            return userOrders;
        }

        /// <summary>
        /// Deducts the order total from the agent's account and records the buyer-pay action on the
        /// order; when the usable balance is short it returns false without calling the database.
        /// </summary>
        public override bool AgentPayForMember(OrderInfo order, int agentId)
        {
            decimal expenses = order.GetTotal();
            lock (balanceLock)
            {
                AccountSummaryInfo accountInfo = MemberDataProvider.Instance().GetAccountSummary(agentId);
                // The new balance starts from AccountAmount, while the check below uses
                // UseableBalance; e.g. AccountAmount 500 and a total of 120 give 380.
                decimal balance = accountInfo.AccountAmount - expenses;

                // Equal amounts pass: a usable 120 against expenses of 120 goes ahead.
                if (accountInfo.UseableBalance < expenses)
                {
                    return false;
                }

                // The invariant format keeps the hashed string independent of the thread's
                // culture; the hash goes to the procedure alongside the balance.
                string verifyCode = Cryptographer.CreateHash(balance.ToString(System.Globalization.CultureInfo.InvariantCulture));

                DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spf_Order_UserPay");
                this.dataHelper.Database.AddInParameter(command, "OrderId", DbType.String, order.OrderId);
                // The status code mapped to the buyer-pay action is sent as text, together with
                // the action name itself.
                this.dataHelper.Database.AddInParameter(command, "StatusCode", DbType.String, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_PAY_MONEY).ToString());
                this.dataHelper.Database.AddInParameter(command, "StatusMessage", DbType.String, string.Empty);
                this.dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, agentId);
                this.dataHelper.Database.AddInParameter(command, "Username", DbType.String, order.Username);
                this.dataHelper.Database.AddInParameter(command, "ActionCode", DbType.String, OrderActions.BUYER_PAY_MONEY.ToString());
                this.dataHelper.Database.AddInParameter(command, "ChangeDate", DbType.DateTime, System.DateTime.UtcNow);
                this.dataHelper.Database.AddInParameter(command, "Expenses", DbType.Currency, expenses);
                this.dataHelper.Database.AddInParameter(command, "Balance", DbType.Currency, balance);
                this.dataHelper.Database.AddInParameter(command, "VerifyCode", DbType.String, verifyCode);
                this.dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
                this.dataHelper.Database.ExecuteNonQuery(command);
                // Any nonzero Status from the procedure is reported as failure.
                int status = (int)this.dataHelper.Database.GetParameterValue(command, "Status");
                return status == 0;
            }
        }

        /// <summary>
        /// Moves amount from the agent's account to the member's with one stored procedure call,
        /// computing the new balance and hash for both sides here.
        /// </summary>
        public override bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark)
        {
            lock (balanceLock)
            {
                // The agent is checked first, so a short balance returns false before the member's
                // summary is read.
                AccountSummaryInfo accountInfo = MemberDataProvider.Instance().GetAccountSummary(agentId);
                if (accountInfo.UseableBalance < amount)
                {
                    return false;
                }
                decimal balanceAgent = accountInfo.AccountAmount - amount;
                string verifyCodeAgent = Cryptographer.CreateHash(balanceAgent.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // e.g. a member with 50 receiving 30 gets 80, while an agent with 200 drops to
                // 170.
                AccountSummaryInfo memberInfo = MemberDataProvider.Instance().GetAccountSummary(memberId);
                decimal balanceMember = memberInfo.AccountAmount + amount;
                string verifyCodeMember = Cryptographer.CreateHash(balanceMember.ToString(System.Globalization.CultureInfo.InvariantCulture));

                DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spf_AgentBalaneToMember");
                dataHelper.Database.AddInParameter(command, "AgentId", DbType.Int32, agentId);
                dataHelper.Database.AddInParameter(command, "AgentExpenses", DbType.Currency, amount);
                dataHelper.Database.AddInParameter(command, "AgentBalance", DbType.Currency, balanceAgent);
                dataHelper.Database.AddInParameter(command, "AgentVerifyCode", DbType.String, verifyCodeAgent);
                dataHelper.Database.AddInParameter(command, "MemberId", DbType.Int32, memberId);
                dataHelper.Database.AddInParameter(command, "MemberIncome", DbType.Currency, amount);
                dataHelper.Database.AddInParameter(command, "MemberBalance", DbType.Currency, balanceMember);
                dataHelper.Database.AddInParameter(command, "MemberVerifyCode", DbType.String, verifyCodeMember);
                dataHelper.Database.AddInParameter(command, "ChangeDate", DbType.DateTime, System.DateTime.UtcNow);
                dataHelper.Database.AddInParameter(command, "Remark", DbType.String, remark);
                dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
                dataHelper.Database.ExecuteNonQuery(command);
                // As with the order payment, 0 means success and any other value returns false.
                int status = (int)this.dataHelper.Database.GetParameterValue(command, "Status");
                return status == 0;
            }
        }
    }
}
