/*
 * Implements the account-side data operations against a SQL database: favorites, shipping
 * addresses, payment modes, orders and refunds, coupons, points, reviews, group purchases, balance
 * records, card records and member ranks. Every method goes through the one data helper built in
 * the constructor, obtaining either a stored-procedure command or an inline parameterized SQL
 * command from its Database object. Paged reads pass a SQL fragment built by SqlGenerator in a
 * SqlPopulate or sqlPopulate parameter and return the total either from a second result set or
 * from an output parameter. Write operations mostly report success either through a Status output
 * parameter compared against ActionStatus.Success or through the affected-row count. Methods that
 * take a DbTransaction join the caller's transaction when one is passed; only the payment-mode
 * write opens its own transaction.
 */
namespace Lanvoza.SqlBusinessDataProvider
{
    using Lanvoza.Business;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SqlCommonDataProvider;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// SQL-backed implementation of AccountDataProvider whose only state is the data helper chosen
    /// at construction, so one instance always talks to one configured database.
    /// </summary>
    public class Account : AccountDataProvider
    {
        /// <summary>
        /// Holds the helper whose Database member builds, parameterizes and executes every command
        /// in this class; it is assigned once in a constructor and never replaced afterwards.
        /// </summary>
        private Lanvoza.Common.DataHelperProvider dataHelper = null;

        /// <summary>
        /// Exposes the same helper instance that this class uses, so callers that share it reach
        /// the same database configuration.
        /// </summary>
        public Lanvoza.Common.DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }

        /// <summary>
        /// Uses the helper's default provider configuration.
        /// </summary>
        public Account()
        {
            dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// Binds the helper to the named provider configuration, so every command from this
        /// instance runs against that configuration.
        /// </summary>
        public Account(string providerName)
        {
            dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// Pages through a user's favorites using the procedure for the agent side. The first
        /// result set holds the rows of the requested page, keyed by FavoriteId. The second result
        /// set holds the total, whose first column becomes TotalRecords. If the second set has no
        /// row, TotalRecords keeps its default.
        /// </summary>
        public override RecordSet<int, FavoriteBrowseItem> GetFavoriteByAgent(int userId, string tags, Pagination page)
        {
            RecordSet<int, FavoriteBrowseItem> favorites = new RecordSet<int, FavoriteBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_Favorites_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            // The stored procedure receives a SQL fragment built from the user and the tag filter,
            // instead of the tags themselves.
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildFavoriteQuery(userId, tags, dataHelper));
            // The procedure declares this output parameter, but the total this method returns
            // comes from the second result set.
            dataHelper.Database.AddOutParameter(dbCommand, "TotalFavorites", DbType.Int32, 4);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each row is keyed by its FavoriteId and mapped into a FavoriteBrowseItem, so
                    // the dictionary holds exactly the rows of the current page.
                    favorites.RecordDictionary.Add((int)reader["FavoriteId"], FavoriteDataMapper(reader));
                }

                // Moves to the count result set. The count is read only if that set yields a row.
                reader.NextResult();
                if (reader.Read())
                {
                    favorites.TotalRecords = reader.GetInt32(0);
                }
            }
            return favorites;
        }

        /// <summary>
        /// Same flow as the agent variant: the same parameters and the same SQL fragment, with the
        /// page rows first and the total second, but calling the procedure for the member side.
        /// </summary>
        public override RecordSet<int, FavoriteBrowseItem> GetFavoriteByMember(int userId, string tags, Pagination page)
        {
            RecordSet<int, FavoriteBrowseItem> favorites = new RecordSet<int, FavoriteBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_Favorites_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildFavoriteQuery(userId, tags, dataHelper));
            dataHelper.Database.AddOutParameter(dbCommand, "TotalFavorites", DbType.Int32, 4);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    favorites.RecordDictionary.Add((int)reader["FavoriteId"], FavoriteDataMapper(reader));
                }

                reader.NextResult();
                if (reader.Read())
                {
                    favorites.TotalRecords = reader.GetInt32(0);
                }
            }
            return favorites;
        }

        /// <summary>
        /// Overwrites both tags and remark for one favorite and returns the number of rows
        /// affected, which is 0 when the id does not exist.
        /// </summary>
        public override int UpdateFavorite(int favoriteId, string tags, string remark)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Favorite SET Tags = @Tags, Remark = @Remark WHERE FavoriteId = @FavoriteId");
            dataHelper.Database.AddInParameter(dbCommand, "Tags", DbType.String, tags);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, remark);
            dataHelper.Database.AddInParameter(dbCommand, "FavoriteId", DbType.Int32, favoriteId);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the number of rows deleted, which is 0 when no favorite has that id.
        /// </summary>
        public override int DeleteFavorite(int favoriteId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Favorite WHERE FavoriteId = @FavoriteId");
            dataHelper.Database.AddInParameter(dbCommand, "FavoriteId", DbType.Int32, favoriteId);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// True when the user has at least one favorite row for the product, whether that is one
        /// row or several.
        /// </summary>
        public override bool IsInFavorite(int userId, int productId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(FavoriteId) FROM Lanvoza_Favorite WHERE UserId = @UserId AND ProductId = @ProductId");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);

            // COUNT returns an int, so the direct cast matches the scalar's type.
            return (int)dataHelper.Database.ExecuteScalar(dbCommand) > 0;
        }

        /// <summary>
        /// Inserts one favorite row and returns the affected-row count. Nothing here checks for an
        /// existing entry, so callers that want one row per product can check IsInFavorite first.
        /// </summary>
        public override int AddProductToFavorite(int userId, int productId, string tags, string remark)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_Favorite(ProductId, UserId, Tags, Remark)" + "VALUES(@ProductId, @UserId, @Tags, @Remark)");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "Tags", DbType.String, tags);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, remark);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// One stored procedure serves create, update and delete; the action value tells it which
        /// to do, and its Status output becomes the returned status.
        /// </summary>
        public override ShippingAddressActionStatus CreateUpdateDeleteShippingAddress(Lanvoza.Common.ShippingAddressInfo shippingAddress, DataProviderAction action)
        {
            // With no address there is nothing to send, so the method returns UnknowError without
            // touching the database.
            if (shippingAddress == null)
            {
                return ShippingAddressActionStatus.UnknowError;
            }

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_ShippingAddress_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            // Registered before the conditional parameters so it is present for every action.
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            // ShippingId is sent for update and delete only; on create the procedure decides the
            // new row's id itself.
            if (action != DataProviderAction.Create)
            {
                dataHelper.Database.AddInParameter(dbCommand, "ShippingId", DbType.Int32, shippingAddress.ShippingId);
            }

            // Delete needs only the id, so the address fields are sent for create and update only.
            if (action != DataProviderAction.Delete)
            {
                dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, shippingAddress.RegionId);
                dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, shippingAddress.UserId);
                dataHelper.Database.AddInParameter(dbCommand, "ShipTo", DbType.String, shippingAddress.ShipTo);
                dataHelper.Database.AddInParameter(dbCommand, "Address", DbType.String, shippingAddress.Address);
                dataHelper.Database.AddInParameter(dbCommand, "Zipcode", DbType.String, shippingAddress.Zipcode);
                dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, shippingAddress.EmailAddress);
                dataHelper.Database.AddInParameter(dbCommand, "TelPhone", DbType.String, shippingAddress.TelPhone);
                dataHelper.Database.AddInParameter(dbCommand, "CellPhone", DbType.String, shippingAddress.CellPhone);
            }

            dataHelper.Database.ExecuteNonQuery(dbCommand);

            // The output parameter's int is converted straight into the enum, so the procedure's
            // status codes must line up with ShippingAddressActionStatus values.
            return (ShippingAddressActionStatus)(int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// Returns every saved address of the user in reader order; the list is empty, not null,
        /// when the user has none.
        /// </summary>
        public override IList<Lanvoza.Common.ShippingAddressInfo> GetShippingAddress(int userId)
        {

            IList<Lanvoza.Common.ShippingAddressInfo> shippingList = new List<Lanvoza.Common.ShippingAddressInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserShippingAddresses WHERE " + " UserID = @UserID");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    shippingList.Add(Lanvoza.Common.DataMapper.PopupShippingAddress(reader));
                }
            }

            return shippingList;
        }

        /// <summary>
        /// Reads at most the first matching row: any row means the user has an address, and no rows
        /// give false.
        /// </summary>
        public override bool HaveShippingAddress(int userId)
        {
            bool result = false;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT RegionId FROM Lanvoza_UserShippingAddresses WHERE " + " UserID = @UserID");
            dataHelper.Database.AddInParameter(dbCommand, "UserID", DbType.Int32, userId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a shipping address to its region through a subquery. The result is null when no
        /// region matches, including when the shipping id is unknown.
        /// </summary>
        public override Lanvoza.Common.RegionsInfo GetRegionByShipping(int shippingId)
        {
            Lanvoza.Common.RegionsInfo regions = null;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE RegionId = (SELECT RegionId FROM Lanvoza_UserShippingAddresses WHERE ShippingId = @ShippingId)");
            dataHelper.Database.AddInParameter(dbCommand, "ShippingId", DbType.Int32, shippingId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    regions = Lanvoza.Common.DataMapper.PopupRegion(reader);
                }
            }
            return regions;
        }

        /// <summary>
        /// Returns null when no address has that id; otherwise the first matching row is mapped.
        /// </summary>
        public override Lanvoza.Common.ShippingAddressInfo GetUserShippingAddress(int shippingId)
        {
            Lanvoza.Common.ShippingAddressInfo shippingAddress = null;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserShippingAddresses WHERE ShippingId = @ShippingId");
            dataHelper.Database.AddInParameter(dbCommand, "ShippingId", DbType.Int32, shippingId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    shippingAddress = Lanvoza.Common.DataMapper.PopupShippingAddress(reader);
                }
            }

            return shippingAddress;
        }

        /// <summary>
        /// Creates, updates or deletes a payment mode, together with its supported currency codes
        /// when there are any. With currencies present on create or update, the mode write and the
        /// currency rewrite run in one transaction on a dedicated connection. Otherwise the mode
        /// procedure runs on its own and its status is returned.
        /// </summary>
        public override Lanvoza.SalesManagement.Components.PaymentModeActionStatus CreateUpdateDeletePaymentMode(Lanvoza.SalesManagement.Components.PaymentModeInfo paymentMode, DataProviderAction action)
        {
            if (paymentMode == null)
            {
                return Lanvoza.SalesManagement.Components.PaymentModeActionStatus.UnknowError;
            }

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_PaymentMode_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            // On create, ModeId is an output so that the new id can be read back for the currency
            // inserts. Otherwise it identifies the existing mode.
            if (action == DataProviderAction.Create)
            {
                dataHelper.Database.AddOutParameter(dbCommand, "ModeId", DbType.Int32, 4);
            }
            else
            {
                dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, paymentMode.ModeId);
            }

            if (action != DataProviderAction.Delete)
            {
                dataHelper.Database.AddInParameter(dbCommand, "MerchantCode", DbType.String, paymentMode.MerchantCode);
                dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, paymentMode.EmailAddress);
                dataHelper.Database.AddInParameter(dbCommand, "SecretKey", DbType.String, paymentMode.SecretKey);
                dataHelper.Database.AddInParameter(dbCommand, "SecondKey", DbType.String, paymentMode.SecondKey);
                dataHelper.Database.AddInParameter(dbCommand, "Password", DbType.String, paymentMode.Password);
                dataHelper.Database.AddInParameter(dbCommand, "Partner", DbType.String, paymentMode.Partner);
                dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, paymentMode.Name);
                dataHelper.Database.AddInParameter(dbCommand, "Description", DbType.String, paymentMode.Description);
                dataHelper.Database.AddInParameter(dbCommand, "Gateway", DbType.String, paymentMode.Gateway);
                // DisplaySequence is sent only when it is positive. For 0 or negative values the
                // parameter is omitted, and the procedure's own handling of a missing value
                // applies.
                if (paymentMode.DisplaySequence > 0)
                {
                    dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, paymentMode.DisplaySequence);
                }
                dataHelper.Database.AddInParameter(dbCommand, "Charge", DbType.Currency, paymentMode.Charge);
                dataHelper.Database.AddInParameter(dbCommand, "IsPercent", DbType.Boolean, paymentMode.IsPercent);
            }
            // Stays UnknowError unless an execution path below assigns the procedure's status.
            Lanvoza.SalesManagement.Components.PaymentModeActionStatus status = Lanvoza.SalesManagement.Components.PaymentModeActionStatus.UnknowError;

            // A delete never rewrites currencies. Create or update with an empty currency list
            // also takes the simpler path below.
            if (action != DataProviderAction.Delete && paymentMode.SupportedCurrencys.Count > 0)
            {
                //需要创建事务
                using (DbConnection myConnection = dataHelper.Database.CreateConnection())
                {
                    myConnection.Open();
                    DbTransaction myTrans = myConnection.BeginTransaction();
                    try
                    {
                        // Runs the mode procedure inside the transaction, so the later currency
                        // statements can be rolled back together with it.
                        dataHelper.Database.ExecuteNonQuery(dbCommand, myTrans);

                        status = (Lanvoza.SalesManagement.Components.PaymentModeActionStatus)(int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
                        // Example: on create the procedure might return ModeId 12, and the
                        // currency rows are tied to 12. On update the caller's ModeId is reused.
                        int modeId = action == DataProviderAction.Create ? (int)dataHelper.Database.GetParameterValue(dbCommand, "ModeId") : paymentMode.ModeId;

                        if (status == Lanvoza.SalesManagement.Components.PaymentModeActionStatus.Success)
                        {
                            // A placeholder text; CommandText is replaced below once the whole
                            // batch has been built.
                            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(" ");
                            dataHelper.Database.AddInParameter(cmd, "ModeId", DbType.Int32, modeId);
                            StringBuilder sb = new StringBuilder();

                            // On update the existing currency rows are removed first, so the
                            // stored set becomes exactly the new list instead of a union with the
                            // old one.
                            if (action == DataProviderAction.Update)
                            {
                                sb.Append("DELETE  From  Lanvoza_PaymentCurrencys Where ModeId=@ModeId ");
                            }
                            // A SQL Server variable that collects @@ERROR after each insert; a
                            // nonzero sum means at least one insert failed.
                            sb.Append(" DECLARE @intErrorCode INT;SET @intErrorCode = 0;");
                            int i = 0;
                            foreach (string code in paymentMode.SupportedCurrencys)
                            {

                                // Each code gets its own numbered parameter. With codes USD and
                                // EUR the batch holds two inserts, one using @Code0 and one using
                                // @Code1, each followed by adding @@ERROR to the accumulator.
                                sb.Append("INSERT INTO Lanvoza_PaymentCurrencys(ModeId,Code) Values(")
                                        .Append("@ModeId")
                                        .Append(",@Code").Append(i)
                                        .Append(");SET @intErrorCode = @intErrorCode + @@ERROR;");
                                dataHelper.Database.AddInParameter(cmd, "Code" + i, DbType.String, code);
                                ++i;

                            }
                            // The batch ends by selecting the accumulated error value, which
                            // ExecuteScalar returns.
                            cmd.CommandText = (sb.Append("SELECT @intErrorCode;").ToString());
                            int errorCode = (int)dataHelper.Database.ExecuteScalar(cmd, myTrans);
                            // Commit only when every insert reported no error; otherwise the mode
                            // write is undone as well and the status drops to UnknowError.
                            if (errorCode == 0)
                            {
                                myTrans.Commit();
                            }
                            else
                            {
                                myTrans.Rollback();
                                status = Lanvoza.SalesManagement.Components.PaymentModeActionStatus.UnknowError;
                            }


                        }
                        else
                        {
                            // The procedure reported a non-success status, so the transaction is
                            // rolled back and that status is returned unchanged.
                            myTrans.Rollback();
                        }
                    }
                    catch
                    {
                        // Any exception from the statements undoes the whole transaction and is
                        // reported only as UnknowError; nothing is rethrown.
                        myTrans.Rollback();
                        status = Lanvoza.SalesManagement.Components.PaymentModeActionStatus.UnknowError;
                    }
                    // Closes the dedicated connection once the transaction has been committed or
                    // rolled back.
                    myConnection.Close();

                }

            }
            else
            {
                // No transaction is opened here: a single procedure call carries the whole change.
                dataHelper.Database.ExecuteNonQuery(dbCommand);

                status = (Lanvoza.SalesManagement.Components.PaymentModeActionStatus)(int)dataHelper.Database.GetParameterValue(dbCommand, "Status");

            }

            return status;
        }

        /// <summary>
        /// Loads one payment mode together with its currency codes in a single round trip. When no
        /// mode matches, an empty new instance is returned, not null.
        /// </summary>
        public override Lanvoza.SalesManagement.Components.PaymentModeInfo GetPaymentMode(int modeId, int userId)
        {
            Lanvoza.SalesManagement.Components.PaymentModeInfo paymentMode = new Lanvoza.SalesManagement.Components.PaymentModeInfo();
            // Two SELECT statements in one batch give two result sets: the mode row first, then
            // its currency codes.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PaymentModes WHERE " + "ModeId = @ModeId " + "SELECT Code FROM Lanvoza_PaymentCurrencys WHERE ModeId = @ModeId");
            dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, modeId);
            dataHelper.Database.AddInParameter(dbCommand, "UserID", DbType.Int32, userId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // With no matching row, the instance created above is kept, so callers receive a
                // default object.
                if (reader.Read())
                {
                    paymentMode = Lanvoza.Common.DataMapper.PopupPayment(reader);
                }

                // Every Code row in the second set is appended to SupportedCurrencys on whichever
                // instance was kept.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        paymentMode.SupportedCurrencys.Add(reader.GetString(0));
                    }
                }
            }

            return paymentMode;
        }

        /// <summary>
        /// Returns all payment modes ordered by DisplaySequence. Currency lists are not loaded
        /// here, unlike in GetPaymentMode.
        /// </summary>
        public override IList<Lanvoza.SalesManagement.Components.PaymentModeInfo> GetPaymentModes(int userId)
        {
            IList<Lanvoza.SalesManagement.Components.PaymentModeInfo> paymentModeList = new List<Lanvoza.SalesManagement.Components.PaymentModeInfo>();

            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PaymentModes " + "Order by DisplaySequence ");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    paymentModeList.Add(Lanvoza.Common.DataMapper.PopupPayment(reader));
                }
            }

            return paymentModeList;
        }

        /// <summary>
        /// Pages the user's orders through a stored procedure fed by a SQL fragment built from the
        /// user and the query. It returns the page as a DataTable and the total through the out
        /// parameter.
        /// </summary>
        public override DataTable GetUserOrder(int userId, Lanvoza.Common.OrdersQuery query, out int totalUserOrders)
        {
            DataTable dtUserOrders = null;
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_UserOrders_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserOrdersQuery(userId, query, dataHelper));
            dataHelper.Database.AddOutParameter(dbCommand, "TotalUserOrders", DbType.Int32, 4);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                dtUserOrders = dataHelper.ConverDataReaderToDataTable(reader);
            }

            // The output value is read only after the reader is disposed, because output
            // parameters are filled in once the result stream is closed.
            totalUserOrders = (int)dataHelper.Database.GetParameterValue(dbCommand, "TotalUserOrders");

            return dtUserOrders;
        }

        /// <summary>
        /// Counts the user's orders that have a TRADE_FINISHED status-change record. The IN
        /// subquery counts an order once, even if it has several such records.
        /// </summary>
        public override int GetUserOrderCount(int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(OrderId) FROM Lanvoza_Orders WHERE UserId = @UserId AND OrderId IN (SELECT OrderId FROM Lanvoza_OrderStatusChanges WHERE StatusCode = 'TRADE_FINISHED')");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            return (int)dataHelper.Database.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Sums the adjusted totals of the user's finished orders. Each part that may be NULL is
        /// replaced by 0, so one missing adjustment does not make that order's sum NULL.
        /// </summary>
        public override decimal GetUserOrderTotalAmount(int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT SUM(Amount + ISNULL(AdjustedDiscount,0) + ISNULL(AdjustedFreight,0) + ISNULL(AdjustedPayCharge,0) + ISNULL(OptionPrice,0))" + "FROM vw_Orders_Price WHERE UserId = @UserId AND OrderId IN (SELECT OrderId FROM Lanvoza_OrderStatusChanges WHERE StatusCode = 'TRADE_FINISHED')");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            object totalAmount = dataHelper.Database.ExecuteScalar(dbCommand);
            // SUM over no rows gives NULL, which arrives as DBNull, so a user with no finished
            // orders returns 0 instead of failing the cast.
            if (totalAmount == DBNull.Value)
            {
                return 0;
            }

            return (decimal)totalAmount;
        }

        /// <summary>
        /// Records a status change that the user made on an order, through a stored procedure
        /// stamped with the current UTC time. It returns true only when the procedure's Status
        /// equals ActionStatus.Success.
        /// </summary>
        public override bool UserOptionOrder(string orderId, Lanvoza.Common.OrderStatus statusCode, string statusMessage, Lanvoza.SalesManagement.Components.OrderActions actionCode, int userId, string userName, DbTransaction dbTran)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_Order_UserOption");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddInParameter(dbCommand, "StatusCode", DbType.String, statusCode.ToString());
            dataHelper.Database.AddInParameter(dbCommand, "StatusMessage", DbType.String, statusMessage);
            dataHelper.Database.AddInParameter(dbCommand, "ActionCode", DbType.String, actionCode.ToString());
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.String, userId);
            dataHelper.Database.AddInParameter(dbCommand, "Username", DbType.String, userName);
            dataHelper.Database.AddInParameter(dbCommand, "ChangeDate", DbType.DateTime, DateTime.UtcNow);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            // With a caller's transaction the command joins it, so the caller's commit or rollback
            // covers this change; without one it runs on its own.
            if (dbTran != null)
            {
                dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
            }
            else
            {
                dataHelper.Database.ExecuteNonQuery(dbCommand);
            }
            int status = (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");

            return status == (int)Lanvoza.Common.ActionStatus.Success;
        }

        /// <summary>
        /// Inserts one refund header row and returns true when at least one row was written. A null
        /// input returns false without a database call.
        /// </summary>
        public override bool RequestRefundOrders(Lanvoza.Common.RefundOrderInfo refundOrder, DbTransaction dbTran)
        {
            if (refundOrder == null)
            {
                return false;
            }

            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_RefundOrders(OrderId,IsOrderRefund,TotalBalance,Remark)" + " VALUES(@OrderId,@IsOrderRefund,@TotalBalance,@Remark)");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, refundOrder.OrderId);
            dataHelper.Database.AddInParameter(dbCommand, "IsOrderRefund", DbType.Boolean, refundOrder.IsOrderRefund);
            dataHelper.Database.AddInParameter(dbCommand, "TotalBalance", DbType.Currency, refundOrder.TotalBalance);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, refundOrder.Remark);
            if (dbTran != null)
            {
                return (dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) > 0);
            }
            else
            {
                return (dataHelper.Database.ExecuteNonQuery(dbCommand) > 0);
            }
        }

        /// <summary>
        /// Inserts one refund item row per element, optionally inside the caller's transaction. It
        /// returns true only when the number of rows written equals the number of elements. A null
        /// list returns false.
        /// </summary>
        public override bool RequestRefundOrderItems(ArrayList refundOrderItems, DbTransaction dbTran)
        {
            if (refundOrderItems == null)
            {
                return false;
            }

            int count = 0;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_RefundOrderItems" + " (OrderId,ItemId,Quantity)" + " VALUES(@OrderId,@ItemId,@Quantity)");
            // The parameters are declared once without values and refilled for each item, so a
            // single command object serves every insert.
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String);
            dataHelper.Database.AddInParameter(dbCommand, "ItemId", DbType.Int64);
            dataHelper.Database.AddInParameter(dbCommand, "Quantity", DbType.Int32);

            foreach (Lanvoza.Common.RefundOrderItemsInfo items in refundOrderItems)
            {
                dataHelper.Database.SetParameterValue(dbCommand, "OrderId", items.OrderId);
                dataHelper.Database.SetParameterValue(dbCommand, "ItemId", items.ItemId);
                dataHelper.Database.SetParameterValue(dbCommand, "Quantity", items.Quantity);
                if (dbTran != null)
                {
                    count += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
                }
                else
                {
                    count += dataHelper.Database.ExecuteNonQuery(dbCommand);
                }
            }
            // Example: three items, each inserting one row, give a count of 3, which equals Count,
            // so the result is true. An empty list gives 0 == 0, which is also true.
            if (count == refundOrderItems.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the refund header and its items in one batch. True means the batch reported at
        /// least one affected row, which can come from either table.
        /// </summary>
        public override bool DeleteRefundOrder(string orderId, DbTransaction dbTran)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_RefundOrders WHERE OrderId = @OrderId; " + "DELETE FROM Lanvoza_RefundOrderItems WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            if (dbTran != null)
            {
                return (dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) > 0);
            }
            else
            {
                return (dataHelper.Database.ExecuteNonQuery(dbCommand) > 0);
            }
        }

        /// <summary>
        /// Pays an order from the user's account balance. It checks the usable balance first, then
        /// passes the order total, the new balance and a hash of that balance to the payment
        /// procedure, and returns true only on a Success status.
        /// </summary>
        public override bool PayForOrder(Lanvoza.Common.OrderInfo order)
        {
            decimal total = order.GetTotal();
            Lanvoza.Common.AccountSummaryInfo summaryInfo = Lanvoza.Common.MemberDataProvider.Instance().GetAccountSummary(order.UserId);
            // Example: AccountAmount 500 and an order total of 120 give a balance of 380, the
            // value sent and hashed below.
            decimal balance = summaryInfo.AccountAmount - total;

            // The check uses UseableBalance, not AccountAmount. Example: usable 100 against a
            // total of 120 returns false before any database call.
            if (summaryInfo.UseableBalance < total)
            {
                return false;
            }

            // The invariant culture fixes the decimal separator, so the hashed text does not
            // depend on the thread's culture settings.
            string verifyCode = Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_Order_UserPay");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            // The status stored is the one that ActionToStatusMapper gives for BUYER_PAY, and
            // BUYER_PAY itself is stored as the action code.
            dataHelper.Database.AddInParameter(dbCommand, "StatusCode", DbType.String, Lanvoza.Common.ActionToStatusMapper.GetActionStatus(Lanvoza.SalesManagement.Components.OrderActions.BUYER_PAY).ToString());
            dataHelper.Database.AddInParameter(dbCommand, "StatusMessage", DbType.String, string.Empty);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, order.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "Username", DbType.String, order.Username);
            dataHelper.Database.AddInParameter(dbCommand, "ActionCode", DbType.String, Lanvoza.SalesManagement.Components.OrderActions.BUYER_PAY.ToString());
            dataHelper.Database.AddInParameter(dbCommand, "ChangeDate", DbType.DateTime, DateTime.UtcNow);
            dataHelper.Database.AddInParameter(dbCommand, "Expenses", DbType.Currency, total);
            dataHelper.Database.AddInParameter(dbCommand, "Balance", DbType.Currency, balance);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, verifyCode);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            dataHelper.Database.ExecuteNonQuery(dbCommand);
            int status = (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");

            return status == (int)Lanvoza.Common.ActionStatus.Success;
        }

        /// <summary>
        /// Replaces the order's shipping address and freight from the given address. It returns
        /// true when the order row was updated.
        /// </summary>
        public override bool MondifyAddress(string orderId, string shippingRegion, decimal adjustedFreight, Lanvoza.Common.ShippingAddressInfo address)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET " + "RegionId = @RegionId, ShippingRegion = @ShippingRegion, Address = @Address, ZipCode = @ZipCode," + "ShipTo = @ShipTo, TelPhone = @TelPhone, CellPhone = @CellPhone, EmailAddress = @EmailAddress, Freight = @Freight, AdjustedFreight = @AdjustedFreight " + "WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.String, address.RegionId);
            dataHelper.Database.AddInParameter(dbCommand, "ShippingRegion", DbType.String, shippingRegion);
            dataHelper.Database.AddInParameter(dbCommand, "Address", DbType.String, address.Address);
            dataHelper.Database.AddInParameter(dbCommand, "ZipCode", DbType.String, address.Zipcode);
            dataHelper.Database.AddInParameter(dbCommand, "ShipTo", DbType.String, address.ShipTo);
            dataHelper.Database.AddInParameter(dbCommand, "TelPhone", DbType.String, address.TelPhone);
            dataHelper.Database.AddInParameter(dbCommand, "CellPhone", DbType.String, address.CellPhone);
            dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, address.EmailAddress);
            // Freight and AdjustedFreight both receive the same adjustedFreight value.
            dataHelper.Database.AddInParameter(dbCommand, "Freight", DbType.Currency, adjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", DbType.Currency, adjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);

            return (dataHelper.Database.ExecuteNonQuery(dbCommand) > 0);
        }

        /// <summary>
        /// Stores the chosen payment gateway, type, charge and currency on the order. PayCharge and
        /// AdjustedPayCharge both take order.AdjustedPayCharge. It returns true when a row changed.
        /// </summary>
        public override bool UpdateOrderPayment(Lanvoza.Common.OrderInfo order)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("Update Lanvoza_Orders Set PaymentGateway = @PaymentGateway," + "PaymentType = @PaymentType, PayCharge = @PayCharge,  AdjustedPayCharge=@AdjustedPayCharge, CurrencyCode=@CurrencyCode " + "Where OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "PaymentGateway", DbType.String, order.PaymentGateway);
            dataHelper.Database.AddInParameter(dbCommand, "PaymentType", DbType.String, order.PaymentType);
            dataHelper.Database.AddInParameter(dbCommand, "PayCharge", DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "CurrencyCode", DbType.String, order.CurrencyCode);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);

            return (dataHelper.Database.ExecuteNonQuery(dbCommand) > 0);
        }

        /// <summary>
        /// Stores the chosen shipping mode on the order. Freight and AdjustedFreight both take
        /// order.AdjustedFreight, and the result is true when a row changed.
        /// </summary>
        public override bool UpdateOrderShippingMode(Lanvoza.Common.OrderInfo order)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("Update Lanvoza_Orders Set ShippingModeId = @ShippingModeId," + "ModeName = @ModeName,  Freight =@Freight, AdjustedFreight =@AdjustedFreight Where OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "ShippingModeId", DbType.Int32, order.ShippingModeId);
            dataHelper.Database.AddInParameter(dbCommand, "ModeName", DbType.String, order.ModeName);
            dataHelper.Database.AddInParameter(dbCommand, "Freight", DbType.Currency, order.AdjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);

            return (dataHelper.Database.ExecuteNonQuery(dbCommand) > 0);
        }

        /// <summary>
        /// Returns the coupons assigned to the user whose ClosingTime is still after the current
        /// UTC time, one row per assigned claim code.
        /// </summary>
        public override DataTable GetUserCoupons(int userId)
        {
            DataTable dt = null;
            // UsedCount counts claimed codes across every item of the same coupon, not only this
            // user's codes.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT c.*,ci.UserId,ci.ClaimCode, " + "(SELECT COUNT(cc.ClaimCode) FROM Lanvoza_ClaimedCoupons cc INNER JOIN Lanvoza_CouponItems ci ON ci.ClaimCode = cc.ClaimCode WHERE ci.CouponId = c.CouponId) AS UsedCount " + "FROM Lanvoza_Coupons c INNER JOIN Lanvoza_CouponItems ci ON c.CouponId = ci.CouponId WHERE " + " ci.UserId = @UserId AND c.ClosingTime > @ClosingTime");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, DateTime.UtcNow);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                dt = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;
        }

        /// <summary>
        /// True only when the claim code exists and has not yet been assigned to any user.
        /// </summary>
        public override bool IsExitCouponClaimCode(string claimCode)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(ClaimCode) FROM Lanvoza_CouponItems WHERE ClaimCode = @ClaimCode AND UserId IS NULL");
            dataHelper.Database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);

            return (int)dataHelper.Database.ExecuteScalar(dbCommand) > 0;
        }

        /// <summary>
        /// Assigns the claim code to the user and returns the affected-row count. Callers can check
        /// the code with IsExitCouponClaimCode first, because this UPDATE has no UserId IS NULL
        /// condition of its own.
        /// </summary>
        public override int InsertClaimCodeToUser(string claimCode, int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_CouponItems SET UserId = @UserId WHERE ClaimCode = @ClaimCode");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Appends one point ledger row and returns the affected-row count.
        /// </summary>
        public override int AddUserPoint(Lanvoza.Common.UserPointsInfo point)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_PointDetails (UserId, TradeDate, TradeType, Increased, Reduced, Points, Remark, VerifyCode)" + "VALUES(@UserId, @TradeDate, @TradeType, @Increased, @Reduced, @Points, @Remark, @VerifyCode)");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, point.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "TradeDate", DbType.DateTime, point.TradeDate);
            dataHelper.Database.AddInParameter(dbCommand, "TradeType", DbType.Int32, (int)point.TradeType);
            // A null Increased or Reduced is stored as 0, so both columns always receive a number.
            dataHelper.Database.AddInParameter(dbCommand, "Increased", DbType.Int32, point.Increased.HasValue ? point.Increased.Value : 0);
            dataHelper.Database.AddInParameter(dbCommand, "Reduced", DbType.Int32, point.Reduced.HasValue ? point.Reduced.Value : 0);
            dataHelper.Database.AddInParameter(dbCommand, "Points", DbType.Int32, point.Points);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, point.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, point.VerifyCode);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Pages the point history through a stored procedure. It returns the whole DataSet and the
        /// total from the Total output parameter, which is read after ExecuteDataSet has completed.
        /// </summary>
        public override DataSet GetUserPoints(Lanvoza.Common.UserPointsQuery query, out int total)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_UserPoints_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserPointsQuery(query, dataHelper));
            // The user comes from HiContext.Current, not from the query, so this call depends on a
            // current user being set.
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddOutParameter(dbCommand, "Total", DbType.Int32, 4);

            DataSet dataSet = dataHelper.Database.ExecuteDataSet(dbCommand);

            total = (int)dataHelper.Database.GetParameterValue(dbCommand, "Total");

            return dataSet;
        }

        /// <summary>
        /// Returns Points from the user's newest ledger row by TradeDate, or 0 when the user has no
        /// rows or that value is NULL.
        /// </summary>
        public override int GetUserPoint(int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT TOP 1 Points FROM Lanvoza_PointDetails WHERE UserId=@UserId ORDER BY TradeDate DESC");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            int point = 0;

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read() && DBNull.Value != reader["Points"])
                {
                    point = (int)reader["Points"];
                }
            }
            return point;
        }

        /// <summary>
        /// Counts the reviews of the user taken from HiContext.Current; a missing or NULL count
        /// leaves 0.
        /// </summary>
        public override int GetUserProductReviewsCount()
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(ReviewId) AS Count FROM Lanvoza_ProductReviews WHERE UserId=@UserId");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);

            int count = 0;

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read() && DBNull.Value != reader["Count"])
                {
                    count = (int)reader["Count"];
                }
            }
            return count;
        }

        /// <summary>
        /// Pages the current user's reviews and their replies. It returns the procedure's result
        /// sets linked by relations and the total from the Total output parameter.
        /// </summary>
        public override DataSet GetUserProductReviewsAndReplys(Lanvoza.Common.UserProductReviewsAndReplysQuery query, out int total)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_UserReviewsAndReplys_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserReviewsAndReplysQuery(query, dataHelper));
            dataHelper.Database.AddOutParameter(dbCommand, "Total", DbType.Int32, 4);

            DataSet dataSet = dataHelper.Database.ExecuteDataSet(dbCommand);

            // The code assumes three tables: products, reviews and replies. The relations link
            // products to reviews by ProductId and reviews to replies by ReviewId. Passing false
            // creates no constraints, so child rows without a parent do not throw.
            dataSet.Relations.Add("PtReviews", dataSet.Tables[0].Columns["ProductId"], dataSet.Tables[1].Columns["ProductId"], false);
            dataSet.Relations.Add("ReviewReplys", dataSet.Tables[1].Columns["ReviewId"], dataSet.Tables[2].Columns["ReviewId"], false);

            total = (int)dataHelper.Database.GetParameterValue(dbCommand, "Total");

            return dataSet;
        }

        /// <summary>
        /// Lists the user's group purchase records with the given status, mapped in the order the
        /// procedure returns them.
        /// </summary>
        public override IList<Lanvoza.Common.GroupPurchaseRecordsInfo> GetGroupPurchaseProductLists(Lanvoza.Common.GroupPurchaseStatus status, int userId)
        {
            IList<Lanvoza.Common.GroupPurchaseRecordsInfo> grouRecords = new List<Lanvoza.Common.GroupPurchaseRecordsInfo>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_MyGroupPurchaseProductLists_Get");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "GroupPurchaseStatus", DbType.Int32, (int)status);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    grouRecords.Add(Lanvoza.Common.DataMapper.PopulateGroupPurchaseRecords(reader));
                }
            }
            return grouRecords;
        }

        /// <summary>
        /// Deletes the user's group purchase record for each line item's product and returns the
        /// total number of rows deleted. It runs inside the caller's transaction when one is given.
        /// </summary>
        public override int DeleteGroupPurchaseRecords(IList<Lanvoza.Common.LineItemInfo> lineItemInfos, int userId, DbTransaction dbTran)
        {
            int count = 0;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_GroupPurchaseRecords WHERE ProductId = @ProductId AND UserId = @UserId");
            foreach (Lanvoza.Common.LineItemInfo item in lineItemInfos)
            {
                dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, item.ProductId);
                dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
                if (dbTran != null)
                {
                    count += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
                }
                else
                {
                    count += dataHelper.Database.ExecuteNonQuery(dbCommand);
                }
                // AddInParameter appends new parameters, so clearing after each item stops a
                // second pair of @ProductId and @UserId from being added.
                dbCommand.Parameters.Clear();
            }
            return count;
        }

        /// <summary>
        /// Returns all group purchase records of a product, as mapped by the stored procedure's
        /// rows.
        /// </summary>
        public override IList<Lanvoza.Common.GroupPurchaseRecordsInfo> GetGroupPurchaseRecords(int productId)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_GroupPurchaseRecords_Get");
            IList<Lanvoza.Common.GroupPurchaseRecordsInfo> groupPurchaseRecordInfos = new List<Lanvoza.Common.GroupPurchaseRecordsInfo>();
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    groupPurchaseRecordInfos.Add(Lanvoza.Common.DataMapper.PopulateGroupPurchaseRecords(reader));
                }
            }
            return groupPurchaseRecordInfos;
        }

        /// <summary>
        /// Looks up one user's record for a product. When none matches, an empty new instance is
        /// returned instead of null.
        /// </summary>
        public override Lanvoza.Common.GroupPurchaseRecordsInfo GetGroupPurchaseRecord(int productId, int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_GroupPurchaseRecords " + " WHERE ProductId = @ProductId AND UserId= @UserId");
            Lanvoza.Common.GroupPurchaseRecordsInfo groupPurchaseRecords = new Lanvoza.Common.GroupPurchaseRecordsInfo();
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Each row overwrites the previous one, so if several rows match, the last one
                // read is returned.
                while (reader.Read())
                {
                    groupPurchaseRecords = Lanvoza.Common.DataMapper.PopupGroupPurchaseAllSiteRecord(reader);
                }
            }
            return groupPurchaseRecords;
        }

        /// <summary>
        /// Records a user's group purchase reservation through a stored procedure and returns true
        /// only when its Status equals ActionStatus.Success.
        /// </summary>
        public override bool GroupPurchaseDestined(Lanvoza.Common.GroupPurchaseDestinedInfo groupPurchaseDetined)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_GroupPurchaseProducts_Destined");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, groupPurchaseDetined.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, groupPurchaseDetined.ProductId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductName", DbType.String, groupPurchaseDetined.ProductName);
            dataHelper.Database.AddInParameter(dbCommand, "ThumbnailsUrl", DbType.String, groupPurchaseDetined.ThumbnailsUrl);
            dataHelper.Database.AddInParameter(dbCommand, "Quantity", DbType.Int32, groupPurchaseDetined.Quantity);
            dataHelper.Database.AddInParameter(dbCommand, "Price", DbType.Currency, groupPurchaseDetined.Price);
            dataHelper.Database.AddInParameter(dbCommand, "GroupPurchaseStatus", DbType.Int32, (int)groupPurchaseDetined.Status);
            dataHelper.Database.AddInParameter(dbCommand, "GroupTime", DbType.DateTime, groupPurchaseDetined.GroupTime);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, groupPurchaseDetined.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, groupPurchaseDetined.VerifyCode);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            dataHelper.Database.ExecuteNonQuery(dbCommand);
            int status = (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
            if (status == (int)Lanvoza.Common.ActionStatus.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every group purchase record whose status value is not 1, using the same mapper
        /// as GetGroupPurchaseRecord.
        /// </summary>
        public override IList<Lanvoza.Common.GroupPurchaseRecordsInfo> GetGroupPurchaseAllRecords()
        {
            IList<Lanvoza.Common.GroupPurchaseRecordsInfo> groupPurchaseAllRecords = new List<Lanvoza.Common.GroupPurchaseRecordsInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT  * FROM Lanvoza_GroupPurchaseRecords " + "Where  GroupPurchaseStatus !=@GroupPurchaseStatus");
            dataHelper.Database.AddInParameter(dbCommand, "GroupPurchaseStatus", DbType.Int32, 1);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    groupPurchaseAllRecords.Add(Lanvoza.Common.DataMapper.PopupGroupPurchaseAllSiteRecord(reader));
                }
            }
            return groupPurchaseAllRecords;
        }

        /// <summary>
        /// Looks for a frozen-balance row that matches the record's price, user and trade time
        /// exactly. It is false when the count is zero or the scalar comes back null.
        /// </summary>
        public override bool HaveBalanceFreeze(Lanvoza.Common.GroupPurchaseRecordsInfo group)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT  Count(*) FROM Lanvoza_BalanceFreezeDetails " + "Where Amount=@Amount AND UserId =@UserId And FreezeTime=@FreezeTime");
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, group.Price);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, group.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "FreezeTime", DbType.DateTime, group.TradeTime);
            object count = dataHelper.Database.ExecuteScalar(dbCommand);
            return (count != null && (int)count > 0);
        }

        /// <summary>
        /// Deletes frozen-balance rows that match on the same three values as HaveBalanceFreeze, so
        /// the two calls target the same rows.
        /// </summary>
        public override void DeleteBalanceFreeze(Lanvoza.Common.GroupPurchaseRecordsInfo group)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_BalanceFreezeDetails " + " Where Amount=@Amount AND UserId =@UserId And FreezeTime=@FreezeTime ");
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, group.Price);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, group.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "FreezeTime", DbType.DateTime, group.TradeTime);
            dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Writes one balance ledger entry through a stored procedure and returns true only on a
        /// Success status. A null entry returns false without a database call.
        /// </summary>
        public override bool AddBalanceDetail(Lanvoza.Common.BalanceDetailsInfo balanceDetails)
        {
            if (balanceDetails == null)
            {
                return false;
            }

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_BalanceDetails_Create");
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, balanceDetails.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "TradeDate", DbType.DateTime, balanceDetails.TradeDate);
            dataHelper.Database.AddInParameter(dbCommand, "TradeType", DbType.Int32, (int)balanceDetails.TradeType);
            dataHelper.Database.AddInParameter(dbCommand, "Income", DbType.Currency, balanceDetails.Income);
            dataHelper.Database.AddInParameter(dbCommand, "Balance", DbType.Currency, balanceDetails.Balance);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, balanceDetails.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, balanceDetails.VerifyCode);
            // The entry's JournalNumber is sent as the procedure's InpourId parameter.
            dataHelper.Database.AddInParameter(dbCommand, "InpourId", DbType.Int64, balanceDetails.JournalNumber);

            dataHelper.Database.ExecuteNonQuery(dbCommand);
            int status = (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
            if (status == (int)Lanvoza.Common.ActionStatus.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Submits a balance withdrawal request and returns true only when the procedure's Status
        /// equals Success.
        /// </summary>
        public override bool BalanceDrawRequest(Lanvoza.Common.BalanceDrawRequestInfo balanceDrawRequest)
        {
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_BalanceDraw_Request");
            dataHelper.Database.AddInParameter(dbCommand, "RequestTime", DbType.DateTime, balanceDrawRequest.RequestTime);
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, balanceDrawRequest.Amount);
            dataHelper.Database.AddInParameter(dbCommand, "Applicant", DbType.Int32, balanceDrawRequest.Applicant);
            dataHelper.Database.AddInParameter(dbCommand, "RequestStatus", DbType.Int32, (int)balanceDrawRequest.RequestStatus);
            dataHelper.Database.AddInParameter(dbCommand, "MerchantCode", DbType.String, balanceDrawRequest.MerchantCode);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, balanceDrawRequest.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, balanceDrawRequest.VerifyCode);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);

            dataHelper.Database.ExecuteNonQuery(dbCommand);
            int status = (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
            if (status == (int)Lanvoza.Common.ActionStatus.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a top-up request. It returns the new InpourId on success and 0 for a null
        /// request or a non-success status, so 0 stands for failure.
        /// </summary>
        public override long AddInpourBlance(Lanvoza.Common.InpourRequestInfo inpourRequest)
        {
            if (inpourRequest == null)
            {
                return 0;
            }

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_InpourRequest_Create");
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // The new id is read from this Int64 output, but only after Status has been checked.
            dataHelper.Database.AddOutParameter(dbCommand, "InpourId", DbType.Int64, 10);
            dataHelper.Database.AddInParameter(dbCommand, "TradeDate", DbType.DateTime, inpourRequest.TradeDate);
            dataHelper.Database.AddInParameter(dbCommand, "InpourBlance", DbType.Currency, inpourRequest.InpourBlance);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, inpourRequest.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "PaymentGateway", DbType.String, inpourRequest.PaymentGateway);
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, inpourRequest.VerifyCode);
            dataHelper.Database.ExecuteNonQuery(dbCommand);

            if ((int)dataHelper.Database.GetParameterValue(dbCommand, "Status") == (int)Lanvoza.Common.ActionStatus.Success)
            {
                return (long)dataHelper.Database.GetParameterValue(dbCommand, "InpourId");
            }
            return 0;
        }

        /// <summary>
        /// An id of 0, the failure value of AddInpourBlance, returns false without a database call.
        /// Any other id is deleted through the procedure, and the result is true only on Success.
        /// </summary>
        public override bool DeleteInpourBlance(long inpourId)
        {
            if (0 == inpourId)
            {
                return false;
            }
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_InpourRequest_Delete");
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(dbCommand, "InpourId", DbType.Int64, inpourId);
            dataHelper.Database.ExecuteNonQuery(dbCommand);

            if ((int)dataHelper.Database.GetParameterValue(dbCommand, "Status") == (int)Lanvoza.Common.ActionStatus.Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the top-up request with that id, or null if there is none. If several rows
        /// match, the last one read wins.
        /// </summary>
        public override Lanvoza.Common.InpourRequestInfo GetInpouRequest(long inpourId)
        {
            Lanvoza.Common.InpourRequestInfo inpourRequest = null;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_InpourRequest WHERE InpourId = @InpourId");
            dataHelper.Database.AddInParameter(dbCommand, "InpourId", DbType.Int64, inpourId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    inpourRequest = Lanvoza.Common.DataMapper.PopulateInpourRequest(reader);
                }
            }

            return inpourRequest;
        }

        /// <summary>
        /// Pages the user's card-type order items through a stored procedure fed by a generated SQL
        /// fragment. The rows go into Items and the total into TotalRecords.
        /// </summary>
        public override Lanvoza.SystemServices.RecordTable GetOrderCardItem(int userId, Pagination pagin)
        {
            Lanvoza.SystemServices.RecordTable cartCardItem = new Lanvoza.SystemServices.RecordTable();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderCartItem_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pagin.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pagin.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, pagin.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildOrderCardProductQuery(userId, dataHelper));
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                cartCardItem.Items = dataHelper.ConverDataReaderToDataTable(reader);

                // The total is read from a second result set only when a count was requested and
                // such a set exists. Otherwise TotalRecords keeps its default.
                if (pagin.IsCount && reader.NextResult())
                {
                    reader.Read();
                    cartCardItem.TotalRecords = reader.GetInt32(0);
                }
            }
            return cartCardItem;
        }

        /// <summary>
        /// Returns every card record of one order item, mapped row by row.
        /// </summary>
        public override IList<Lanvoza.Common.TakeCardRecordInfo> GetCardRecord(long itemId)
        {
            IList<Lanvoza.Common.TakeCardRecordInfo> cardRecord = new List<Lanvoza.Common.TakeCardRecordInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT RecordId,ItemId,Numero,Password, DueTime FROM "
                + " Lanvoza_TakeCardRecords WHERE ItemId =@ItemId");

            dataHelper.Database.AddInParameter(dbCommand, "ItemId", DbType.Int64, itemId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    cardRecord.Add(Lanvoza.Common.DataMapper.PopupCartRecord(reader));
                }
            }
            return cardRecord;
        }

        /// <summary>
        /// Returns the card records of every item of the order, matched through Lanvoza_OrderItems.
        /// </summary>
        public override IList<Lanvoza.Common.TakeCardRecordInfo> GetCardRecordByOrderId(string orderId)
        {
            IList<Lanvoza.Common.TakeCardRecordInfo> cardRecord = new List<Lanvoza.Common.TakeCardRecordInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM "
                + " Lanvoza_TakeCardRecords Where ItemId IN (SELECT ItemId FROM Lanvoza_OrderItems Where OrderId=@OrderId)");

            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    cardRecord.Add(Lanvoza.Common.DataMapper.PopupCartRecord(reader));
                }
            }
            return cardRecord;
        }

        /// <summary>
        /// Adds an order's total and points to the user's profile and increments the order counter.
        /// A NULL OrderNumber starts from 0, so the first order sets it to 1. It returns the
        /// affected-row count.
        /// </summary>
        public override int UpdateUserAccount(Lanvoza.Common.OrderInfo order)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Expenditure = Expenditure"
                + " + @OrderPrice, OrderNumber = ISNULL(OrderNumber,0) + 1, Points = Points + @Points WHERE UserId = @UserId");

            dataHelper.Database.AddInParameter(dbCommand, "OrderPrice", DbType.Decimal, order.GetTotal());
            dataHelper.Database.AddInParameter(dbCommand, "Points", DbType.Int32, order.TotalPoints);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.String, order.UserId);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);

        }

        /// <summary>
        /// Returns the CreatorUserId of the rank the user currently holds, with NULL mapped to 0.
        /// </summary>
        public override int GetUserCreateId(int userId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT ISNULL(CreatorUserId,0) FROM Lanvoza_MemberRanks"
                + " WHERE RankId IN (SELECT UserRank FROM vw_Users_FullUserMember WHERE hi_UserId = @UserId)");

            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            object createId = dataHelper.Database.ExecuteScalar(dbCommand);

            // ExecuteScalar gives null when no rank row matches, and that also yields 0.
            if (createId != null)
            {
                return (int)createId;
            }
            return 0;
        }

        /// <summary>
        /// Moves the user to the first rank whose threshold they meet. Ranks of the given creator
        /// are scanned from the highest Expenditure down, and the scan stops as soon as the user's
        /// current rank is reached.
        /// </summary>
        public override void ChangeMemberRank(UserMember user, int createId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_MemberRanks WHERE (Expenditure IS NOT NULL OR Point IS NOT NULL OR OrderQuantity IS NOT NULL)"
                + " AND ISNULL(CreatorUserId,0) = @CreatorUserId ORDER BY Expenditure DESC, Point DESC, OrderQuantity DESC ");

            dataHelper.Database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32, createId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    Lanvoza.Common.MemberRankInfo memberRank = Lanvoza.Common.DataMapper.PopupMemberRank(reader);

                    // Reaching the user's own rank ends the scan, so only ranks ordered above it
                    // can be assigned, and no lower rank is ever assigned here.
                    if (memberRank.RankId == user.UserRank)
                    {
                        return;
                    }

                    // Meeting any one of the three thresholds is enough. Example: ranks at 5000
                    // and 1000 Expenditure and a user at 1200, assuming the points and order
                    // thresholds are not met either: the 5000 rank fails, the 1000 rank matches,
                    // and the user is updated to it.
                    if (memberRank.Expenditure <= user.Expenditure
                        || memberRank.Point <= user.Points
                        || memberRank.OrderQuantity <= user.OrderNumber)
                    {
                        this.UpdateUserRank(user.UserId, memberRank.RankId);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the new rank into the member row and returns the affected-row count; it is called
        /// only from ChangeMemberRank.
        /// </summary>
        private int UpdateUserRank(int userId, int rankId)
        {
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Members SET UserRank = @UserRank WHERE UserId = @UserId");

            dataHelper.Database.AddInParameter(dbCommand, "UserRank", DbType.Int32, rankId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }
    }
}
