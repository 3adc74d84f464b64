/*
 * Provides promotion and coupon data for sales management. Some overrides pass their arguments
 * unchanged to the PromotionDataProvider singleton; the rest run parameterised SQL through one
 * Enterprise Library Database. Existence checks count the matching rows and return true for any
 * count above zero. List reads convert a data reader into a DataTable inside a using block.
 * ClaimCoupon chains both GetCouponDetails overloads, going from claim code to coupon item and
 * from coupon id to coupon, before a conditional update.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Data
{
    /// <summary>
    /// 促销和优惠券的Sql数据提供者类。促销列表、促销明细和优惠券明细与 Lanvoza.Promotions 的
    /// PromotionDataProvider 读的是同样的表，这些方法交给它；其余的查询写在这里。
    /// </summary>
    public class SqlPromoteDataProvider : PromoteDataProvider
    {
        /// <summary>
        /// Created from the configured default database when the provider is constructed; every SQL
        /// command in this class runs on it.
        /// </summary>
        private Database database = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// totalPromotes is assigned by the delegated call, and isOver is passed on unchanged.
        /// </summary>
        public override DataTable GetPromotes(PromoteSalesQuery query, out int totalPromotes, bool isOver)
        {
            return PromotionDataProvider.Instance().GetPromotes(query, out totalPromotes, isOver);
        }

        public override PromoteSalesInfo GetPromote(int activityId)
        {
            return PromotionDataProvider.Instance().GetPromote(activityId);
        }

        public override bool PromoteSaleGiftsExists(PromoteSalesGiftInfo promoteSalesGift)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = @ActivityId AND GiftId = @GiftId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, promoteSalesGift.ActivityId);
            this.database.AddInParameter(sqlCommand, "GiftId", DbType.Int32, promoteSalesGift.GiftId);
            // ExecuteScalar returns the count as an object and Convert.ToInt32 turns it into an
            // int, so a gift linked to the activity one or more times gives true.
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) > 0;
        }

        /// <summary>
        /// 促销活动的赠品，带赠品名称
        /// </summary>
        public override DataTable GetPromoteSaleGifts(int activityId)
        {
            // The LEFT JOIN keeps gift rows whose GiftId has no match in Lanvoza_Gifts; Name is
            // then NULL. Rows are ordered by GiftId.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT pg.ActivityId, pg.GiftId, pg.GiftPrice, g.Name FROM Lanvoza_PromoteSales_Gifts pg LEFT JOIN Lanvoza_Gifts g ON g.GiftId = pg.GiftId WHERE pg.ActivityId = @ActivityId ORDER BY pg.GiftId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, activityId);
            DataTable table = null;
            // The reader is disposed as soon as the conversion returns, and only table leaves the
            // block.
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                table = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return table;
        }

        /// <summary>
        /// True when the activity has at least one product row, whatever its Type.
        /// </summary>
        public override bool PromoteSalesInProductExists(int activityId)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, activityId);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) > 0;
        }

        /// <summary>
        /// 活动商品是参与还是排除；活动还没有商品时为参与
        /// </summary>
        public override PromoteSalesProductType GetPromoteSaleProductType(int activityId)
        {
            // TOP 1 without ORDER BY reads the Type of a single product row of the activity.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 Type FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, activityId);
            object productType = this.database.ExecuteScalar(sqlCommand);
            // null means the activity has no product rows, and DBNull means the Type column of
            // that row is NULL; both give In.
            if (productType == null || productType == DBNull.Value)
                return PromoteSalesProductType.In;
            // Convert.ToInt32 accepts whatever numeric type the column holds before the enum cast.
            // A number with no named member still casts without error.
            return (PromoteSalesProductType)Convert.ToInt32(productType);
        }

        public override bool PromoteSalesProductExists(PromoteSalesProductInfo promoteSales)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId AND ProductId = @ProductId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, promoteSales.ActivityId);
            this.database.AddInParameter(sqlCommand, "ProductId", DbType.Int32, promoteSales.ProductId);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) > 0;
        }

        public override DataTable GetPromoteSalesProduct(int activityId)
        {
            // Returns every product row of the activity, whatever its Type.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT ActivityId, ProductId, Type FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
            this.database.AddInParameter(sqlCommand, "ActivityId", DbType.Int32, activityId);
            DataTable table = null;
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                table = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return table;
        }

        /// <summary>
        /// 当前正在进行的促销活动
        /// </summary>
        public override DataTable GetPromoteSales()
        {
            return PromotionDataProvider.Instance().GetAllEngatedPromotes();
        }

        /// <summary>
        /// Each Fill method passes the object to the matching PromotionDataProvider method. Nothing
        /// is returned here, so any result ends up in that object.
        /// </summary>
        public override void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount)
        {
            PromotionDataProvider.Instance().FillQuantityDiscount(quantityDiscount);
        }

        public override void FillGive(GiveInfo give)
        {
            PromotionDataProvider.Instance().FillGive(give);
        }

        public override void FillFeeFree(FeeFreeInfo feeFree)
        {
            PromotionDataProvider.Instance().FillFeeFree(feeFree);
        }

        public override void FillDiscount(DiscountInfo discount)
        {
            PromotionDataProvider.Instance().FillDiscount(discount);
        }

        public override void FillPresent(PresentInfo present)
        {
            PromotionDataProvider.Instance().FillPresent(present);
        }

        /// <summary>
        /// 会员领取优惠券：领取码必须存在、优惠券未过期且领取码还没有被会员领取
        /// </summary>
        public override CouponActionStatus ClaimCoupon(string claimCode, int userId)
        {
            // The checks run in order and the first failure is returned: unknown claim code, then
            // missing coupon, then expired coupon, then code already claimed.
            CouponItemInfo couponItem = this.GetCouponDetails(claimCode);
            if (couponItem == null)
            {
                return CouponActionStatus.InvalidClaimCode;
            }
            // A claim code whose CouponId has no coupon is also reported as InvalidClaimCode.
            CouponInfo coupon = this.GetCouponDetails(couponItem.CouponId);
            if (coupon == null)
            {
                return CouponActionStatus.InvalidClaimCode;
            }
            // ClosingTime is compared with the current UTC time; only a time strictly earlier than
            // now is treated as expired.
            if (coupon.ClosingTime < DateTime.UtcNow)
            {
                return CouponActionStatus.OutOfExpiryDate;
            }
            // A UserId of 0 counts as unclaimed, the same as NULL, matching the update's WHERE
            // clause.
            if (couponItem.UserId.HasValue && couponItem.UserId.Value > 0)
            {
                return CouponActionStatus.OutOfTimes;
            }
            // The WHERE clause repeats the unclaimed test, so if the code is claimed between the
            // read above and this update, no row changes and the existing owner is kept.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_CouponItems SET UserId = @UserId WHERE ClaimCode = @ClaimCode AND (UserId IS NULL OR UserId = 0)");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            this.database.AddInParameter(sqlCommand, "ClaimCode", DbType.String, claimCode);
            // Success requires exactly one affected row; zero rows, or several rows sharing the
            // claim code, give UnknowError.
            return (this.database.ExecuteNonQuery(sqlCommand) == 1) ? CouponActionStatus.Success : CouponActionStatus.UnknowError;
        }

        public override CouponItemInfo GetCouponDetails(string claimCode)
        {
            CouponItemInfo couponItem = null;
            // Only the first row is read if several share the claim code; when no row matches,
            // null is returned.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_CouponItems WHERE ClaimCode = @ClaimCode");
            this.database.AddInParameter(sqlCommand, "ClaimCode", DbType.String, claimCode);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    couponItem = new CouponItemInfo();
                    // CouponId and ClaimCode are unboxed directly, so a NULL or a different column
                    // type in either throws. UserId, EmailAddress and GenerateTime stay unset when
                    // NULL.
                    couponItem.CouponId = (int)reader["CouponId"];
                    couponItem.ClaimCode = (string)reader["ClaimCode"];
                    if (reader["UserId"] != DBNull.Value)
                        couponItem.UserId = (int)reader["UserId"];
                    if (reader["EmailAddress"] != DBNull.Value)
                        couponItem.EmailAddress = (string)reader["EmailAddress"];
                    if (reader["GenerateTime"] != DBNull.Value)
                        couponItem.GenerateTime = (DateTime)reader["GenerateTime"];
                }
            }
            return couponItem;
        }

        public override CouponInfo GetCouponDetails(int couponId)
        {
            // ClaimCoupon takes ClosingTime from the coupon returned here.
            return PromotionDataProvider.Instance().GetCouponDetails(couponId);
        }

        public override DataTable GetCouponItems(int couponId)
        {
            return PromotionDataProvider.Instance().GetCouponItems(couponId);
        }

        /// <summary>
        /// No query runs here; the count is whatever PromotionDataProvider returns for the coupon.
        /// </summary>
        public override int SendCouponsCount(int couponId)
        {
            return PromotionDataProvider.Instance().SendCouponsCount(couponId);
        }
    }
}
