/*
 * Reads and writes promotion and coupon data in SQL Server through the Enterprise Library Database
 * object exposed by a SqlDataHelper, which the constructor stores and every method reaches through
 * the dataHelper field or the DataHelper property. The public methods build a parameterized text
 * or stored-procedure command, execute it, and then map rows into entity objects, copy them into a
 * DataTable, or reduce them to a flag, count or status. GetPromote follows a two-step path. The
 * first result set's PromoteType column picks the concrete promotion class and fills the shared
 * fields, then the second result set fills that class's own fields. The Fill methods instead take
 * an entity whose ActivityId is already set and fill it from a batch of one or two queries, adding
 * product ids or gifts from the second result set. Readers live in using blocks and are read
 * through before they close.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Lanvoza.Common;
using Lanvoza.CoreService.Data;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// SQLServer数据访问类
    /// </summary>
    public class Promote : PromoteDataProvider
    {
        /// <summary>
        /// 取得Dababase对象
        /// </summary>
        private DataHelperProvider dataHelper;

        /// <summary>
        /// DataHelper
        /// </summary>
        public DataHelperProvider DataHelper
        {
            // Returns the same helper object the methods use through the field, so callers work
            // with the same Database as this instance.
            get { return dataHelper; }
        }

        /// <summary>
        /// 初始化Promote类的新实例
        /// </summary>
        public Promote()
        {
            // Every query in this class runs through the Database of this helper, so it is created
            // here before any method can be called.
            dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// 初始化Promote类的新实例
        /// </summary>
        public Promote(string providerName)
        {
            // providerName is handed straight to SqlDataHelper and is not kept or read again by
            // this class.
            dataHelper = new SqlDataHelper(providerName);
        }

        #region IPromote 成员

        /// <summary>
        /// 优惠券领用
        /// </summary>
        /// <param name="claimCode"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public override CouponActionStatus ClaimCoupon(string claimCode, int userId
            )
        {
            // A null or empty claim code is turned away before any database work, so no row is
            // inserted for it.
            if (string.IsNullOrEmpty(claimCode))
            {
                return CouponActionStatus.InvalidClaimCode;
            }

            // Nothing here looks up whether the code matches a coupon or was already claimed. A
            // database error raised by ExecuteNonQuery propagates as an exception rather than as a
            // status value.
            DbCommand cmdCoupon = this.dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_ClaimedCoupons (UserId, ClaimCode, DateClaimed) VALUES(@UserId, @ClaimCode, @DateClaimed)");
            dataHelper.Database.AddInParameter(cmdCoupon, "UserId", DbType.Int32, userId
                );
            dataHelper.Database.AddInParameter(cmdCoupon, "ClaimCode", DbType.String, claimCode);
            // The claim time is stored in UTC and taken at the moment the command is built.
            dataHelper.Database.AddInParameter(cmdCoupon, "DateClaimed", DbType.DateTime, DateTime.UtcNow);
            int rows = this.dataHelper.Database.ExecuteNonQuery(cmdCoupon);

            // An INSERT with a single VALUES row adds exactly one row on success, so any other
            // count is reported as UnknowError.
            if (rows != 1)
            {
                return CouponActionStatus.UnknowError;
            }

            return CouponActionStatus.Success;
        }

        /// <summary>
        /// 赠送礼品赠送查询
        /// </summary>
        /// <param name="promoteSalesGift"></param>
        /// <returns></returns>
        public override bool PromoteSaleGiftsExists(PromoteSalesGiftInfo promoteSalesGift)
        {

            // A missing argument counts as "not found" rather than throwing.
            if (promoteSalesGift == null)
            {
                return false;
            }

            bool state = false;
            // Only the presence of a first row matters. The selected columns are never read, and
            // the using block closes the reader after one Read.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId=@ActivityId AND GiftId=@GiftId");
            this.dataHelper.Database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, promoteSalesGift.ActivityId);
            this.dataHelper.Database.AddInParameter(dbCommand, "GiftId", DbType.Int32, promoteSalesGift.GiftId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    state = true;
                }
            }
            return state;
        }

        /// <summary>
        /// 获取活动赠送的礼品
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public override DataTable GetPromoteSaleGifts(int activityId)
        {
            DataTable dataTable = null;
            // The inner joins drop gift links whose activity or gift row is missing. Each
            // remaining row repeats the activity's name, description and dates, and C.Name is
            // aliased GiftName to keep it apart from P.Name.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT P.Name,P.Description,P.StartTime,P.ClosingTime,G.*,C.Name AS GiftName FROM Lanvoza_PromoteSales AS P INNER JOIN Lanvoza_PromoteSales_Gifts AS  G ON P.ActivityId=G.ActivityId INNER JOIN Lanvoza_Gifts AS C ON G.GiftId=C.GiftId WHERE G.ActivityId=@ActivityId");
            this.dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, activityId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                // The whole reader is copied into the table inside the using block, so the data
                // survives after the reader is disposed.
                dataTable = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dataTable;
        }

        /// <summary>
        /// 得到优惠活动
        /// </summary>
        /// <param name="activityId">优惠活动Id</param>
        /// <returns>优惠活动实体</returns>
        public override PromoteSalesInfo GetPromote(int activityId)
        {

            PromoteSalesInfo promote = null;

            // Two result sets are read from this procedure in order: the activity's base row, then
            // a row of type-specific settings.
            DbCommand cmd = this.dataHelper.Database.GetStoredProcCommand("sp_Promote_Get");
            dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, activityId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                // The result is null when the activity has no row or when its PromoteType matches
                // no class known to GetByPromoteType.
                promote = ConvertDataReaderToPromote(reader);
            }

            return promote;
        }

        /// <summary>
        /// 转换为促销实体
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private PromoteSalesInfo ConvertDataReaderToPromote(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            PromoteSalesInfo promote = null;
            // Only the first row of the first result set is used. If that row is absent, promote
            // stays null and the second result set is never touched.
            if (reader.Read())
            {
                promote = GetBasePromoteFromDataReader(reader);
            }

            // The second result set is read only once a concrete entity exists. If that set is
            // empty, the entity is returned with just its base fields filled.
            if (promote != null && reader.NextResult())
            {
                if (reader.Read())
                {
                    SetPromoteAttributes(promote, reader);
                }
            }

            return promote;
        }

        /// <summary>
        /// 设置不同的促销实体的属性
        /// </summary>
        /// <param name="promote"></param>
        /// <param name="reader"></param>
        private void SetPromoteAttributes(PromoteSalesInfo promote, IDataReader reader)
        {
            if (promote == null || reader == null)
            {
                return;
            }

            // The concrete class was picked by GetByPromoteType from the same PromoteType, so each
            // cast matches the object built there, and a type not listed leaves the entity
            // unchanged. Example: a base row with PromoteType Give yields a GiveInfo, and this
            // switch then reads BuyQuantity and GiveQuantity from the second result set.
            switch (promote.PromoteType)
            {
                // 满赠
                case PromoteType.Present:
                    {
                        PresentInfo present = (PresentInfo)promote;
                        present.Amount = (decimal)reader["Amount"];
                        // This reads the PresenteCount column, the same name FillPresent reads.
                        present.PresentCount = (int)reader["PresenteCount"];
                    }
                    break;

                //  满减
                case PromoteType.Discount:
                    {
                        DiscountInfo discount = (DiscountInfo)promote;
                        discount.Amount = (decimal)reader["Amount"];
                        discount.DiscountValue = (decimal)reader["DiscountValue"];
                        // Casting the boxed value straight to the enum unboxes it, which succeeds
                        // only when the column's value has the enum's underlying type.
                        // FillDiscount goes through int first.
                        discount.ValueType = (DiscountValueType)reader["ValueType"];
                    }
                    break;

                // 免邮
                case PromoteType.FeeFree:
                    {
                        FeeFreeInfo feeFree = (FeeFreeInfo)promote;
                        feeFree.Amount = (decimal)reader["Amount"];
                        feeFree.ShipChargeFree = (bool)reader["ShipChargeFree"];
                        feeFree.PackingChargeFree = (bool)reader["PackingChargeFree"];
                        feeFree.ServiceChargeFree = (bool)reader["ServiceChargeFree"];
                    }
                    break;

                // 赠品
                case PromoteType.Give:
                    {
                        GiveInfo give = (GiveInfo)promote;
                        give.BuyQuantity = (int)reader["BuyQuantity"];
                        give.GiveQuantity = (int)reader["GiveQuantity"];
                    }
                    break;

                // 折扣
                case PromoteType.Discount2:
                    {
                        QuantityDiscountInfo discount = (QuantityDiscountInfo)promote;
                        discount.Quantity = (int)reader["Quantity"];
                        discount.DiscountValue = (decimal)reader["DiscountValue"];

                    }
                    break;
            }
        }

        /// <summary>
        /// 获取促销实体基本属性。
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private PromoteSalesInfo GetBasePromoteFromDataReader(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }

            // The PromoteType column must hold an int. It decides which class is created before
            // any other column is read.
            PromoteType promoteType = (PromoteType)((int)reader["PromoteType"]);
            PromoteSalesInfo promote = null;
            if (promote == null)
            {
                // GetByPromoteType returns null for an unknown type, and the row's remaining
                // columns are then left unread.
                promote = GetByPromoteType(promoteType);
            }

            if (promote != null)
            {
                promote.ActivityId = (int)reader["ActivityId"];
                promote.Name = (string)reader["Name"];
                // Description is copied only when its text is non-empty. A DBNull value turns into
                // an empty string through ToString, so a null column leaves Description at the
                // entity's default instead of failing the string cast.
                if (!string.IsNullOrEmpty(reader["Description"].ToString()))
                {
                    promote.Description = (string)reader["Description"];
                }
                promote.PromoteType = (PromoteType)reader["PromoteType"];
                promote.StartTime = (DateTime)reader["StartTime"];
                promote.ClosingTime = (DateTime)reader["ClosingTime"];
            }

            return promote;
        }

        /// <summary>
        /// 根据类型获取促销实体。
        /// </summary>
        /// <param name="promoteType"></param>
        /// <returns></returns>
        private PromoteSalesInfo GetByPromoteType(PromoteType promoteType)
        {
            // Maps each PromoteType to a fresh subclass instance. SetPromoteAttributes casts
            // according to this same mapping, so a new type needs a case in both switches.
            switch (promoteType)
            {
                // 满赠
                case PromoteType.Present:
                    return new PresentInfo();

                // 满减
                case PromoteType.Discount:
                    return new DiscountInfo();

                // 免邮
                case PromoteType.FeeFree:
                    return new FeeFreeInfo();

                // 赠品
                case PromoteType.Give:
                    return new GiveInfo();

                // 折扣
                case PromoteType.Discount2:
                    return new QuantityDiscountInfo();

                // An unrecognised type yields null, which makes GetPromote return null for that
                // activity.
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取活动产品
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public override DataTable GetPromoteSalesProduct(int activityId)
        {
            DataTable dataTable = null;
            // The inner join leaves out link rows whose product has no Lanvoza_Products row.
            // S.Type is the same per-row value that FillGive and FillQuantityDiscount split into
            // include and exclude lists.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT P.ProductId,P.ProductName,P.CostPrice,P.MarketPrice,P.SalePrice,S.Type FROM Lanvoza_Products AS P INNER JOIN Lanvoza_PromoteSales_Products AS S ON P.ProductId=S.ProductId WHERE S.ActivityId=@ActivityId");
            this.dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, activityId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                dataTable = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dataTable;
        }

        /// <summary>
        /// 活动产品是否存在
        /// </summary>
        /// <param name="promoteSales"></param>
        /// <returns></returns>
        public override bool PromoteSalesProductExists(PromoteSalesProductInfo promoteSales)
        {
            if (promoteSales == null)
            {
                return false;
            }

            bool state = false;
            // True as soon as one link row for this activity and product pair exists. The columns
            // themselves are never read.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId=@ActivityId AND ProductId=@ProductId");
            this.dataHelper.Database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, promoteSales.ActivityId);
            this.dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, promoteSales.ProductId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    state = true;
                }
            }
            return state;
        }

        /// <summary>
        /// 活动是否包含产品
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public override bool PromoteSalesInProductExists(int activityId)
        {
            bool state = false;
            // Any product row for the activity, of either Type, makes the result true.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId=@ActivityId");
            this.dataHelper.Database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, activityId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    state = true;
                }
            }
            return state;
        }

        /// <summary>
        /// 获取活动产品状态
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public override PromoteSalesProductType GetPromoteSaleProductType(int activityId)
        {
            // With no product rows the activity is reported as DisInclude.
            PromoteSalesProductType promoteSalesProductType = PromoteSalesProductType.DisInclude;
            // TOP 1 without ORDER BY returns whichever row the server yields first, so only one
            // row's Type is seen. GetInt32(0) needs that column to be an int.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT TOP 1 Type FROM Lanvoza_PromoteSales_Products WHERE ActivityId=@ActivityId");
            this.dataHelper.Database.AddInParameter(command, "ActivityId", DbType.Int32, activityId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    promoteSalesProductType = (PromoteSalesProductType)reader.GetInt32(0);
                }
            }
            return promoteSalesProductType;
        }

        /// <summary>
        /// 获取优惠券详细信息
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public override CouponInfo GetCouponDetails(int couponId)
        {
            CouponInfo coupon = null;
            // At most the first row is mapped. With no match the method returns null.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Coupons WHERE CouponId = @CouponId");
            this.dataHelper.Database.AddInParameter(command, "CouponId", DbType.Int32, couponId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    coupon = DataMapper.PopupCoupon(reader);
                }
            }
            return coupon;
        }

        /// <summary>
        /// 通过优惠券领用码查找优惠券信息
        /// </summary>
        /// <param name="claimCode">优惠券领用码</param>
        /// <returns></returns>
        public override CouponItemInfo GetCouponDetails(string claimCode)
        {
            if (string.IsNullOrEmpty(claimCode))
            {
                return null;
            }

            CouponItemInfo ci = null;

            // Because of the inner join, a claim code whose CouponId has no Lanvoza_Coupons row is
            // treated as unknown and returns null. Only the ci columns are selected and passed to
            // PopupCouponItem.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT ci.* FROM Lanvoza_CouponItems ci INNER JOIN Lanvoza_Coupons c ON ci.CouponId = c.CouponId WHERE ci.ClaimCode = @ClaimCode");
            this.dataHelper.Database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    ci = DataMapper.PopupCouponItem(reader);
                }
            }
            return ci;
        }

        /// <summary>
        /// 已发放优惠券数
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public override int SendCouponsCount(int couponId)
        {
            // COUNT always returns one row, holding 0 when nothing matches, so ExecuteScalar
            // yields a boxed int that the cast unboxes directly.
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT Count(CouponId) FROM Lanvoza_CouponItems WHERE CouponId = @CouponId");
            this.dataHelper.Database.AddInParameter(cmd, "CouponId", DbType.Int32, couponId);
            return (int)dataHelper.Database.ExecuteScalar(cmd);
        }

        /// <summary>
        /// 已发放优惠券
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public override DataTable GetCouponItems(int couponId)
        {
            DataTable dataTable = null;
            // The inner joins leave out items whose UserId has no match in
            // vw_Users_FullUser.hi_UserId or whose coupon row is gone.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT ci.*,u.UserName,c.Name FROM Lanvoza_CouponItems AS ci INNER JOIN vw_Users_FullUser AS u ON ci.UserId=u.hi_UserId  INNER JOIN Lanvoza_Coupons AS c ON ci.CouponId=c.CouponId WHERE ci.CouponId=@CouponId");          
            this.dataHelper.Database.AddInParameter(command, "CouponId", DbType.Int32, couponId);
            using (IDataReader reader =  dataHelper.Database.ExecuteReader(command))
            {
                dataTable = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dataTable;
        }

        /// <summary>
        /// 获取当前促销
        /// </summary>
        /// <returns></returns>
        public override DataTable GetPromoteSales()
        {
            DataTable dataTable = null;
            // The current UTC time goes through SQLHelper's two helpers to become a string. That
            // string is bound as a string parameter and compared against StartTime and ClosingTime
            // on the server.
            string dateTime = SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow));
            // The window is half-open: an activity counts as current from StartTime inclusive up
            // to, but not including, ClosingTime. Example: one closing at 12:00 is listed at 11:59
            // and not at 12:00.
            DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales WHERE StartTime <= @Now AND ClosingTime > @Now");
            dataHelper.Database.AddInParameter(command, "Now", DbType.String, dateTime);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                // DataHelper returns the same dataHelper field the command was built from.
                dataTable = DataHelper.ConverDataReaderToDataTable(reader);
            }

            return dataTable;
        }

        /// <summary>
        /// Fills the settings of an existing DiscountInfo, selected by its ActivityId. When no row
        /// exists the entity is left as it was, and the argument must not be null.
        /// </summary>
        public override void FillDiscount(DiscountInfo discount)
        {
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Discount WHERE ActivityId = @ActivityId");
            this.dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, discount.ActivityId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    discount.Amount = (decimal)reader["Amount"];
                    discount.DiscountValue = (decimal)reader["DiscountValue"];
                    // Casting to int before the enum means the ValueType column must hold an int.
                    discount.ValueType = (DiscountValueType)(int)reader["ValueType"];
                }
            }
        }

        /// <summary>
        /// Fills the amount and the three charge flags of an existing FeeFreeInfo by its
        /// ActivityId. With no row, the entity keeps its current values.
        /// </summary>
        public override void FillFeeFree(FeeFreeInfo feeFree)
        {
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Fee WHERE ActivityId = @ActivityId");
            this.dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, feeFree.ActivityId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    feeFree.Amount = (decimal)reader["Amount"];
                    feeFree.ShipChargeFree = (bool)reader["ShipChargeFree"];
                    feeFree.ServiceChargeFree = (bool)reader["ServiceChargeFree"];
                    feeFree.PackingChargeFree = (bool)reader["PackingChargeFree"];
                }
            }
        }

        public override void FillGive(GiveInfo give)
        {
            // Both statements run in one batch and share one @ActivityId parameter. The first
            // result set gives the buy and give quantities, the second the activity's product
            // links.
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Give WHERE ActivityId = @ActivityId;SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
            this.dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, give.ActivityId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    give.BuyQuantity = (int)reader["BuyQuantity"];
                    give.GiveQuantity = (int)reader["GiveQuantity"];
                }

                // The product links are read even when the first result set had no row.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        // Any Type other than Include goes to DisIncludeList. Example: rows for
                        // product 101 with Type Include and product 102 with Type DisInclude give
                        // IncludeList [101] and DisIncludeList [102].
                        PromoteSalesProductType giveType = (PromoteSalesProductType)(int)reader["Type"];
                        if (giveType == PromoteSalesProductType.Include)
                        {
                            // Ids are added without clearing the lists first, so filling the same
                            // entity twice repeats them.
                            give.IncludeList.Add((int)reader["ProductId"]);
                        }
                        else
                        {
                            give.DisIncludeList.Add((int)reader["ProductId"]);
                        }
                    }
                }
            }
        }

        public override void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount)
        {
            // This follows the same two-result pattern as FillGive, but the first set supplies
            // Quantity and DiscountValue.
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_QuantityDiscount WHERE ActivityId = @ActivityId;SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
            this.dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, quantityDiscount.ActivityId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    quantityDiscount.Quantity = (int)reader["Quantity"];
                    quantityDiscount.DiscountValue = (decimal)reader["DiscountValue"];
                }

                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        // As in FillGive, any Type other than Include lands in DisIncludeList, and
                        // the lists are added to without being cleared.
                        PromoteSalesProductType quantityDiscountType = (PromoteSalesProductType)(int)reader["Type"];
                        if (quantityDiscountType == PromoteSalesProductType.Include)
                        {
                            quantityDiscount.IncludeList.Add((int)reader["ProductId"]);
                        }
                        else
                        {
                            quantityDiscount.DisIncludeList.Add((int)reader["ProductId"]);
                        }
                    }
                }
            }
        }

        public override void FillPresent(PresentInfo present)
        {
            // The second statement joins the activity's gift links to Lanvoza_Gifts, so each row
            // carries the columns of both tables. Links to missing gifts are dropped.
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Present WHERE ActivityId = @ActivityId;SELECT * FROM Lanvoza_Gifts hg INNER JOIN Lanvoza_PromoteSales_Gifts hpg ON hpg.GiftId = hg.GiftId Where hpg.ActivityId =@ActivityId");
            this.dataHelper.Database.AddInParameter(cmd, "ActivityId", DbType.Int32, present.ActivityId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    // Like SetPromoteAttributes, this reads the PresenteCount column for
                    // PresentCount.
                    present.PresentCount = (int)reader["PresenteCount"];
                    present.Amount = (decimal)reader["Amount"];
                }

                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        // One gift is added per joined row through PopupGift. Gifts is not cleared
                        // first, and without ORDER BY the gifts arrive in whatever order the
                        // server returns.
                        present.Gifts.Add(DataMapper.PopupGift(reader));
                    }
                }
            }
        }

        #endregion
    }
}
