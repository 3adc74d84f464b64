/*
 * Stores and reads promotion, coupon and member-lookup data through an Enterprise Library database
 * held in a data helper that is created once per instance. Most methods build a stored procedure
 * or SQL text command, add parameters and read back either a result table or an integer status
 * from an output parameter. Saving a promotion is the one multi-step path. A stored procedure
 * writes the shared activity row, then a second command writes the type-specific row, and both run
 * in one transaction that commits only when both succeed. Paging queries pass SQL text built by a
 * generator, and totals come back either as output parameters or as a second result set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Lanvoza.Backstage;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SqlCommonDataProvider;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.SqlBackstageDataProvider
{
    /// <summary>
    /// Concrete SQL implementation of the promote data provider; every public override is a single
    /// round trip except CreateUpdateDeletePromote, which chains two commands in a transaction.
    /// </summary>
    public class PromoteManager : PromoteManagerDataProvider
    {
        /// <summary>
        /// Each promotion type has its own detail table keyed by ActivityId, with one insert, one
        /// update and one delete statement; CreatePromoteOtherCommand picks among these by type and
        /// action and then adds the ActivityId parameter itself.
        /// </summary>
        private const string SQL_INSERT_PRESENT = "INSERT INTO Lanvoza_PromoteSales_Present (ActivityId, Amount, PresenteCount) VALUES(@ActivityId, @Amount, @PresenteCount)";
        private const string SQL_UPDATE_PRESENT = "UPDATE Lanvoza_PromoteSales_Present SET Amount = @Amount, PresenteCount = @PresenteCount WHERE ActivityId = @ActivityId";
        /// <summary>
        /// Deleting a Present promotion also clears its rows in the gifts table for the same
        /// activity, so gift links do not outlive the promotion.
        /// </summary>
        private const string SQL_DELETE_PRESENT = "DELETE FROM Lanvoza_PromoteSales_Present WHERE ActivityId = @ActivityId; DELETE FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = @ActivityId";
        private const string SQL_INSERT_FEE = "INSERT INTO Lanvoza_PromoteSales_Fee (ActivityId, Amount, ShipChargeFree, PackingChargeFree, ServiceChargeFree) VALUES (@ActivityId, @Amount, @ShipChargeFree, @PackingChargeFree, @ServiceChargeFree)";
        private const string SQL_UPDATE_FEE = "UPDATE Lanvoza_PromoteSales_Fee SET Amount = @Amount, ShipChargeFree = @ShipChargeFree, PackingChargeFree = @PackingChargeFree, ServiceChargeFree = @ServiceChargeFree WHERE ActivityId = @ActivityId";
        private const string SQL_DELETE_FEE = "DELETE FROM Lanvoza_PromoteSales_Fee WHERE ActivityId = @ActivityId";
        private const string SQL_INSERT_DISCOUNT = "INSERT INTO Lanvoza_PromoteSales_Discount (ActivityId, Amount, DiscountValue, ValueType) VALUES (@ActivityId, @Amount, @DiscountValue, @ValueType)";
        private const string SQL_UPDATE_DISCOUNT = "UPDATE Lanvoza_PromoteSales_Discount SET Amount = @Amount, DiscountValue = @DiscountValue ,ValueType = @ValueType WHERE ActivityId = @ActivityId";
        private const string SQL_DELETE_DISCOUNT = "DELETE FROM Lanvoza_PromoteSales_Discount WHERE ActivityId = @ActivityId";
        private const string SQL_INSERT_GIVE = "INSERT INTO Lanvoza_PromoteSales_Give(ActivityId, BuyQuantity, GiveQuantity) VALUES(@ActivityId, @BuyQuantity, @GiveQuantity)";
        private const string SQL_UPDATE_GIVE = "UPDATE Lanvoza_PromoteSales_Give SET BuyQuantity = @BuyQuantity, GiveQuantity = @GiveQuantity WHERE ActivityId = @ActivityId";
        /// <summary>
        /// Deleting a Give promotion also removes the activity's rows from the promote products
        /// table, in the same batch.
        /// </summary>
        private const string SQL_DELETE_GIVE = "DELETE FROM Lanvoza_PromoteSales_Give WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId";
        private const string SQL_INSERT_QUANTITYDISCOUNT = "INSERT INTO Lanvoza_PromoteSales_QuantityDiscount (ActivityId, Quantity, DiscountValue) VALUES (@ActivityId,@Quantity, @DiscountValue)";
        private const string SQL_UPDATE_QUANTITYDISCOUNT = "UPDATE Lanvoza_PromoteSales_QuantityDiscount SET Quantity = @Quantity, DiscountValue = @DiscountValue WHERE ActivityId = @ActivityId";
        /// <summary>
        /// Like the Give delete, this clears the activity's product rows as well as the quantity
        /// discount row.
        /// </summary>
        private const string SQL_DELETE_QUANTITYDISCOUNT = "DELETE FROM Lanvoza_PromoteSales_QuantityDiscount WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId";

        /// <summary>
        /// Shared by every method for command creation and execution; assigned only in the
        /// constructors and never replaced afterwards.
        /// </summary>
        private DataHelperProvider dataHelper;

        public DataHelperProvider DataHelper { get { return dataHelper; } }

        public PromoteManager() { dataHelper = new SqlDataHelper(); }

        /// <summary>
        /// The provider name is handed on to SqlDataHelper, which chooses the database connection;
        /// the parameterless constructor leaves that choice to SqlDataHelper's own default.
        /// </summary>
        public PromoteManager(string providerName) { dataHelper = new SqlDataHelper(providerName); }

        /// <summary>
        /// Returns one page of promotions, filtered by generator-built SQL that also takes the
        /// isOver flag, and reports the total count through the out parameter.
        /// </summary>
        public override DataTable GetPromotes(PromoteSalesQuery query, out int totalPromotes, bool isOver)
        {
            DataTable dataTable = null;
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Promotes_Get");
            dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildPromoteSale(query, isOver, dataHelper));
            // Size 4 matches the byte width of an Int32 output value.
            dataHelper.Database.AddOutParameter(command, "@TotalPromotes", DbType.Int32, 4);
            // The reader is copied into a DataTable and closed before the output parameter is
            // read, because with ADO.NET data readers, output values are only filled in once the
            // reader has been closed.
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command)) { dataTable = dataHelper.ConverDataReaderToDataTable(reader); }
            totalPromotes = (int)dataHelper.Database.GetParameterValue(command, "TotalPromotes");
            return dataTable;
        }

        /// <summary>
        /// Creates, updates or deletes a promotion in two steps: the stored procedure handles the
        /// common activity data and returns a status, then the type-specific detail row is written
        /// inside the same transaction. A null promote returns UnknowError without touching the
        /// database.
        /// </summary>
        public override PromoteActionStatus CreateUpdateDeletePromote(PromoteSalesInfo promote, DataProviderAction action)
        {
            if (promote == null) { return PromoteActionStatus.UnknowError; }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Promote_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            // On Create the database assigns the ActivityId and hands it back through an output
            // parameter; on Update or Delete the caller's existing id identifies the row.
            if (action == DataProviderAction.Create) { dataHelper.Database.AddOutParameter(command, "ActivityId", DbType.Int32, 4); }
            else { dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, promote.ActivityId); }
            PromoteActionStatus status = PromoteActionStatus.UnknowError;
            // Delete sends only the Action and ActivityId, so none of the descriptive fields are
            // needed for that case.
            if (action != DataProviderAction.Delete)
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, promote.Name);
                dataHelper.Database.AddInParameter(command, "PromoteType", DbType.Int32, (int)promote.PromoteType);
                // An empty or null description is left off the call entirely rather than sent as
                // an empty string.
                if (!string.IsNullOrEmpty(promote.Description)) { dataHelper.Database.AddInParameter(command, "Description", DbType.String, promote.Description); }
                dataHelper.Database.AddInParameter(command, "StartTime", DbType.DateTime, promote.StartTime);
                dataHelper.Database.AddInParameter(command, "ClosingTime", DbType.DateTime, promote.ClosingTime);
            }

            using (DbConnection connection = dataHelper.Database.CreateConnection())
            {
                connection.Open();
                // The stored procedure and the detail command both run on this transaction, so a
                // failure in either leaves neither change in place.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    dataHelper.Database.ExecuteNonQuery(command, transaction);
                    // Any status other than Success rolls back and is returned to the caller
                    // unchanged, so the specific failure code from the procedure is kept.
                    status = (PromoteActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
                    if (status == PromoteActionStatus.Success)
                    {
                        // The new id must be copied into the promote object before building the
                        // detail command, since CreatePromoteOtherCommand takes its ActivityId
                        // parameter from promote.ActivityId.
                        if (action == DataProviderAction.Create) { promote.ActivityId = (int)dataHelper.Database.GetParameterValue(command, "ActivityId"); }
                        // The appended SELECT makes the batch return a single value that
                        // ExecuteScalar can read; zero leads to commit and any other value rolls
                        // back with UnknowError.
                        DbCommand otherCommand = CreatePromoteOtherCommand(promote, action); otherCommand.CommandText += ";SELECT @@ERROR";
                        int result = (int)dataHelper.Database.ExecuteScalar(otherCommand, transaction);

                        // For example, a Create of a Discount promotion whose procedure returns
                        // Success and whose insert batch yields 0 commits both rows and returns
                        // Success.
                        if (result == 0) { transaction.Commit(); }
                        else { transaction.Rollback(); status = PromoteActionStatus.UnknowError; }
                    }
                    else { transaction.Rollback(); }
                }
                catch { transaction.Rollback(); status = PromoteActionStatus.UnknowError; }
                connection.Close();
            }
            return status;
        }

        /// <summary>
        /// Adds or removes a gift on a promotion through one stored procedure and returns the
        /// status it writes to its output parameter; a null argument returns UnknowError without a
        /// database call.
        /// </summary>
        public override PromoteSalesGiftActionStatus CreateDeletePromoteSalesGift(PromoteSalesGiftInfo promoteSalesGift, DataProviderAction action)
        {
            if (promoteSalesGift == null) { return PromoteSalesGiftActionStatus.UnknowError; }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_PromoteGifts_CreateDelete");
            dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, promoteSalesGift.ActivityId);
            dataHelper.Database.AddInParameter(command, "GiftId", DbType.Int32, promoteSalesGift.GiftId);
            // The gift price is only relevant when adding, so Delete sends just the activity and
            // gift ids.
            if (action != DataProviderAction.Delete) { dataHelper.Database.AddInParameter(command, "GiftPrice", DbType.Decimal, promoteSalesGift.GiftPrice); }
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(command);
            return (PromoteSalesGiftActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// Returns one page of a promotion's products; a null query yields an empty RecordTable
        /// with no database call.
        /// </summary>
        public override RecordTable GetPromotProducts(PromoteSalesProductQuery query)
        {
            if (query == null) { return new RecordTable(); }

            RecordTable recordTable = new RecordTable();
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_PromotProducts_Get");
            dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildPromoteProduct(query, dataHelper));
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                recordTable.Items = dataHelper.ConverDataReaderToDataTable(reader);
                // The total is read from a second result set only when counting was requested and
                // the procedure actually returned one; otherwise TotalRecords keeps whatever
                // RecordTable starts with.
                if (query.Page.IsCount && reader.NextResult()) { reader.Read(); recordTable.TotalRecords = reader.GetInt32(0); }
            }
            return recordTable;
        }

        /// <summary>
        /// Sets the Type column on every product row of the activity at once and returns the number
        /// of rows changed, which is zero when the activity has no products.
        /// </summary>
        public override int SetPromotProductType(int activityId, PromoteSalesProductType type)
        {
            DbCommand command = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_PromoteSales_Products SET [Type] = @Type WHERE ActivityId = @ActivityId");
            dataHelper.Database.AddInParameter(command, "Type", DbType.Int32, (int)type);
            dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, activityId);
            return dataHelper.Database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Adds or removes a product on a promotion and returns the procedure's status; the product
        /// type is sent only for non-Delete actions, and a null argument returns UnknowError.
        /// </summary>
        public override PromoteSalesProductActionStatus CreateDeletePromoteSalesProduct(PromoteSalesProductInfo promoteSalesProduct, DataProviderAction action)
        {
            if (promoteSalesProduct == null) { return PromoteSalesProductActionStatus.UnknowError; }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_PromoteProducts_CreateDelete");
            dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, promoteSalesProduct.ActivityId);
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, promoteSalesProduct.ProductId);
            if (action != DataProviderAction.Delete) { dataHelper.Database.AddInParameter(command, "Type", DbType.Int32, (int)promoteSalesProduct.ProductType); }
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(command);
            return (PromoteSalesProductActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// Builds the detail command for the promotion's type. Delete needs only the id, while
        /// Create and Update also downcast the promote to its subtype and add that subtype's
        /// fields. A PromoteType with no case here returns null.
        /// </summary>
        private DbCommand CreatePromoteOtherCommand(PromoteSalesInfo promote, DataProviderAction action)
        {
            DbCommand command = null;

            switch (promote.PromoteType)
            {
                case PromoteType.Discount://打折促销
                    if (action == DataProviderAction.Delete) { command = dataHelper.Database.GetSqlStringCommand(SQL_DELETE_DISCOUNT); }
                    else
                    {
                        if (action == DataProviderAction.Create) { command = dataHelper.Database.GetSqlStringCommand(SQL_INSERT_DISCOUNT); }
                        else { command = dataHelper.Database.GetSqlStringCommand(SQL_UPDATE_DISCOUNT); }
                        // The cast assumes that PromoteType.Discount is always carried by a
                        // DiscountInfo instance; any other runtime type throws
                        // InvalidCastException, which the caller's catch turns into a rollback.
                        AddDiscountParams(command, (DiscountInfo)promote);
                    }
                    break;
                case PromoteType.ReductionFee://免邮促销
                    if (action == DataProviderAction.Delete) { command = dataHelper.Database.GetSqlStringCommand(SQL_DELETE_FEE); }
                    else
                    {
                        if (action == DataProviderAction.Create) { command = dataHelper.Database.GetSqlStringCommand(SQL_INSERT_FEE); }
                        else { command = dataHelper.Database.GetSqlStringCommand(SQL_UPDATE_FEE); }
                        AddFeeParams(command, (FeeFreeInfo)promote);
                    }
                    break;
                case PromoteType.Give://买就送
                    if (action == DataProviderAction.Delete) { command = dataHelper.Database.GetSqlStringCommand(SQL_DELETE_GIVE); }
                    else
                    {
                        if (action == DataProviderAction.Create) { command = dataHelper.Database.GetSqlStringCommand(SQL_INSERT_GIVE); }
                        else { command = dataHelper.Database.GetSqlStringCommand(SQL_UPDATE_GIVE); }
                        AddGiveParams(command, (GiveInfo)promote);
                    }
                    break;
                case PromoteType.Present://送礼促销
                    if (action == DataProviderAction.Delete) { command = dataHelper.Database.GetSqlStringCommand(SQL_DELETE_PRESENT); }
                    else
                    {
                        if (action == DataProviderAction.Create) { command = dataHelper.Database.GetSqlStringCommand(SQL_INSERT_PRESENT); }
                        else { command = dataHelper.Database.GetSqlStringCommand(SQL_UPDATE_PRESENT); }
                        AddPresentParams(command, (PresentInfo)promote);
                    }
                    break;
                case PromoteType.QuantityDiscount://数量折扣
                    if (action == DataProviderAction.Delete) { command = dataHelper.Database.GetSqlStringCommand(SQL_DELETE_QUANTITYDISCOUNT); }
                    else
                    {
                        if (action == DataProviderAction.Create) { command = dataHelper.Database.GetSqlStringCommand(SQL_INSERT_QUANTITYDISCOUNT); }
                        else { command = dataHelper.Database.GetSqlStringCommand(SQL_UPDATE_QUANTITYDISCOUNT); }
                        AddQuantityDiscountParams(command, (QuantityDiscountInfo)promote);
                    }
                    break;
            }

            // ActivityId is added last and only once for every branch; the Delete branches rely on
            // it as their sole parameter.
            if (command != null) { dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, promote.ActivityId); }
            return command;
        }

        /// <summary>
        /// Parameter names match the placeholders in the discount insert and update statements; the
        /// money values use Currency and ValueType is stored as its integer enum value.
        /// </summary>
        private void AddDiscountParams(DbCommand command, DiscountInfo promote)
        {
            dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
            dataHelper.Database.AddInParameter(command, "DiscountValue", DbType.Currency, promote.DiscountValue);
            dataHelper.Database.AddInParameter(command, "ValueType", DbType.Int32, (int)promote.ValueType);
        }
        /// <summary>
        /// Only Quantity and DiscountValue change per activity; the row is matched by ActivityId.
        /// </summary>
        private void AddQuantityDiscountParams(DbCommand command, QuantityDiscountInfo promote)
        {
            dataHelper.Database.AddInParameter(command, "Quantity", DbType.Int32, promote.Quantity);
            dataHelper.Database.AddInParameter(command, "DiscountValue", DbType.Currency, promote.DiscountValue);
        }

        /// <summary>
        /// The three free-charge flags are independent booleans, so one promotion can waive any mix
        /// of shipping, packing and service charges.
        /// </summary>
        private void AddFeeParams(DbCommand command, FeeFreeInfo promote)
        {
            dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
            dataHelper.Database.AddInParameter(command, "ShipChargeFree", DbType.Boolean, promote.ShipChargeFree);
            dataHelper.Database.AddInParameter(command, "PackingChargeFree", DbType.Boolean, promote.PackingChargeFree);
            dataHelper.Database.AddInParameter(command, "ServiceChargeFree", DbType.Boolean, promote.ServiceChargeFree);
        }

        /// <summary>
        /// BuyQuantity and GiveQuantity are stored as plain integers; no ratio or limit is checked
        /// here.
        /// </summary>
        private void AddGiveParams(DbCommand command, GiveInfo promote)
        {
            dataHelper.Database.AddInParameter(command, "BuyQuantity", DbType.Int32, promote.BuyQuantity);
            dataHelper.Database.AddInParameter(command, "GiveQuantity", DbType.Int32, promote.GiveQuantity);
        }

        /// <summary>
        /// The PresentCount property is bound to the PresenteCount parameter name so that it
        /// matches the column and placeholder in the present statements.
        /// </summary>
        private void AddPresentParams(DbCommand command, PresentInfo promote)
        {
            dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
            dataHelper.Database.AddInParameter(command, "PresenteCount", DbType.Int32, promote.PresentCount);
        }

        /// <summary>
        /// Returns one page of coupons of the given type and reports the total through an output
        /// parameter, which is read only after the reader has been closed.
        /// </summary>
        public override DataTable GetCoupons(CouponsQuery query, CouponType couponType, out int totalCoupons)
        {
            DataTable dataTable = null;
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Coupons_Get");
            dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildCoupon(query, couponType, dataHelper));
            dataHelper.Database.AddOutParameter(command, "TotalCoupons", DbType.Int32, 4);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command)) { dataTable = dataHelper.ConverDataReaderToDataTable(reader); }
            totalCoupons = (int)dataHelper.Database.GetParameterValue(command, "TotalCoupons");
            return dataTable;
        }

        /// <summary>
        /// Creates a coupon through a stored procedure and returns its status; a null coupon
        /// returns UnknowError.
        /// </summary>
        public override CouponActionStatus CreateCoupon(CouponInfo coupon)
        {
            if (coupon == null) { return CouponActionStatus.UnknowError; }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Coupon_Create");
            dataHelper.Database.AddInParameter(command, "Name", DbType.String, coupon.Name);
            dataHelper.Database.AddInParameter(command, "EnabledTimes", DbType.Int32, coupon.EnabledTimes);
            dataHelper.Database.AddInParameter(command, "ClosingTime", DbType.DateTime, coupon.ClosingTime);
            if (!string.IsNullOrEmpty(coupon.Description)) { dataHelper.Database.AddInParameter(command, "Description", DbType.String, coupon.Description); }
            // A missing minimum amount is sent as an explicit DBNull rather than left off, so the
            // parameter is always present on the call.
            if (coupon.Amount.HasValue) { dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, coupon.Amount.Value); }
            else { dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, DBNull.Value); }
            dataHelper.Database.AddInParameter(command, "DiscountValue", DbType.Currency, coupon.DiscountValue);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(command);
            return (CouponActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// Uses the same parameter set as CreateCoupon plus the CouponId, and calls the update
        /// procedure.
        /// </summary>
        public override CouponActionStatus UpdateCoupon(CouponInfo coupon)
        {
            if (coupon == null) { return CouponActionStatus.UnknowError; }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Coupon_Update");
            dataHelper.Database.AddInParameter(command, "CouponId", DbType.String, coupon.CouponId);
            dataHelper.Database.AddInParameter(command, "Name", DbType.String, coupon.Name);
            dataHelper.Database.AddInParameter(command, "EnabledTimes", DbType.Int32, coupon.EnabledTimes);
            dataHelper.Database.AddInParameter(command, "ClosingTime", DbType.DateTime, coupon.ClosingTime);
            if (!string.IsNullOrEmpty(coupon.Description)) { dataHelper.Database.AddInParameter(command, "Description", DbType.String, coupon.Description); }
            if (coupon.Amount.HasValue) { dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, coupon.Amount.Value); }
            else { dataHelper.Database.AddInParameter(command, "Amount", DbType.Currency, DBNull.Value); }
            dataHelper.Database.AddInParameter(command, "DiscountValue", DbType.Currency, coupon.DiscountValue);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(command);
            return (CouponActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// Treats a scalar result of 0 from the delete procedure as success; any other number
        /// returns false.
        /// </summary>
        public override bool DeleteCoupon(int couponId)
        {
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Coupon_Delete");
            dataHelper.Database.AddInParameter(command, "CouponId", DbType.Int32, couponId);
            return (int)dataHelper.Database.ExecuteScalar(command) == 0;
        }

        /// <summary>
        /// Takes a comma-separated list of ids and deletes them one at a time, each in its own
        /// command and with no shared transaction. The count goes up once per id parsed, whether or
        /// not a row matched, so "3,7" returns 2. A null list returns 0, and an element that is not
        /// an integer, such as the empty piece after a trailing comma, makes int.Parse throw after
        /// the earlier deletes have already run.
        /// </summary>
        public override int DeleteCoupons(string couponId)
        {
            if (couponId == null) { return 0; }
            int result = 0;
            foreach (string id in couponId.Split(','))
            {
                DbCommand command = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Coupons WHERE CouponId =@CouponId");
                dataHelper.Database.AddInParameter(command, "CouponId", DbType.Int32, int.Parse(id, CultureInfo.InvariantCulture));
                dataHelper.Database.ExecuteNonQuery(command);
                result++;
            }
            return result;
        }

        /// <summary>
        /// Inserts one claim-code row for the coupon and returns the code on success, or an empty
        /// string when the insert did not affect exactly one row.
        /// </summary>
        public override string SendClaimCodes(int couponId, CouponItemInfo couponItem)
        {
            DbCommand command = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_CouponItems(CouponId, ClaimCode, GenerateTime, UserId, EmailAddress) VALUES(@CouponId, @ClaimCode, @GenerateTime, @UserId, @EmailAddress)");
            dataHelper.Database.AddInParameter(command, "CouponId", DbType.Int32, couponId);
            dataHelper.Database.AddInParameter(command, "ClaimCode", DbType.String, couponItem.ClaimCode);
            dataHelper.Database.AddInParameter(command, "GenerateTime", DbType.DateTime, couponItem.GenerateTime);
            // The parameter is declared without a value and then filled in, with DBNull standing
            // for a claim code that has no user attached.
            dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32);
            if (couponItem.UserId.HasValue) { dataHelper.Database.SetParameterValue(command, "UserId", couponItem.UserId.Value); }
            else { dataHelper.Database.SetParameterValue(command, "UserId", DBNull.Value); }
            dataHelper.Database.AddInParameter(command, "EmailAddress", DbType.String, couponItem.EmailAddress);
            if (dataHelper.Database.ExecuteNonQuery(command) == 1) { return couponItem.ClaimCode; }
            return string.Empty;
        }

        #region 成交用户

        /// <summary>
        /// Runs member search SQL from the common generator, binds the search text as a parameter
        /// and collects the hi_UserId column of every row into a list, in reader order.
        /// </summary>
        public override IList<int> GetMemberId(MemberQuery query)
        {
            string cmdtext = SqlCommonDataProvider.SqlGenerator.BuildMemberQuery(query, dataHelper);
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(cmdtext);
            dataHelper.Database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            IList<int> listMemberId = new List<int>();

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Convert.ToInt32 throws InvalidCastException on a DBNull value, so the query must
                // return a non-null user id for each row.
                while (reader.Read()) { listMemberId.Add(Convert.ToInt32(reader["hi_UserId"])); }
            }

            return listMemberId;
        }

        /// <summary>
        /// Works like GetMemberId but uses the agent query builder; the returned list holds the
        /// hi_UserId value of each matching row.
        /// </summary>
        public override IList<int> GetAgentId(AgentQuery query)
        {
            string cmdtext = SqlGenerator.BuildAgentQuery(query, dataHelper);
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(cmdtext);
            dataHelper.Database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            IList<int> listMemberId = new List<int>();

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read()) { listMemberId.Add(Convert.ToInt32(reader["hi_UserId"])); }
            }

            return listMemberId;
        }

        #endregion
    }
}
