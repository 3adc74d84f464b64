/*
 * Reads and writes orders and their related rows in a SQL database through one Enterprise Library
 * Database object, using inline parameterized SQL for simple reads and updates and stored
 * procedures for order actions, payments, stock and paged listings. Read methods map each reader
 * row into an info object through the Popup helper methods, or into a DataTable through
 * DataHelper. Order actions and payments send the order's current status and amount values to a
 * procedure. Success is judged by the affected-row count or by a Status output parameter. Several
 * writers take an optional DbTransaction so a caller can group them into one unit.
 */
using Lanvoza.Customers.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Data
{
    public class SqlOrderDataProvider : OrderDataProvider
    {
        /// <summary>
        /// Built once per provider instance from the default configured database. Every method
        /// creates a fresh command on it, so no command or parameter state carries over between
        /// calls.
        /// </summary>
        private Database database = DatabaseFactory.CreateDatabase();

     
        /// <summary>
        /// The options chosen on the order, in the order they were saved.
        /// </summary>
        public override IList<OrderOptionInfo> GetOrderOptions(string orderId)
        {
            // The list is created before the query runs, so an order with no options yields an
            // empty list, not null.
            IList<OrderOptionInfo> options = new List<OrderOptionInfo>();
            // Rows are sorted by lookup list id and then by item id, so options that belong to the
            // same list come out next to each other.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderOptions WHERE OrderId = @OrderId ORDER BY LookupListId, LookupItemId");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    options.Add(PopupOrderOption(reader));
                }
            }
            return options;
        }

        public override OrderInfo GetOrderInfo(string orderId)
        {

            OrderInfo orderinfo = null;
            // The procedure returns four result sets in a fixed order: the order header, its
            // options, its gifts and its line items. The reads below must follow that same order.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_GetOrderInfo");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                // Only the first header row is mapped. If the procedure returns no header row,
                // orderinfo stays null.
                if (reader.Read())
                {
                    orderinfo = PopupOrder(reader);
                }

                // NextResult moves to the options set. Each later NextResult moves one set
                // further, so removing or reordering any of these calls would feed rows to the
                // wrong mapper.
                reader.NextResult();
                while (reader.Read())
                {
                    // Each option row is appended to the collection on the order object built from
                    // the header row.
                    orderinfo.OrderOptions.Add(PopupOrderOption(reader));
                }
                reader.NextResult();
                while (reader.Read())
                {
                    // Gift rows come from the third result set.
                    orderinfo.Gifts.Add(PopupOrderGift(reader));
                }
                reader.NextResult();
                while (reader.Read())
                {
                    // Line item rows come from the fourth and last result set.
                    orderinfo.LineItems.Add(PopupLineItem(reader));
                }

            }
            return orderinfo;
        }

        public override DataTable GetYetShipOrders(int days)
        {
            // A zero or negative window returns null rather than an empty table, so callers must
            // check for null before using the result.
            if(days<= 0)
            {
                return null;
            }
            // Selects full order rows whose ShippingStatus equals the value bound below and whose
            // order date falls inside the window ending now.
            DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT * from Lanvoza_Orders where ShippingStatus=@ShippingStatus and orderdate<=@ToDate and orderdate>=@FromDate ");
            this.database.AddInParameter(sqlStringCommand, "ShippingStatus", DbType.Int32, 1);
            // Formatting to yyyy-MM-dd and parsing back drops the time of day, so the window
            // starts at midnight. For example, days = 3 at 14:30 on day D gives FromDate = D-3
            // 00:00 and ToDate = D 14:30, which covers three whole earlier days plus today so far.
            this.database.AddInParameter(sqlStringCommand, "FromDate", DbType.DateTime, DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd")).AddDays(-days));
            this.database.AddInParameter(sqlStringCommand, "ToDate", DbType.DateTime, DateTime.Now);
            DataTable table = null;
            using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
            {
                // The reader is turned into a DataTable inside the using block, so the rows are
                // copied before the reader is disposed.
                table = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return table;
        }

        public override IList<string> GetYetPayYetShipOrders()
        {
            IList<string> list = new List<string>();
            // Returns only order ids, filtered by the three status values bound below: shipping 1,
            // payment 1 and activity 0.
            DbCommand sqlStringCommand = this.database.GetSqlStringCommand("SELECT OrderId from Lanvoza_Orders where ShippingStatus=@ShippingStatus and PaymentStatus=@PaymentStatus and ActivityStatus=@ActivityStatus");
            this.database.AddInParameter(sqlStringCommand, "ShippingStatus", DbType.Int32, 1);
            this.database.AddInParameter(sqlStringCommand, "PaymentStatus", DbType.Int32, 1);
            this.database.AddInParameter(sqlStringCommand, "ActivityStatus", DbType.Int32, 0);
            using (IDataReader reader = this.database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    // The cast needs OrderId to be a non-null string column. A DBNull value would
                    // throw here.
                    list.Add((string)reader["OrderId"]);
                }
            }
            return list;
        }

        public override DataTable GetOrderActionHistorys(string orderId)
        {
            // History rows come back oldest first, because ActionDate is sorted ascending.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderActionHistorys WHERE OrderId = @OrderId ORDER BY ActionDate ");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            DataTable data = null;
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return data;
        }

        public override RefundOrderInfo GetRefundOrderInfo(string orderId)
        {
            // Reads the refund request rows stored for one order. Only the first row is mapped.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_RefundOrders WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            RefundOrderInfo refundOrder = null;
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                if (reader.Read())
                {
                    refundOrder = PopupRefundOrder(reader);
                }
            }

            // Null means the order has no refund request row.
            return refundOrder;

        }

        public override OrderActionHistoryInfo GetOrderActionHistoryInfo(string orderId, string actionCode)
        {
            // Looks up the history row for one action on one order. If several rows match, only
            // the first one read is returned.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderActionHistorys WHERE ActionCode = @ActionCode And OrderId =@OrderId");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            database.AddInParameter(sqlStringCommand, "Actioncode", DbType.String, actionCode);
            OrderActionHistoryInfo historyInfo = null;
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                if (reader.Read())
                {
                    historyInfo = PopupOrderActionHistory(reader);
                }
            }

            return historyInfo;
        }

        public override bool SaveShippingAddress(OrderInfo order, ShippingAddressInfo shippingAddress)
        {
            // A null address returns false without touching the database.
            if(shippingAddress == null)
            {
                return false;
            }

            // Address fields come from shippingAddress, while ShippingRegion, freight and the
            // totals come from the order object. The caller must therefore have updated
            // order.ShippingRegion and freight to match the new address before calling.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET RegionId = @RegionId, ShippingRegion = @ShippingRegion, Address = @Address, ZipCode = @ZipCode,ShipTo = @ShipTo, TelPhone = @TelPhone, CellPhone = @CellPhone, EmailAddress = @EmailAddress, Freight = @Freight, AdjustedFreight = @AdjustedFreight, OrderTotal = @OrderTotal, OrderProfit = @OrderProfit WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "RegionId", DbType.String, shippingAddress.RegionId);
            database.AddInParameter(sqlStringCommand, "ShippingRegion", DbType.String, order.ShippingRegion);
            database.AddInParameter(sqlStringCommand, "Address", DbType.String, shippingAddress.Address);
            database.AddInParameter(sqlStringCommand, "ZipCode", DbType.String, shippingAddress.Zipcode);
            database.AddInParameter(sqlStringCommand, "ShipTo", DbType.String, shippingAddress.ShipTo);
            database.AddInParameter(sqlStringCommand, "TelPhone", DbType.String, shippingAddress.TelPhone);
            database.AddInParameter(sqlStringCommand, "CellPhone", DbType.String, shippingAddress.CellPhone);
            database.AddInParameter(sqlStringCommand, "EmailAddress", DbType.String, shippingAddress.EmailAddress);
            database.AddInParameter(sqlStringCommand, "Freight", DbType.Currency, order.Freight);
            database.AddInParameter(sqlStringCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            // The total and profit are recomputed from the order object at call time, so a freight
            // change already applied to the order is reflected in the stored OrderTotal and
            // OrderProfit.
            database.AddInParameter(sqlStringCommand, "OrderTotal", DbType.Currency, order.GetTotal());
            database.AddInParameter(sqlStringCommand, "OrderProfit", DbType.Currency, order.GetProfit());
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, order.OrderId);
            // True only when exactly one row changes. An unknown order id gives 0 and returns
            // false.
            return  database.ExecuteNonQuery(sqlStringCommand) == 1;

        }

        public override bool UserOptionOrder(OrderInfo order, OrderActions actionCode, int userId, string userName, string remark, DbTransaction dbTran)
        {
            // Records a user action on an order. The action is sent as the enum member name, for
            // example BUYER_PAY, and the four status values are taken from the order object as
            // they stand. The caller must set the new statuses on the order before calling.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_Order_UserOption");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(storedProcCommand, "ActionCode", DbType.String, actionCode.ToString());
            //操作用户
            database.AddInParameter(storedProcCommand, "UserId", DbType.String, userId);
            //用户名
            database.AddInParameter(storedProcCommand, "Username", DbType.String, userName);
            //操作时间
            database.AddInParameter(storedProcCommand, "ChangeDate", DbType.DateTime, DateTime.Now);
           
            //退款状态
            database.AddInParameter(storedProcCommand, "RefundStatus", DbType.Int32, (int)order.RefundStatus);
            //发货状态
            database.AddInParameter(storedProcCommand, "ShippingStatus", DbType.Int32, (int)order.ShippingStatus);
            //支付状态
            database.AddInParameter(storedProcCommand, "PaymentStatus", DbType.Int32, (int)order.PaymentStatus);
            //活动状态
            database.AddInParameter(storedProcCommand, "ActivityStatus", DbType.Int32, (int)order.ActivityStatus);
            // The free-text remark is the only value this procedure gets that OptionOrder does not
            // send.
            database.AddInParameter(storedProcCommand, "Remark", DbType.String, remark);
            
            // With a transaction, the command runs inside the caller's transaction, and committing
            // or rolling back is left to that caller.
            if (dbTran != null)
            {
                // Any positive affected-row count counts as success. Zero returns false.
                return database.ExecuteNonQuery(storedProcCommand, dbTran) >= 1;
            }
            return database.ExecuteNonQuery(storedProcCommand) >= 1;
        }

        public override bool OptionOrder(OrderInfo order, OrderActions actionCode, int userId, string userName)
        {
            // Works the same way as UserOptionOrder, but calls a different procedure, sends no
            // remark and always runs outside any caller transaction.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_Order_Option");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(storedProcCommand, "ActionCode", DbType.String, actionCode.ToString());
           
            //操作用户
            database.AddInParameter(storedProcCommand, "UserId", DbType.String, userId);
            //用户名
            database.AddInParameter(storedProcCommand, "Username", DbType.String, userName);
            //操作时间
            database.AddInParameter(storedProcCommand, "ChangeDate", DbType.DateTime, DateTime.Now);
           
            //退款状态
            database.AddInParameter(storedProcCommand, "RefundStatus", DbType.Int32, (int)order.RefundStatus);
            //发货状态
            database.AddInParameter(storedProcCommand, "ShippingStatus", DbType.Int32, (int)order.ShippingStatus);
            //支付状态
            database.AddInParameter(storedProcCommand, "PaymentStatus", DbType.Int32, (int)order.PaymentStatus);
            //活动状态
            database.AddInParameter(storedProcCommand, "ActivityStatus", DbType.Int32, (int)order.ActivityStatus);
            // Success is any positive affected-row count reported by the procedure.
            return database.ExecuteNonQuery(storedProcCommand) >= 1;

        }
       
        //删除订单退款申请
        public override bool DeleteRefundOrder(string orderId, System.Data.Common.DbTransaction dbTran)
        {
            // Removes every refund request row for the order. The result is true if at least one
            // row was deleted and false if the order had none.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_RefundOrders WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            // A non-null transaction enlists the delete in the caller's unit of work, for example
            // together with RequestRefundOrders or UserOptionOrder.
            if (dbTran != null)
            {
                return database.ExecuteNonQuery(sqlStringCommand, dbTran)>0;
            }
            return database.ExecuteNonQuery(sqlStringCommand)>0;
            
        }

        #region 会员中心订单查询
        public override DbQueryResult GetUserOrder(int userId, OrderQuery query)
        {
            // The paging procedure receives the page values plus a SQL text fragment built by
            // SqlGenerator for this user and query. It returns one page of rows and fills the
            // TotalUserOrders output parameter.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_cs_MemberOrders_Get");
            database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            database.AddInParameter(storedProcCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildMemberOrdersQuery(userId, query));
            // The output parameter is a 4-byte integer.
            database.AddOutParameter(storedProcCommand, "TotalUserOrders", DbType.Int32, 4);
            DbQueryResult result = new DbQueryResult();
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            // The output value is read only after the using block has closed the reader, because
            // ADO.NET fills stored-procedure output parameters only once the reader is closed.
            result.TotalRecords = (int)database.GetParameterValue(storedProcCommand, "TotalUserOrders");
            return result;
        }
        #endregion

        #region 代付
        /// <summary>
        /// 代付
        /// </summary>
        public override bool AgentPayForMember(OrderInfo order, int agentId)
        {
            // The total is computed once and used for the balance check, the Expenses value and
            // the Balance value, so all three agree.
            decimal orderTotal = order.GetTotal();


            // The balance is checked on the agent's account, not on the order's buyer.
            AccountSummaryInfo accountSummary = Accounts.GetAccountSummary(agentId);
            // Balance is based on AccountAmount, while the check below uses UseableBalance. For
            // example, AccountAmount 500, UseableBalance 300 and total 200 passes and sends
            // Balance 300. A total of 350 is refused even though AccountAmount would cover it.
            decimal balance = accountSummary.AccountAmount - orderTotal;
            if (accountSummary.UseableBalance < orderTotal)
            {
                return false;
            }

            // Uses the same procedure as BalancePayForOrder, with agentId as the paying UserId and
            // the order's username.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_Order_UserBalancePay");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, agentId);
            //用户名
            database.AddInParameter(storedProcCommand, "Username", DbType.String, order.Username);
            //订单操作编号
            database.AddInParameter(storedProcCommand, "ActionCode", DbType.String, OrderActions.BUYER_PAY.ToString());
            //操作时间
            database.AddInParameter(storedProcCommand, "ChangeDate", DbType.DateTime, DateTime.Now);
            //支出金额
            database.AddInParameter(storedProcCommand, "Expenses", DbType.Currency, orderTotal);
            //账户余额
            database.AddInParameter(storedProcCommand, "Balance", DbType.Currency, balance);
            database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            database.ExecuteNonQuery(storedProcCommand);
            // A Status of 0 means the procedure reported success. Any other value returns false.
            int status = (int)database.GetParameterValue(storedProcCommand, "Status");
            return status == 0;
        }
        #endregion

        #region 使用预付款支付订单
        /// <summary>
        /// 使用预付款支付订单
        /// </summary>
        public override bool BalancePayForOrder(OrderInfo order)
        {
            // Same flow as AgentPayForMember, except that the buyer's own account, order.UserId,
            // is checked and charged.
            decimal orderTotal = order.GetTotal();
            AccountSummaryInfo accountSummary = Accounts.GetAccountSummary(order.UserId);
            decimal balance = accountSummary.AccountAmount - orderTotal;
            // Insufficient usable balance returns false before any procedure call, so nothing is
            // written in that case.
            if (accountSummary.UseableBalance < orderTotal)
            {
                return false;
            }

            // The procedure receives the order total as Expenses and the pre-computed remaining
            // AccountAmount as Balance.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_Order_UserBalancePay");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, order.UserId);
            //用户名
            database.AddInParameter(storedProcCommand, "Username", DbType.String, order.Username);
            //订单操作编号
            database.AddInParameter(storedProcCommand, "ActionCode", DbType.String, OrderActions.BUYER_PAY.ToString());
            //操作时间
            database.AddInParameter(storedProcCommand, "ChangeDate", DbType.DateTime, DateTime.Now);
            //支出金额
            database.AddInParameter(storedProcCommand, "Expenses", DbType.Currency, orderTotal);
            //账户余额
            database.AddInParameter(storedProcCommand, "Balance", DbType.Currency, balance);
            database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            database.ExecuteNonQuery(storedProcCommand);
            // The Status output is read after ExecuteNonQuery returns. Zero means success.
            int status = (int)database.GetParameterValue(storedProcCommand, "Status");
            return status == 0;
        }

       
        #endregion

        #region 第三方平台支付成功后设置订单信息
        public override bool GatewayPayForOrder(OrderInfo order)
        {
            // Marks an order as paid after an external payment gateway confirmed it. Unlike the
            // balance methods, no account balance is checked or sent.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_Order_UserGatewayPay");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, order.UserId);
            //用户名
            database.AddInParameter(storedProcCommand, "Username", DbType.String, order.Username);
            //订单操作编号
            database.AddInParameter(storedProcCommand, "ActionCode", DbType.String, OrderActions.BUYER_PAY.ToString());
            //操作时间
            database.AddInParameter(storedProcCommand, "ChangeDate", DbType.DateTime, DateTime.Now);
            // An empty or null GatewayOrderId is sent as null, so the procedure never receives an
            // empty string for it.
            database.AddInParameter(storedProcCommand, "GatewayOrderId", DbType.String, (string.IsNullOrEmpty(order.GatewayOrderId)) ? null : order.GatewayOrderId);
            database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            database.ExecuteNonQuery(storedProcCommand);
            int status = (int)database.GetParameterValue(storedProcCommand, "Status");
            // As with the other payment procedures, only Status 0 counts as success.
            return status == 0;
        }
        #endregion

       


        public override void UpdatePayOrderStock(string orderId)
        {
            // Stock changes for a paid order are left to the procedure. Nothing is returned, so
            // failures surface only as exceptions.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_UpdatePayOrderStock");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, orderId);
            database.ExecuteNonQuery(storedProcCommand);
        }

        public override void UpdateOrderPoint(string orderId, int totalPoints)
        {
            // Overwrites the stored points with totalPoints. The row count is not checked, so an
            // unknown order id silently changes nothing.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET OrderPoint=@OrderPoint WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "OrderPoint", DbType.Int32, totalPoints);
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            database.ExecuteNonQuery(sqlStringCommand);
        }

        #region 订单退款
        public override void UpdateRefundOrderStock(string orderId)
        {
            // Stock adjustment for a refunded order is handled by the procedure, again with no
            // result returned.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_co_UpdateRefundOrderStock");
            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, orderId);
            database.ExecuteNonQuery(storedProcCommand);
        }
        public override bool RequestRefundOrders(RefundOrderInfo refundOrder, DbTransaction dbTran)
        {
            // A null request returns false without touching the database.
            if (refundOrder == null)
            {
                return false;
            }

            // Inserts one refund request row keyed by OrderId. GetRefundOrderInfo reads it back
            // and DeleteRefundOrder removes it.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_RefundOrders(OrderId,IsOrderRefund,TotalBalance,Remark) VALUES(@OrderId,@IsOrderRefund,@TotalBalance,@Remark)");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, refundOrder.OrderId);
            database.AddInParameter(sqlStringCommand, "IsOrderRefund", DbType.Boolean, refundOrder.IsOrderRefund);
            database.AddInParameter(sqlStringCommand, "TotalBalance", DbType.Currency, refundOrder.TotalBalance);
            database.AddInParameter(sqlStringCommand, "Remark", DbType.String, refundOrder.Remark);
            // The optional transaction lets the insert commit or roll back together with related
            // order updates made by the caller.
            if (dbTran != null)
            {
                return database.ExecuteNonQuery(sqlStringCommand, dbTran) > 0;
            }
            return database.ExecuteNonQuery(sqlStringCommand) > 0;

        }
        #endregion

        public override bool SaveShippingPayMethod(OrderInfo order)
        {
            // Rewrites shipping mode, payment, currency, charges, points, totals and express
            // company in one update. The parameters are bound by name, so their order below does
            // not have to match the order of the placeholders.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET ShippingModeId = @ShippingModeId, ModeName = @ModeName, Freight = @Freight, AdjustedFreight = @AdjustedFreight, PaymentTypeId = @PaymentTypeId, PaymentType = @PaymentType, PaymentGateway = @PaymentGateway, CurrencyCode = @CurrencyCode, CurrencyName = @CurrencyName, PayCharge = @PayCharge, AdjustedPayCharge = @AdjustedPayCharge, IsPOD = @IsPOD,  OrderTotal = @OrderTotal, OrderProfit = @OrderProfit,OrderPoint=@OrderPoint,ExpressCompanyName=@ExpressCompanyName,ExpressCompanyAbb=@ExpressCompanyAbb WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "ShippingModeId", DbType.Int32, order.ShippingModeId);
            database.AddInParameter(sqlStringCommand, "ModeName", DbType.String, order.ModeName);
            database.AddInParameter(sqlStringCommand, "Freight", DbType.Currency, order.Freight);
            database.AddInParameter(sqlStringCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            database.AddInParameter(sqlStringCommand, "PaymentTypeId", DbType.Int32, order.PaymentTypeId);
            database.AddInParameter(sqlStringCommand, "PaymentType", DbType.String, order.PaymentType);
            database.AddInParameter(sqlStringCommand, "PaymentGateway", DbType.String, order.PaymentGateway);
            database.AddInParameter(sqlStringCommand, "CurrencyCode", DbType.String, order.CurrencyCode);
            database.AddInParameter(sqlStringCommand, "CurrencyName", DbType.String, order.CurrencyName);
            database.AddInParameter(sqlStringCommand, "PayCharge", DbType.Currency, order.PayCharge);
            database.AddInParameter(sqlStringCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            database.AddInParameter(sqlStringCommand, "IsPOD", DbType.Boolean, order.IsPOD);
            // OrderPoint is taken from order.TotalPoints.
            database.AddInParameter(sqlStringCommand, "OrderPoint", DbType.Int32, order.TotalPoints);
            // The total and profit are recomputed from the order, so they reflect the freight and
            // pay charge values bound above.
            database.AddInParameter(sqlStringCommand, "OrderTotal", DbType.Currency, order.GetTotal());
            database.AddInParameter(sqlStringCommand, "OrderProfit", DbType.Currency, order.GetProfit());
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, order.OrderId);
            database.AddInParameter(sqlStringCommand, "ExpressCompanyName", DbType.String, order.ExpressCompanyName);
            database.AddInParameter(sqlStringCommand, "ExpressCompanyAbb", DbType.String, order.ExpressCompanyAbb);
            // Success is any positive row count, whereas SaveShippingAddress requires exactly one.
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }

        #region 订单填单项

        public override IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId)
        {
            IList<OrderLookupItemInfo> orderLookupItemList = new List<OrderLookupItemInfo>();
            // NULL AS UserInputContent gives these rows the same columns as GetOrderLookupItem's
            // query, so one mapper, PopupOrderLookupItem, can read both.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * ,NULL AS UserInputContent FROM Lanvoza_OrderLookupItems Where LookupListId  =@LookupListId");
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    orderLookupItemList.Add(PopupOrderLookupItem(reader));
                }
            }
            return orderLookupItemList;
        }

        public override OrderLookupItemInfo GetOrderLookupItem(int lookupItemId, string orderId)
        {
            OrderLookupItemInfo lookupItem = null;
            // The subquery fills UserInputContent with the customer's text for this item on this
            // order. It is NULL when the order has no option row for the item.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT *, (SELECT CustomerDescription FROM Lanvoza_OrderOptions WHERE OrderId = @OrderId AND LookupItemId = @LookupItemId) AS UserInputContent FROM Lanvoza_OrderLookupItems Where LookupItemId = @LookupItemId");
            database.AddInParameter(sqlStringCommand, "LookupItemId", DbType.Int32, lookupItemId);
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                if (reader.Read())
                {
                    // Only the first row is mapped. Null is returned when the item id does not
                    // exist.
                    lookupItem = PopupOrderLookupItem(reader);
                }
            }
            return lookupItem;
        }
        #endregion

        #region 订单填单单头
        public override OrderLookupListInfo GetOrderLookupList(int lookupListId)
        {
            OrderLookupListInfo orderLookupList = null;
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderLookupLists WHERE LookupListId = @LookupListId");
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                // The loop keeps the last row read. A missing id leaves the result null.
                while (reader.Read())
                {
                    orderLookupList = PopupOrderLookupList(reader);
                }
            }
            return orderLookupList;
        }


        public override DataSet GetOrderLookupList()
        {
            // Two statements in one batch fill two tables in order: Tables[0] holds the lists and
            // Tables[1] holds all items.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderLookupLists;SELECT * FROM Lanvoza_OrderLookupItems");
            DataSet ds = database.ExecuteDataSet(sqlStringCommand);
            // The relation links each list to its items by LookupListId. Passing false creates no
            // constraints, so an item whose list is missing does not make the add fail.
            ds.Relations.Add("orderLookupListItem", ds.Tables[0].Columns["LookupListId"], ds.Tables[1].Columns["LookupListId"], false);
            return ds;
        }
        public override IList<OrderLookupListInfo> GetOrderLookupLists()
        {
            IList<OrderLookupListInfo> orderLookupList = new List<OrderLookupListInfo>();
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderLookupLists");
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    // Rows are mapped inline here rather than through PopupOrderLookupList.
                    OrderLookupListInfo list = new OrderLookupListInfo();
                    list.Name = (string)reader["Name"];
                    list.LookupListId = (int)reader["LookupListId"];
                    // The boxed column value is unboxed straight to the enum, which needs the
                    // SelectMode column to hold the enum's underlying integer type.
                    list.SelectMode = (SelectModeTypes)reader["SelectMode"];
                    // A NULL description leaves Description at the default set by the
                    // OrderLookupListInfo constructor.
                    if (DBNull.Value != reader["Description"])
                    {
                        list.Description = (string)reader["Description"];
                    }
                    orderLookupList.Add(list);
                }
            }
            return orderLookupList;
        }
        public override IList<OrderLookupListInfo> GetUsableOrderLookupLists()
        {
            IList<OrderLookupListInfo> orderLookupList = new List<OrderLookupListInfo>();
            // The inner join drops lists that have no items, and DISTINCT collapses the repeats
            // the join produces. For example, a list with three items yields three joined rows,
            // which become one, and a list with no items yields none.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT DISTINCT oll.* FROM Lanvoza_OrderLookupLists oll INNER JOIN Lanvoza_OrderLookupItems oli ON oll.LookupListId = oli.LookupListId");
            using (IDataReader reader = database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    orderLookupList.Add(PopupOrderLookupList(reader));
                }
            }
            return orderLookupList;
        }
        public override bool AddOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            // The new LookupListId is generated by the database and is not read back into the
            // object.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderLookupLists([Name],SelectMode,Description)VALUES(@Name,@SelectMode,@Description)");
            database.AddInParameter(sqlStringCommand, "Name", DbType.String, orderLookupList.Name);
            // The SelectMode enum is passed as Int32, the same type GetOrderLookupLists unboxes it
            // back from.
            database.AddInParameter(sqlStringCommand, "SelectMode", DbType.Int32, orderLookupList.SelectMode);
            database.AddInParameter(sqlStringCommand, "Description", DbType.String, orderLookupList.Description);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }

        public override bool UpdateOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            // Updates a list by its id. Zero matched rows returns false.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_OrderLookupLists Set [Name]= @Name,SelectMode = @SelectMode,Description = @Description WHERE LookupListId = @LookupListId");
            database.AddInParameter(sqlStringCommand, "Name", DbType.String, orderLookupList.Name);
            database.AddInParameter(sqlStringCommand, "SelectMode", DbType.Int32, orderLookupList.SelectMode);
            database.AddInParameter(sqlStringCommand, "Description", DbType.String, orderLookupList.Description);
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, orderLookupList.LookupListId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }
        public override bool DeleteOrderLookupList(int orderLookupListId)
        {
            // The items are deleted before their list in a single batch. The returned count is the
            // total over both statements, so the result is true if anything was removed.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("DELETE FROM  Lanvoza_OrderLookupItems Where  LookupListId = @LookupListId; DELETE FROM Lanvoza_OrderLookupLists WHERE LookupListId = @LookupListId");
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, orderLookupListId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }
        #endregion

        #region 订单输入项
        public override bool AddOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            // Inserts an item under the list given by LookupListId. The new LookupItemId is not
            // read back.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderLookupItems(LookupListId,[Name],IsUserInputRequired,UserInputTitle,AppendMoney,CalculateMode,Remark) VALUES(@LookupListId,@Name,@IsUserInputRequired,@UserInputTitle,@AppendMoney,@CalculateMode,@Remark)");
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, orderLookupItem.LookupListId);
            database.AddInParameter(sqlStringCommand, "Name", DbType.String, orderLookupItem.Name);
            database.AddInParameter(sqlStringCommand, "IsUserInputRequired", DbType.Boolean, orderLookupItem.IsUserInputRequired);
            database.AddInParameter(sqlStringCommand, "UserInputTitle", DbType.String, orderLookupItem.UserInputTitle);
            database.AddInParameter(sqlStringCommand, "AppendMoney", DbType.Currency, orderLookupItem.AppendMoney);
            database.AddInParameter(sqlStringCommand, "CalculateMode", DbType.Int32, orderLookupItem.CalculateMode);
            database.AddInParameter(sqlStringCommand, "Remark", DbType.String, orderLookupItem.Remark);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;

        }

        public override bool UpdateOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            // Because LookupListId is also written, an update can move the item to a different
            // list.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_OrderLookupItems SET LookupListId = @LookupListId,[Name] = @Name, IsUserInputRequired = @IsUserInputRequired,UserInputTitle = @UserInputTitle, AppendMoney = @AppendMoney,CalculateMode = @CalculateMode,Remark=@Remark WHERE LookupItemId =@LookupItemId");
            database.AddInParameter(sqlStringCommand, "LookupListId", DbType.Int32, orderLookupItem.LookupListId);
            database.AddInParameter(sqlStringCommand, "Name", DbType.String, orderLookupItem.Name);
            database.AddInParameter(sqlStringCommand, "IsUserInputRequired", DbType.Boolean, orderLookupItem.IsUserInputRequired);
            database.AddInParameter(sqlStringCommand, "UserInputTitle", DbType.String, orderLookupItem.UserInputTitle);
            database.AddInParameter(sqlStringCommand, "AppendMoney", DbType.Currency, orderLookupItem.AppendMoney);
            database.AddInParameter(sqlStringCommand, "CalculateMode", DbType.Int32, orderLookupItem.CalculateMode);
            database.AddInParameter(sqlStringCommand, "Remark", DbType.String, orderLookupItem.Remark);
            database.AddInParameter(sqlStringCommand, "LookupItemId", DbType.Int32, orderLookupItem.LookupItemId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;

        }

        public override bool DeleteOrderLookupItem(int orderLookupItemId)
        {
            // Deletes one item by id. Customer option rows that refer to it are not touched by
            // this statement.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_OrderLookupItems WHERE LookupItemId =@LookupItemId");
            database.AddInParameter(sqlStringCommand, "LookupItemId", DbType.Int32, orderLookupItemId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }
        #endregion

        #region 订单管理
        public override DbQueryResult GetOrders(OrderQuery query)
        {
            // Works like GetUserOrder, but with the admin-side procedure, a query fragment built
            // without a user id, and the total read from TotalOrders.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_cs_Orders_Get");
            database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            database.AddInParameter(storedProcCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildOrdersQuery(query));
            database.AddOutParameter(storedProcCommand, "TotalOrders", DbType.Int32, 4);
            DbQueryResult result = new DbQueryResult();
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }
            // The total is read after the reader is closed, for the same output-parameter reason
            // as in GetUserOrder.
            result.TotalRecords = (int)database.GetParameterValue(storedProcCommand, "TotalOrders");
            return result;
        }
        public override int DeleteOrder(string orderId)
        {
            // The delete is done by the procedure. Its Status output is returned unchanged, so
            // what each value means is defined by the procedure.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_Order_Delete");

            database.AddInParameter(storedProcCommand, "OrderId", DbType.String, orderId);
            database.AddOutParameter(storedProcCommand, "Status", DbType.Int32,4);
            database.ExecuteNonQuery(storedProcCommand);
            // The cast needs the procedure to have set Status. A DBNull value would throw.
            return (int)database.GetParameterValue(storedProcCommand, "Status");
        }


        #endregion

        #region 立即发货
        public override int SendGoods(OrderInfo order)
        {
            // Stores the tracking number and the actual shipping mode and express company. No
            // status column is changed by this statement.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET ShipOrderNumber = @ShipOrderNumber, RealShippingModeId = @RealShippingModeId, RealModeName = @RealModeName, ExpressCompanyName = @ExpressCompanyName , ExpressCompanyAbb = @ExpressCompanyAbb WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "ShipOrderNumber", DbType.String, order.ShipOrderNumber);
            database.AddInParameter(sqlStringCommand, "RealShippingModeId", DbType.Int32, order.RealShippingModeId);
            database.AddInParameter(sqlStringCommand, "RealModeName", DbType.String, order.RealModeName);
            database.AddInParameter(sqlStringCommand, "ExpressCompanyName", DbType.String, order.ExpressCompanyName);
            database.AddInParameter(sqlStringCommand, "ExpressCompanyAbb", DbType.String, order.ExpressCompanyAbb);
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, order.OrderId);
            // Returns the affected-row count: 1 for an existing order and 0 for an unknown id.
            return database.ExecuteNonQuery(sqlStringCommand);
        }
        #endregion

        #region 订单修改
        public override int UpdateOrderAmountByOrderId(OrderInfo order)
        {
            // Stores the recomputed total, amount and profit together with the adjusted freight,
            // pay charge, discount and points, all taken from the order object.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET OrderTotal = @OrderTotal, Amount = @Amount, OrderProfit=@OrderProfit, AdjustedFreight = @AdjustedFreight, AdjustedPayCharge = @AdjustedPayCharge, AdjustedDiscount=@AdjustedDiscount, OrderPoint=@OrderPoint WHERE OrderId = @OrderId");
            database.AddInParameter(sqlStringCommand, "OrderTotal", DbType.Currency, order.GetTotal());
            database.AddInParameter(sqlStringCommand, "Amount", DbType.Currency, order.GetAmount());
            database.AddInParameter(sqlStringCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            database.AddInParameter(sqlStringCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            database.AddInParameter(sqlStringCommand, "AdjustedDiscount", DbType.Currency, order.AdjustedDiscount);
            database.AddInParameter(sqlStringCommand, "OrderPoint", DbType.Int32, order.TotalPoints);
            database.AddInParameter(sqlStringCommand, "OrderProfit", DbType.Currency, order.GetProfit());
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, order.OrderId);
            // The raw row count is returned, leaving callers to read 0 as no such order.
            return database.ExecuteNonQuery(sqlStringCommand);
        }
        #endregion

        #region 订单备忘录

        /// <summary>
        /// 根据订单ID获取订单的备忘录列表
        /// </summary>
        public override DbQueryResult OrderRemarksGetByOrderId(OrderRemarkQuery query)
        {
            // Each remark row gets an OperaterName looked up from the user view by UserId, which
            // is NULL when no user matches. The newest remarks come first. The query is not paged,
            // so TotalRecords keeps its default.
            DbCommand dbCommand = database.GetSqlStringCommand("SELECT o.*,(select UserName from vw_Users_FullUser where hi_UserId=o.UserId) as OperaterName FROM Lanvoza_OrderRemark o WHERE OrderId=@OrderId ORDER BY o.RemarkDate DESC");

            database.AddInParameter(dbCommand, "OrderId", DbType.String, query.OrderId);

            var dbQueryResult = new DbQueryResult();
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                dbQueryResult.Data = DataHelper.ConverDataReaderToDataTable(reader);
            }

            return dbQueryResult;
        }
        /// <summary>
        /// 订单备忘录的添加
        /// </summary>
        public override bool OrderRemarkAdd(OrderRemarkInfo remark)
        {
            // RemarkDate and LastDate come from the caller rather than the clock.
            DbCommand dbCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderRemark(OrderId,UserId,RemarkDate,Remark,LastDate) VALUES(@OrderId,@UserId,@RemarkDate,@Remark,@LastDate)");

            database.AddInParameter(dbCommand, "OrderId", DbType.String, remark.OrderId);
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, remark.UserId);
            database.AddInParameter(dbCommand, "RemarkDate", DbType.DateTime, remark.RemarkDate);
            database.AddInParameter(dbCommand, "Remark", DbType.String, remark.Remark);
            database.AddInParameter(dbCommand, "LastDate", DbType.DateTime, remark.LastDate);

            // True only when exactly one row is inserted.
            return database.ExecuteNonQuery(dbCommand) == 1;
        }

        public override bool UpdateOrderRemark(OrderRemarkInfo remark)
        {
            // Only the remark text changes. LastDate and the other columns keep their stored
            // values.
            DbCommand dbCommand = database.GetSqlStringCommand("UPDATE Lanvoza_OrderRemark SET Remark=@Remark WHERE RemarkId=@RemarkId");
            database.AddInParameter(dbCommand, "Remark", DbType.String, remark.Remark);
            database.AddInParameter(dbCommand, "RemarkId", DbType.Int64, remark.RemarkId);
            return database.ExecuteNonQuery(dbCommand) == 1;
        }

        public override bool OrderRemarkDelete(long remarkId)
        {
            // DELETE without FROM is valid T-SQL. True only when exactly one remark row is
            // removed.
            DbCommand dbCommand = database.GetSqlStringCommand("DELETE Lanvoza_OrderRemark WHERE RemarkId=@RemarkId");
            database.AddInParameter(dbCommand, "RemarkId", DbType.Int64, remarkId);
            return database.ExecuteNonQuery(dbCommand) == 1;
        }
        #endregion

        #region 订单留言
        public override DbQueryResult GetOrderLeaveWords(OrderLeaveWordQuery query)
        {
            // Unlike GetOrders, this paging procedure returns the total count as a second result
            // set, not as an output parameter.
            DbCommand storedProcCommand = database.GetStoredProcCommand("sp_OrderLeaveWords_Get");
            database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // The order id is embedded in the SQL text as a T-SQL string literal, with each single
            // quote doubled and a null id turned into an empty string. For example, ab'c becomes
            // 'ab''c'.
            database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, "SELECT LeaveId From Lanvoza_OrderLeaveWords Where OrderId = '" + (query.OrderId ?? string.Empty).Replace("'", "''") + "' ORDER BY LeaveId DESC");
            DbQueryResult result = new DbQueryResult();
            // The reader is managed by hand so the second result set can be read after the data
            // table is filled. The finally block closes the reader on both success and exception.
            IDataReader reader = null;
            try
            {
                reader = database.ExecuteReader(storedProcCommand);
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                // If the procedure returns no second set, TotalRecords keeps its default.
                if (reader.NextResult())
                {
                    reader.Read();
                    // The count is the first column of the first row of the second result set.
                    result.TotalRecords = reader.GetInt32(0);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return result;
        }

        public override int ReplyOrderLeaveWord(OrderLeaveWord word)
        {
            // Inserts one message. The visit flags come from the caller.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderLeaveWords( OrderId, PublishContent,UserId,PublishDate,IsAgentVisited,IsMemberVisited,IsadminVisited) VALUES(@OrderId, @PublishContent, @UserId, @PublishDate,@IsAgentVisited,@IsMemberVisited,@IsadminVisited)");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, word.OrderId);
            database.AddInParameter(sqlStringCommand, "PublishContent", DbType.String, word.PublishContent);
            database.AddInParameter(sqlStringCommand, "UserId", DbType.Int32, word.UserId);
            // PublishDate is taken from the clock here, and any date already on the word object is
            // ignored.
            database.AddInParameter(sqlStringCommand, "PublishDate", DbType.DateTime, DateTime.Now);

            database.AddInParameter(sqlStringCommand, "IsAgentVisited", DbType.Boolean, word.IsAgentVisited);
            database.AddInParameter(sqlStringCommand, "IsMemberVisited", DbType.Boolean, word.IsMemberVisited);
            database.AddInParameter(sqlStringCommand, "IsAdminVisited", DbType.Boolean, word.IsAdminVisited);
            // Returns the affected-row count, which is 1 on a normal insert.
            return database.ExecuteNonQuery(sqlStringCommand);
        }

        public override void LeaveWordReaded(string orderId)
        {
            // Flips only unread admin flags for the order. Rows already marked read are left as
            // they are.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_OrderLeaveWords SET IsAdminVisited = 1 WHERE  OrderId = @OrderId and IsAdminVisited = 0");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            database.ExecuteNonQuery(sqlStringCommand);
        }
        /// <summary>
        /// 判断是否允许发表留言
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="userId">用户ID</param>
        /// <param name="publishContent">发布的内容</param>
        /// <param name="publishDate">发布时间</param>
        public override bool IsAllowPublishOrderLeaveWord(string orderId, int userId, string publishContent, DateTime publishDate)
        {
            // Looks only at this user's latest message on the order, the one with the highest
            // LeaveId. A user with no earlier message is always allowed.
            DbCommand dbCommand = database.GetSqlStringCommand("select Top 1 * from Lanvoza_OrderLeaveWords where orderId=@orderId and userId=@userId order by LeaveId desc");
            database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            bool result = true;
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // Both sides are compared as strings. Posting the same content as the latest
                    // message, or a publishDate whose text equals the stored date's text, returns
                    // false. For example, resending the text "hello" right after "hello" is
                    // refused.
                    if (dataReader["publishContent"].ToString() == publishContent || dataReader["publishDate"].ToString() == publishDate.ToString())
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        public override void UpdateOrderLeaveWordVisitStatus(string orderId, LeaveWordUserType userType)
        {
            string sqlString = string.Empty;
            // BackUser sets the admin flag and Member sets the member flag. Any other user type
            // falls through to the agent flag.
            if (userType == LeaveWordUserType.BackUser)
            {
                sqlString = "update Lanvoza_OrderLeaveWords set IsadminVisited=1 where orderId=@orderId";
            }
            else if (userType == LeaveWordUserType.Member)
            {
                sqlString = "update Lanvoza_OrderLeaveWords set IsMemberVisited=1 where orderId=@orderId";
            }
            else
            {
                sqlString = "update Lanvoza_OrderLeaveWords set IsAgentVisited=1 where orderId=@orderId";
            }
            // The chosen update marks every message of the order for that user type, whether it
            // was read before or not.
            DbCommand dbCommand = database.GetSqlStringCommand(sqlString);
            database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion
        #region 订单添加商品

        /// <summary>
        /// 获取经销商利润
        /// </summary>
        public override decimal GetAgentProfit(int productId, int memberRankId, int agentRnakId)
        {
            // Profit is the member-rank price minus the agent-rank price, and each side falls back
            // to the product's SalePrice when no rank price row exists. For example, SalePrice
            // 100, no member-rank row and an agent-rank price of 80 gives 100 − 80 = 20.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("SELECT (ISNULL((SELECT SalePrice FROM Lanvoza_ProductPrices WHERE ProductId=p.ProductId AND RankId = @UserRankId), p.SalePrice) -  ISNULL((SELECT SalePrice FROM Lanvoza_ProductPrices WHERE ProductId=p.ProductId AND RankId = @AgetnRnakId), p.SalePrice)) AS Profit FROM Lanvoza_Products p where p.ProductId = @ProductId");
            database.AddInParameter(sqlStringCommand, "UserRankId", DbType.Int32, memberRankId);
            database.AddInParameter(sqlStringCommand, "AgetnRnakId", DbType.Int32, agentRnakId);
            database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
            object profit = database.ExecuteScalar(sqlStringCommand);
            // An unknown product returns no row, so ExecuteScalar gives null, and a NULL profit
            // gives DBNull. Both cases return 0.
            if ((profit == null) || (profit == DBNull.Value))
            {
                return 0M;
            }
            return (decimal)profit;
        }


        public override bool DeleteOrderProduct(long orderItemId, string orderId)
        {
            // The COUNT > 1 condition keeps an order's last remaining item. Deleting the only item
            // affects 0 rows and returns false, as does an item id that belongs to another order.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("DELETE FROM Lanvoza_OrderItems WHERE ItemId = @ItemId AND OrderId = @OrderId AND (SELECT COUNT(*) FROM Lanvoza_OrderItems WHERE OrderId = @OrderId) > 1;");
            database.AddInParameter(sqlStringCommand, "ItemId", DbType.Int64, orderItemId);
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }

        public override bool UpdateOrderProductQuantity(long orderItemId, string orderId, int quantity, int shipmentQuantity, decimal itemAdjustedPrice,string remark)
        {
            // Matching on both item id and order id means an item from another order is never
            // changed.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("UPDATE Lanvoza_OrderItems SET Quantity=@Quantity, ShipmentQuantity = @ShipmentQuantity, ItemAdjustedPrice = @ItemAdjustedPrice, Remark = @Remark WHERE ItemId = @ItemId AND OrderId = @OrderId;");
            database.AddInParameter(sqlStringCommand, "Quantity", DbType.Int32, quantity);
            database.AddInParameter(sqlStringCommand, "ShipmentQuantity", DbType.Int32, shipmentQuantity);
            database.AddInParameter(sqlStringCommand, "ItemAdjustedPrice", DbType.Currency, itemAdjustedPrice);
            database.AddInParameter(sqlStringCommand, "Remark", DbType.String, remark);
            database.AddInParameter(sqlStringCommand, "ItemId", DbType.Int64, orderItemId);
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, orderId);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }

        public override LineItemInfo GetLineItemInfoBySku(string orderId, int rankId, string sku, int quantity)
        {
            LineItemInfo ii = new LineItemInfo();
            // The left join picks the rank-specific price when one exists. ISNULL falls back to
            // the product SalePrice, and a missing SKU price counts as 0.
            DbCommand cmd = database.GetSqlStringCommand("SELECT s.SKU, s.ProductId, s.Stock, ISNULL(s.Price, 0.00) AS SKUPrice, s.AttributeNames, s.AttributeValues, p.ThumbnailsUrl, p.ProductName,ISNULL(pp.SalePrice, p.SalePrice) AS SalePrice, ISNULL(p.CostPrice, 0.00) AS CostPrice, p.Weight FROM Lanvoza_SKUs s INNER JOIN Lanvoza_Products p ON s.ProductId = p.ProductId LEFT OUTER JOIN Lanvoza_ProductPrices pp ON s.ProductId = pp.ProductId AND pp.RankId = @RankId WHERE s.SKU = @SKU");
            database.AddInParameter(cmd, "SKU", DbType.String, sku);
            database.AddInParameter(cmd, "RankId", DbType.Int32, rankId);
            using (IDataReader reader = database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    // orderId is not used by the query. It is only copied into the new line item.
                    ii.OrderId = orderId;
                    ii.ProductId = (int) reader["ProductId"];
                    ii.SKU = sku;
                    ii.Quantity = quantity;
                    // ShipmentQuantity starts equal to the ordered quantity.
                    ii.ShipmentQuantity = quantity;
                    ii.ItemCostPrice = (decimal) reader["CostPrice"];
                    // The list price and the adjusted price both start as SalePrice plus SKU
                    // price. For example, 50 + 5 gives 55 for both.
                    ii.ItemListPrice = ((decimal)reader["SalePrice"]) + ((decimal)reader["SKUPrice"]);
                    ii.ItemAdjustedPrice = ((decimal)reader["SalePrice"]) + ((decimal)reader["SKUPrice"]);
                    ii.ItemDescription = (string) reader["ProductName"];
                    // Stock, Weight and ThumbnailsUrl are set only when their column is not NULL,
                    // and otherwise keep their defaults.
                    if (reader["Stock"] != DBNull.Value)
                    {
                        ii.Stock = new int?((int) reader["Stock"]);
                    }
                    if (reader["Weight"] != DBNull.Value)
                    {
                        ii.ItemWeight = (int) reader["Weight"];
                    }
                    if (reader["ThumbnailsUrl"] != DBNull.Value)
                    {
                        ii.ThumbnailsUrl = (string) reader["ThumbnailsUrl"];
                    }
                    // Both comma lists must be non-empty. Names and values are paired by position.
                    // For example, Color,Size with Red,L builds Color:Red,Size:L, with a trailing
                    // comma.
                    if (!string.IsNullOrEmpty(reader["AttributeNames"] as string) && !string.IsNullOrEmpty(reader["AttributeValues"] as string))
                    {
                        string[] attributeNames = ((string)reader["AttributeNames"]).Split(new char[] { ',' });
                        string[] attributeValues = ((string)reader["AttributeValues"]).Split(new char[] { ',' });
                        for (int i = 0; i < attributeNames.Length; i++)
                        {
                            ii.ItemAttribute = ii.ItemAttribute + attributeNames[i] + ":" + attributeValues[i] + ",";
                        }
                    }
                    // When attributes were built, the trailing comma is cut and the SKU price is
                    // appended in parentheses after Sales.ScaleMoney and Sales.FormatMoney. With
                    // no attributes, ItemAttribute stays null and this step is skipped.
                    if(ii.ItemAttribute != null)
                        ii.ItemAttribute = ii.ItemAttribute.Substring(0, ii.ItemAttribute.Length - 1) + "(" + Sales.FormatMoney(Sales.ScaleMoney((decimal)reader["SKUPrice"])) + ")";
                }
                else
                {
                    // An unknown SKU returns null, and the object created above is discarded.
                    ii = null;
                }
            }
            return ii;
        }

        public override bool AddProductToOrder(LineItemInfo lineItem)
        {
            // A LineItemInfo from GetLineItemInfoBySku sets every field this insert reads except
            // Remark and Deduct. Some of those fields stay unset when their columns were NULL.
            DbCommand sqlStringCommand = database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderItems(OrderId, ProductId, SKU, Quantity, ShipmentQuantity, CostPrice, ListPrice, AdjustedPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription, ItemAttribute, ThumbnailsUrl, Remark, Weight,Deduct) VALUES(@OrderId, @ProductId, @SKU, @Quantity, @ShipmentQuantity, @CostPrice, @ListPrice, @AdjustedPrice, @ItemListPrice, @ItemAdjustedPrice, @ItemDescription, @ItemAttribute, @ThumbnailsUrl, @Remark, @Weight, @Deduct)");
            database.AddInParameter(sqlStringCommand, "OrderId", DbType.String, lineItem.OrderId);
            database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, lineItem.ProductId);
            database.AddInParameter(sqlStringCommand, "SKU", DbType.String, lineItem.SKU);
            database.AddInParameter(sqlStringCommand, "Quantity", DbType.Int32, lineItem.Quantity);
            database.AddInParameter(sqlStringCommand, "ShipmentQuantity", DbType.Int32, lineItem.ShipmentQuantity);
            database.AddInParameter(sqlStringCommand, "CostPrice", DbType.Currency, lineItem.ItemCostPrice);
            // ListPrice and ItemListPrice both receive ItemListPrice, and the two adjusted columns
            // both receive ItemAdjustedPrice, so each pair starts out equal.
            database.AddInParameter(sqlStringCommand, "ListPrice", DbType.Currency, lineItem.ItemListPrice);
            database.AddInParameter(sqlStringCommand, "AdjustedPrice", DbType.Currency, lineItem.ItemAdjustedPrice);
            database.AddInParameter(sqlStringCommand, "ItemListPrice", DbType.Currency, lineItem.ItemListPrice);
            database.AddInParameter(sqlStringCommand, "ItemAdjustedPrice", DbType.Currency, lineItem.ItemAdjustedPrice);
            database.AddInParameter(sqlStringCommand, "ItemDescription", DbType.String, lineItem.ItemDescription);
            database.AddInParameter(sqlStringCommand, "ItemAttribute", DbType.String, lineItem.ItemAttribute);
            database.AddInParameter(sqlStringCommand, "ThumbnailsUrl", DbType.String, lineItem.ThumbnailsUrl);
            database.AddInParameter(sqlStringCommand, "Remark", DbType.String, lineItem.Remark);
            database.AddInParameter(sqlStringCommand, "Weight", DbType.Int32, lineItem.ItemWeight);
            // Deduct is sent as Decimal, while the price columns use Currency.
            database.AddInParameter(sqlStringCommand, "Deduct", DbType.Decimal, lineItem.Deduct);
            return database.ExecuteNonQuery(sqlStringCommand) > 0;
        }
        #endregion
    }
}
