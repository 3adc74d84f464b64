/*
 * Implements the promotion data provider for SQL Server through one Enterprise Library Database
 * object, created in the constructor and shared by every method. Coupons, claim codes, promotion
 * activities, gifts, group buys and countdown sales are read or written in one of two ways: by
 * stored procedures that report a Status or a total through output parameters, or by inline SQL
 * text. A promotion activity is stored as a base row written by a stored procedure plus a detail
 * row for its type. CreateUpdateDeletePromote writes both in one transaction, building the detail
 * command through CreatePromoteOtherCommand and the Add*Params helpers. Reading goes the other
 * way: GetPromote takes two result sets, creates the subclass named by the PromoteType column and
 * fills its detail fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Promotions.Data
{
	/// <summary>
	/// Microsoft SQL Server 促销活动数据访问实现类
	/// </summary>
	public class SqlPromotionDataProvider : PromotionDataProvider
	{
		private const string SQL_INSERT_PRESENT = "INSERT INTO Lanvoza_PromoteSales_Present (ActivityId, Amount, PresenteCount) VALUES(@ActivityId, @Amount, @PresenteCount)";

		private const string SQL_UPDATE_PRESENT = "UPDATE Lanvoza_PromoteSales_Present SET Amount = @Amount, PresenteCount = @PresenteCount WHERE ActivityId = @ActivityId";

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
		/// Removes the give row and then the activity's product links. Those links live in
		/// Lanvoza_PromoteSales_Products, the table the quantity-discount type also uses.
		/// </summary>
		private const string SQL_DELETE_GIVE = "DELETE FROM Lanvoza_PromoteSales_Give WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId";

		private const string SQL_INSERT_QUANTITYDISCOUNT = "INSERT INTO Lanvoza_PromoteSales_QuantityDiscount (ActivityId, Quantity, DiscountValue) VALUES (@ActivityId,@Quantity, @DiscountValue)";

		private const string SQL_UPDATE_QUANTITYDISCOUNT = "UPDATE Lanvoza_PromoteSales_QuantityDiscount SET Quantity = @Quantity, DiscountValue = @DiscountValue WHERE ActivityId = @ActivityId";

		private const string SQL_DELETE_QUANTITYDISCOUNT = "DELETE FROM Lanvoza_PromoteSales_QuantityDiscount WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId";
		/// <summary>
		/// Shared data access object. Every method builds its commands from it, and
		/// CreateUpdateDeletePromote also opens its own connection and transaction through it.
		/// </summary>
		private Database database;

		/// <summary>
		/// 创建促销活动访问类实例
		/// </summary>
		public SqlPromotionDataProvider()
		{
			// With no name argument, the Enterprise Library factory returns the database
			// configured as the default, so every instance of this provider targets that one
			// connection.
			this.database = DatabaseFactory.CreateDatabase();
		}

		#region 优惠券

		/// <summary>
		/// 创建优惠券
		/// </summary>
		/// <param name="coupon"></param>
		/// <returns></returns>
		public override CouponActionStatus CreateCoupon(CouponInfo coupon)
		{
			// A null coupon never reaches the database; the caller gets UnknowError instead of an
			// exception.
			if (coupon == null)
			{
				return CouponActionStatus.UnknowError;
			}

			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Coupon_Create");
			this.database.AddInParameter(dbCommand, "Name", DbType.String, coupon.Name);
			this.database.AddInParameter(dbCommand, "EnabledTimes", DbType.Int32, coupon.EnabledTimes);
			this.database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, coupon.ClosingTime);
			// Description is added only when non-empty. For a null or empty value the command
			// carries no Description parameter at all, rather than a DBNull one.
			if (!string.IsNullOrEmpty(coupon.Description))
			{
				this.database.AddInParameter(dbCommand, "Description", DbType.String, coupon.Description);
			}
			// Amount is nullable. A missing amount is still sent, as DBNull, so unlike Description
			// this parameter is always present.
			if (coupon.Amount != null)
			{
				this.database.AddInParameter(dbCommand, "Amount", DbType.Currency, coupon.Amount.Value);
			}
			else
			{
				this.database.AddInParameter(dbCommand, "Amount", DbType.Currency, DBNull.Value);
			}
			this.database.AddInParameter(dbCommand, "DiscountValue", DbType.Currency, coupon.DiscountValue);
			this.database.AddInParameter(dbCommand, "NeedPoint", DbType.Int32, coupon.NeedPoint);
			// Status is an Int32 output parameter of size 4. After execution its value is cast by
			// number onto CouponActionStatus, so the procedure's codes must line up with that
			// enum.
			this.database.AddOutParameter(dbCommand, "Status", System.Data.DbType.Int32, 4);
			this.database.ExecuteNonQuery(dbCommand);
			return (CouponActionStatus)((int)this.database.GetParameterValue(dbCommand, "Status"));
		}

		/// <summary>
		/// 更新优惠券
		/// </summary>
		/// <param name="coupon"></param>
		/// <returns></returns>
		public override CouponActionStatus UpdateCoupon(CouponInfo coupon)
		{
			if (coupon == null)
			{
				return CouponActionStatus.UnknowError;
			}
			// Same parameter set as CreateCoupon, plus CouponId to pick the row to change. The
			// outcome again comes back through the Status output parameter.
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Coupon_Update");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.String, coupon.CouponId);
			this.database.AddInParameter(dbCommand, "Name", DbType.String, coupon.Name);
			this.database.AddInParameter(dbCommand, "EnabledTimes", DbType.Int32, coupon.EnabledTimes);
			this.database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, coupon.ClosingTime);
			if (!string.IsNullOrEmpty(coupon.Description))
			{
				this.database.AddInParameter(dbCommand, "Description", DbType.String, coupon.Description);
			}
			if (coupon.Amount != null)
			{
				this.database.AddInParameter(dbCommand, "Amount", DbType.Currency, coupon.Amount.Value);
			}
			else
			{
				this.database.AddInParameter(dbCommand, "Amount", DbType.Currency, DBNull.Value);
			}
			this.database.AddInParameter(dbCommand, "DiscountValue", DbType.Currency, coupon.DiscountValue);
			this.database.AddInParameter(dbCommand, "NeedPoint", DbType.Int32, coupon.NeedPoint);
			this.database.AddOutParameter(dbCommand, "Status", System.Data.DbType.Int32, 4);
			this.database.ExecuteNonQuery(dbCommand);
			return (CouponActionStatus)((int)this.database.GetParameterValue(dbCommand, "Status"));
		}

		/// <summary>
		/// 删除优惠券
		/// </summary>
		/// <param name="couponId"></param>
		/// <returns></returns>
		public override bool DeleteCoupon(int couponId)
		{
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Coupon_Delete");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, couponId);
			// ExecuteScalar returns the first column of the first row the procedure selects. A
			// value of 0 counts as success and any other integer as failure.
			return (int)this.database.ExecuteScalar(dbCommand) == 0;
		}

		/// <summary>
		/// 删除多 优惠券(ID加,)
		/// </summary>
		/// <param name="couponId"></param>
		/// <returns></returns>
		public override int DeleteCoupons(string couponId)
		{
			// A null id list deletes nothing and reports zero.
			if (couponId == null)
			{
				return 0;
			}
			int processedCount = 0;
			// Ids are split on commas and each is parsed with the invariant culture. A blank or
			// non-numeric entry throws FormatException partway through the loop. For example,
			// "3,5," splits into "3", "5" and "", and the empty third entry throws after 3 and 5
			// have already been deleted, because no transaction wraps the loop.
			string[]  ids = couponId.Split(new char[] { ',' });
			for (int i = 0; i < ids.Length; i++)
			{
				DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Coupons WHERE CouponId =@CouponId");
				this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, int.Parse(ids[i], CultureInfo.InvariantCulture));
				this.database.ExecuteNonQuery(dbCommand);
				// The counter rises once per executed id, whether or not a row with that id
				// existed. It therefore equals the number of ids processed, not rows removed:
				// "3,5" returns 2 even if only coupon 3 exists.
				processedCount++;
			}
			return processedCount;
		}

		/// <summary>
		/// 获取优惠券列表
		/// </summary>
		/// <param name="query">优惠券查询条件</param>
		/// <param name="couponType">优惠券类型 类型</param>
		/// <param name="totalCoupons">记录总数</param>
		/// <returns>优惠券列表</returns>
		public override DataTable GetCoupons(CouponsQuery query, CouponType couponType, out int totalCoupons)
		{
			DataTable dt = null;
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Coupons_Get");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// SqlGenerator builds the filtering SELECT from the query and coupon type, and the
			// paging procedure runs it. Paging values come from query.Page, so neither query nor
			// query.Page may be null.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildCoupon(query, couponType));
			this.database.AddOutParameter(dbCommand, "TotalCoupons", DbType.Int32, 4);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			// ADO.NET output parameters can only be read once the reader is closed, which is why
			// the total is read after the using block rather than inside it.
			totalCoupons = (int)this.database.GetParameterValue(dbCommand, "TotalCoupons");
			return dt;
		}

		/// <summary>
		/// 插入分发的领取码
		/// </summary>
		/// <param name="couponId">优惠券Id</param>
		/// <param name="couponItem">领取码信息</param>
		/// <returns>成功时返回领取码，否则返回空字符串</returns>
		public override string SendClaimCodes(int couponId, CouponItemInfo couponItem)
		{
			// Writes one claim-code row for the coupon. The code and generation time come from the
			// caller, not from the database.
			DbCommand dbCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_CouponItems(CouponId, ClaimCode, GenerateTime, UserId, EmailAddress) VALUES(@CouponId, @ClaimCode, @GenerateTime, @UserId, @EmailAddress)");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, couponId);
			this.database.AddInParameter(dbCommand, "ClaimCode", DbType.String, couponItem.ClaimCode);
			this.database.AddInParameter(dbCommand, "GenerateTime", DbType.DateTime, couponItem.GenerateTime);
			// UserId is declared without a value and set just below, so a claim code not yet tied
			// to a member stores NULL rather than 0.
			this.database.AddInParameter(dbCommand, "UserId", DbType.Int32);
			if (couponItem.UserId != null)
			{
				this.database.SetParameterValue(dbCommand, "UserId", couponItem.UserId.Value);
			}
			else
			{
				this.database.SetParameterValue(dbCommand, "UserId", DBNull.Value);
			}
			this.database.AddInParameter(dbCommand, "EmailAddress", DbType.String, couponItem.EmailAddress);
			// Exactly one inserted row counts as success. The caller gets the claim code back to
			// use directly, or an empty string as the failure signal.
			if (this.database.ExecuteNonQuery(dbCommand) == 1)
			{
				return couponItem.ClaimCode;
			}
			return string.Empty;
		}


		/// <summary>
		/// 获得顾客Id集合
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public override IList<int> GetMemberId(UserSearchQuery query)
		{
			// SqlGenerator supplies the whole statement. Its result set must carry a hi_UserId
			// column, which is converted with Convert.ToInt32 so any numeric column type is
			// accepted.
			string sqlQuery = SqlGenerator.BuildUserQuery(query);
			DbCommand dbCommand = this.database.GetSqlStringCommand(sqlQuery);
			IList<int> uids = new List<int>();
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				while (reader.Read())
				{
					uids.Add(Convert.ToInt32(reader["hi_UserId"]));
				}
			}
			return uids;
		}

		/// <summary>
		/// 根据前/后一活动。如果没有返回 NULL
		/// </summary>
		/// <param name="promoteType">活动类型</param>
		/// <param name="type">前/后一活动</param>
		/// <param name="activityId">活动Id</param>
		/// <returns></returns>
		public override PromoteSalesInfo GetFrontOrNextPromoteInfo(int activityId, PromoteType promoteType, string type)
		{
			string sqlQueryText = string.Empty;
			// Only the exact string "Front" selects the neighbour with the next higher id; any
			// other value, null included, selects the next lower id. Both queries keep to
			// activities of the same type whose window strictly contains now. With active ids 4, 7
			// and 9 and activityId 7, "Front" returns 9 (lowest above 7) and anything else returns
			// 4 (highest below 7).
			if (type == "Front")
			{
				sqlQueryText = "SELECT TOP 1 * FROM Lanvoza_PromoteSales WHERE Activityid>@activityId and StartTime < @DateTimeNow AND ClosingTime >@DateTimeNow AND PromoteType=@PromoteType  ORDER BY Activityid ASC";
			}
			else
			{
				sqlQueryText = "SELECT TOP 1 * FROM Lanvoza_PromoteSales WHERE Activityid<@activityId and StartTime < @DateTimeNow AND ClosingTime >@DateTimeNow AND PromoteType=@PromoteType  ORDER BY Activityid DESC";
			}
			DbCommand dbCommand = this.database.GetSqlStringCommand(sqlQueryText);
			this.database.AddInParameter(dbCommand, "activityId", DbType.Int32, activityId);
			// The current time is passed through DataHelper.GetSafeDateTimeFormat first, and that
			// one value serves as both the lower and the upper bound of the window check.
			this.database.AddInParameter(dbCommand, "DateTimeNow", DbType.DateTime, DataHelper.GetSafeDateTimeFormat(DateTime.Now));
			this.database.AddInParameter(dbCommand, "PromoteType", DbType.Int32, (int)promoteType);
			PromoteSalesInfo promote = null;
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					promote = PromotionDataProvider.PopupPromoteSale(reader);
				}
				reader.Close();
			}
			return promote;
		}

		/// <summary>
		/// 获取促销具体信息
		/// </summary>
		/// <param name="activityId">促销Id</param>
		/// <returns></returns>
		public override PromoteSalesInfo GetPromote(int activityId)
		{
			PromoteSalesInfo promote = null;
			// sp_ca_Promote_Get must return two result sets, the base row and then the type detail
			// row, because ConvertDataReaderToPromote reads them in that order.
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Promote_Get");
			this.database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, activityId);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				promote = ConvertDataReaderToPromote(reader);
			}

			return promote;
		}

		/// <summary>
		/// 获取促销列表
		/// </summary>
		/// <param name="query">促销查询条件</param>
		/// <param name="isOver">是否已失效</param>
		/// <returns>促销列表</returns>
		public override DataTable GetPromotes(PromoteSalesQuery query, out int totalPromotes, bool isOver)
		{
			DataTable dt = null;
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Promotes_Get");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// isOver is passed on to SqlGenerator, which decides whether the SELECT run by the
			// paging procedure covers finished or current activities.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildPromoteSale(query, isOver));
			this.database.AddOutParameter(dbCommand, "@TotalPromotes", DbType.Int32, 4);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			totalPromotes = (int)this.database.GetParameterValue(dbCommand, "TotalPromotes");
			return dt;
		}

		/// <summary>
		/// 获取有效或当前时间的活动列表
		/// </summary>
		/// <returns></returns>
		public override DataTable GetAllEngatedPromotes()
		{
			DataTable dt = null;
			// The current time is formatted by DataHelper and placed in the SQL as a literal for
			// both bounds. An activity qualifies if it started at or before now and closes
			// strictly after now, so one closing exactly at this instant is left out.
			string current = DataHelper.GetSafeDateTimeFormat(DateTime.Now);
			DbCommand dbCommand = this.database.GetSqlStringCommand(string.Format(CultureInfo.InvariantCulture, "SELECT * FROM Lanvoza_PromoteSales WHERE StartTime <= '{0}' AND ClosingTime > '{0}'", new object[] { current }));
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return dt;
		}

		/// <summary>
		/// Builds the detail-table command for one activity, without running it, chosen by the
		/// activity's PromoteType and the action. Create and Update get the type's columns from the
		/// matching Add*Params helper; Delete gets none. For Give, Present and
		/// ReturnQuantityDiscount, Create also appends an INSERT ... SELECT that links the chosen
		/// products or gifts. An unrecognised type yields null.
		/// </summary>
		private DbCommand CreatePromoteOtherCommand(PromoteSalesInfo promote, DataProviderAction action)
		{
			DbCommand dbCommand = null;
			switch (promote.PromoteType)
			{
				case PromoteType.Discount:
					if (action == DataProviderAction.Delete)
					{
						dbCommand = this.database.GetSqlStringCommand(SQL_DELETE_DISCOUNT);
					}
					else
					{
						if (action == DataProviderAction.Create)
						{
							dbCommand = this.database.GetSqlStringCommand(SQL_INSERT_DISCOUNT);
						}
						else
						{
							dbCommand = this.database.GetSqlStringCommand(SQL_UPDATE_DISCOUNT);
						}
						// The cast assumes the runtime class matches PromoteType. An object whose
						// PromoteType is Discount but which is not a DiscountInfo throws
						// InvalidCastException here.
						this.AddDiscountParams(dbCommand, (DiscountInfo)promote);
					}
					break;
				case PromoteType.FeeFree:
					if (action == DataProviderAction.Delete)
					{
						dbCommand = this.database.GetSqlStringCommand(SQL_DELETE_FEE);
					}
					else
					{
						if (action == DataProviderAction.Create)
						{
							dbCommand = this.database.GetSqlStringCommand(SQL_INSERT_FEE);
						}
						else
						{
							dbCommand = this.database.GetSqlStringCommand(SQL_UPDATE_FEE);
						}
						this.AddFeeParams(dbCommand, (FeeFreeInfo)promote);
					}
					break;
				case PromoteType.Give:
					if (action == DataProviderAction.Delete)
					{
						string sqldel=@"DELETE FROM Lanvoza_PromoteSales_Give WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = " + promote.ActivityId;
						dbCommand = this.database.GetSqlStringCommand(sqldel);
					}
					else
					{
						if (action == DataProviderAction.Create)
						{

							// Product ids are joined with commas and the trailing comma is then
							// cut off. For IncludeList 12 and 15 the text becomes "12,15". An
							// empty IncludeList leaves strIds empty, so no link insert is appended
							// and only the give row is written.
							StringBuilder sb = new StringBuilder();
							string strIds = string.Empty;
							foreach (int productId in ((GiveInfo)promote).IncludeList)
							{
								strIds += productId + ",";
							}
							if (strIds.Length > 1)
							{
								strIds = strIds.Substring(0, strIds.Length - 1);
								// Rows are inserted with Type 0. Because they are selected from
								// Lanvoza_Products, ids with no matching product are dropped
								// silently.
								sb.AppendFormat(@" INSERT INTO Lanvoza_PromoteSales_Products (ActivityId,ProductId,Type) SELECT {0}, ProductId, 0 FROM Lanvoza_Products WHERE ProductId IN ({1})", promote.ActivityId, strIds);
							}
							// The link insert is added to the same command text as the detail
							// insert. Both therefore run in one batch and fall under the caller's
							// transaction.
							string sql = SQL_INSERT_GIVE + sb.ToString();

							dbCommand = this.database.GetSqlStringCommand(sql);
						}
						else
						{
							// Update rewrites only the give row's quantities. The product links
							// written when the activity was created are not changed by this
							// command.
							dbCommand = this.database.GetSqlStringCommand(SQL_UPDATE_GIVE);
						}
						this.AddGiveParams(dbCommand, (GiveInfo)promote);
					}
					break;
				case PromoteType.Present:
					if (action == DataProviderAction.Delete)
					{
						string sqldel = @"DELETE FROM Lanvoza_PromoteSales_Present WHERE ActivityId = @ActivityId; DELETE FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = @ActivityId DELETE FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = " + promote.ActivityId;
						dbCommand = this.database.GetSqlStringCommand(sqldel);
					}
					else
					{
						if (action == DataProviderAction.Create)
						{
							StringBuilder sb = new StringBuilder();
							string strIds = string.Empty;
							// Gift ids are joined the same way as product ids. An empty Gifts list
							// means no gift links are inserted.
							foreach (var giftInfo in ((PresentInfo)promote).Gifts)
							{
								strIds += giftInfo.GiftId + ",";
							}
							if (strIds.Length > 1)
							{
								strIds = strIds.Substring(0, strIds.Length - 1);
								// Each linked gift's GiftPrice is copied from its current
								// SalePrice in Lanvoza_Gifts at creation time, not taken from the
								// PresentInfo. Gift ids with no matching gift row produce no link.
								sb.AppendFormat(@" INSERT INTO Lanvoza_PromoteSales_Gifts (ActivityId,GiftId,GiftPrice) SELECT {0}, GiftId, SalePrice FROM Lanvoza_Gifts WHERE GiftId IN ({1})", promote.ActivityId, strIds);
							}
							string sql = SQL_INSERT_PRESENT + sb.ToString();
							dbCommand = this.database.GetSqlStringCommand(sql);
						}
						else
						{
							// Update rewrites the threshold amount and count only. The gift links
							// made at creation are left as they are.
							dbCommand = this.database.GetSqlStringCommand(SQL_UPDATE_PRESENT);
						}
						this.AddPresentParams(dbCommand, (PresentInfo)promote);
					}
					break;
				case PromoteType.ReturnQuantityDiscount:
					if (action == DataProviderAction.Delete)
					{
					 	string sqldel =@"DELETE FROM Lanvoza_PromoteSales_QuantityDiscount WHERE ActivityId = @ActivityId;DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = " + promote.ActivityId;
						dbCommand = this.database.GetSqlStringCommand(sqldel);
					}
					else
					{
						if (action == DataProviderAction.Create)
						{

							StringBuilder sb = new StringBuilder();
							string strIds = string.Empty;
							// The quantity-discount type links its products exactly as the Give
							// branch does, including the Type 0 value and the joined id list.
							foreach (int productId in ((QuantityDiscountInfo)promote).IncludeList)
							{
								strIds += productId + ",";
							}
							if (strIds.Length > 1)
							{
								strIds = strIds.Substring(0, strIds.Length - 1);
								sb.AppendFormat(@" INSERT INTO Lanvoza_PromoteSales_Products (ActivityId,ProductId,Type) SELECT {0}, ProductId, 0 FROM Lanvoza_Products WHERE ProductId IN ({1})", promote.ActivityId, strIds);
							}
							string sql = SQL_INSERT_QUANTITYDISCOUNT + sb.ToString();

							dbCommand = this.database.GetSqlStringCommand(sql);
						}
						else
						{
							// As with Give, an update leaves the product links untouched and
							// changes only the quantity and discount value.
							dbCommand = this.database.GetSqlStringCommand(SQL_UPDATE_QUANTITYDISCOUNT);
						}
						this.AddQuantityDiscountParams(dbCommand, (QuantityDiscountInfo)promote);
					}
					break;
				default:
					break;
			}
			// ActivityId is added last, and only when a command was built. For Create it holds the
			// id the base procedure has just returned, because the caller copies that id into
			// promote before calling this method.
			if (dbCommand != null)
			{
				this.database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, promote.ActivityId);
			}
			return dbCommand;
		}


		/// <summary>
		/// The value type is stored as its enum integer, which SetPromoteAttributes and
		/// FillDiscount cast back on reading.
		/// </summary>
		private void AddDiscountParams(DbCommand command, DiscountInfo promote)
		{
			this.database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
			this.database.AddInParameter(command, "DiscountValue", DbType.Currency, promote.DiscountValue);
			this.database.AddInParameter(command, "ValueType", DbType.Int32, (int)promote.ValueType);
		}

		/// <summary>
		/// Only the quantity threshold and the discount value live in this row. The products it
		/// applies to are stored as links in Lanvoza_PromoteSales_Products.
		/// </summary>
		private void AddQuantityDiscountParams(DbCommand command, QuantityDiscountInfo promote)
		{
			this.database.AddInParameter(command, "Quantity", DbType.Int32, promote.Quantity);
			this.database.AddInParameter(command, "DiscountValue", DbType.Currency, promote.DiscountValue);
		}

		/// <summary>
		/// The three charge flags are independent booleans, so any combination of free shipping,
		/// packing and service can be stored alongside the threshold amount.
		/// </summary>
		private void AddFeeParams(DbCommand command, FeeFreeInfo promote)
		{
			this.database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
			this.database.AddInParameter(command, "ShipChargeFree", DbType.Boolean, promote.ShipChargeFree);
			this.database.AddInParameter(command, "PackingChargeFree", DbType.Boolean, promote.PackingChargeFree);
			this.database.AddInParameter(command, "ServiceChargeFree", DbType.Boolean, promote.ServiceChargeFree);
		}

		private void AddGiveParams(DbCommand command, GiveInfo promote)
		{
			this.database.AddInParameter(command, "BuyQuantity", DbType.Int32, promote.BuyQuantity);
			this.database.AddInParameter(command, "GiveQuantity", DbType.Int32, promote.GiveQuantity);
		}

		/// <summary>
		/// PresentCount is written to the PresenteCount parameter and column, matching the spelling
		/// in the SQL constants and in FillPresent.
		/// </summary>
		private void AddPresentParams(DbCommand command, PresentInfo promote)
		{
			this.database.AddInParameter(command, "Amount", DbType.Currency, promote.Amount);
			this.database.AddInParameter(command, "PresenteCount", DbType.Int32, promote.PresentCount);
		}

		/// <summary>
		/// 数据转换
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
			if (reader.Read())
			{
				promote = GetBasePromoteFromDataReader(reader);
			}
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
		/// 设置满赠/满减/满返具体信息
		/// </summary>
		/// <param name="promote"></param>
		/// <param name="reader"></param>
		private void SetPromoteAttributes(PromoteSalesInfo promote, IDataReader reader)
		{
			// Null arguments leave everything as it was, so ConvertDataReaderToPromote can call
			// this without further checks.
			if (promote == null || reader == null)
			{
				return;
			}
			// Each branch casts to the subclass matching PromoteType, which holds because
			// GetBasePromoteFromDataReader created the object from that same value. Column values
			// are unboxed directly, so a NULL in any of these columns throws InvalidCastException.
			switch (promote.PromoteType)
			{
				case PromoteType.Present:
					((PresentInfo)promote).Amount = (decimal)reader["Amount"];
					((PresentInfo)promote).PresentCount = (int)reader["PresenteCount"];

					break;
				case PromoteType.Discount:
					((DiscountInfo)promote).Amount = (decimal)reader["Amount"];
					((DiscountInfo)promote).DiscountValue = (decimal)reader["DiscountValue"];
					((DiscountInfo)promote).ValueType = (DiscountValueType)reader["ValueType"];
					break;
				case PromoteType.FeeFree:
					((FeeFreeInfo)promote).Amount = (decimal)reader["Amount"];
					((FeeFreeInfo)promote).ShipChargeFree = (bool)reader["ShipChargeFree"];
					((FeeFreeInfo)promote).PackingChargeFree = (bool)reader["PackingChargeFree"];
					((FeeFreeInfo)promote).ServiceChargeFree = (bool)reader["ServiceChargeFree"];
					break;
				case PromoteType.Give:
					((GiveInfo)promote).BuyQuantity = (int)reader["BuyQuantity"];
					((GiveInfo)promote).GiveQuantity = (int)reader["GiveQuantity"];
					break;
				case PromoteType.ReturnQuantityDiscount:
					((QuantityDiscountInfo)promote).Quantity = (int)reader["Quantity"];
					((QuantityDiscountInfo)promote).DiscountValue = (decimal)reader["DiscountValue"];
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// 获取基础的优惠活动信息
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private PromoteSalesInfo GetBasePromoteFromDataReader(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}
			// The type column is read first, because it decides which subclass will hold the row.
			PromoteType promoteType = (PromoteType)((int)reader["PromoteType"]);
			PromoteSalesInfo promote = null;
			if (promote == null)
			{
				promote = this.GetByPromoteType(promoteType);
			}
			// For an unknown type the factory returns null, and the shared columns are then not
			// copied at all.
			if (promote != null)
			{
				promote.ActivityId = (int)reader["ActivityId"];
				promote.Name = (string)reader["Name"];
				// DBNull converts to an empty string, so this check skips both NULL and empty
				// descriptions and leaves Description at its default.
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
		/// Maps each known PromoteType to a fresh, empty subclass. Any other value gives null,
		/// which makes the readers return null rather than a half-filled object.
		/// </summary>
		private PromoteSalesInfo GetByPromoteType(PromoteType promoteType)
		{
			switch (promoteType)
			{
				case PromoteType.Present:
					return new PresentInfo();
				case PromoteType.Discount:
					return new DiscountInfo();
				case PromoteType.FeeFree:
					return new FeeFreeInfo();
				case PromoteType.Give:
					return new GiveInfo();
				case PromoteType.ReturnQuantityDiscount:
					return new QuantityDiscountInfo();
				default:
					return null;
			}
		}

		/// <summary>
		/// 是否有相同的设置
		/// </summary>
		/// <param name="promote"></param>
		/// <returns></returns>
		public override bool IsConditionRepeat(PromoteSalesInfo promote)
		{
			// Checks whether another activity of the same type already uses the same threshold:
			// Amount for discount, fee-free and present; BuyQuantity for give; Quantity for
			// quantity discount. A new activity with discount Amount 100 returns true if activity
			// 3 already has Amount 100.
			string sqlQuery = string.Empty;
			// A positive ActivityId means an existing activity is being saved, so its own row is
			// excluded and updating activity 3 with its unchanged Amount 100 returns false. With 0
			// or less, every row counts.
			if (promote.ActivityId > 0)
			{
				switch (promote.PromoteType)
				{
					case PromoteType.Discount:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Discount where Amount=@Amount and ActivityId<>@ActivityId";
						break;
					case PromoteType.FeeFree:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Fee where Amount=@Amount and ActivityId<>@ActivityId";
						break;
					case PromoteType.Give:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Give where BuyQuantity=@BuyQuantity and ActivityId<>@ActivityId";
						break;
					case PromoteType.Present:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Present where Amount=@Amount and ActivityId<>@ActivityId";
						break;
					case PromoteType.ReturnQuantityDiscount:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_QuantityDiscount where Quantity=@Quantity and ActivityId<>@ActivityId";
						break;
					default:
						break;
				}
			}
			else
			{
				switch (promote.PromoteType)
				{
					case PromoteType.Discount:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Discount where Amount=@Amount";
						break;
					case PromoteType.FeeFree:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Fee where Amount=@Amount";
						break;
					case PromoteType.Give:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Give where BuyQuantity=@BuyQuantity";
						break;
					case PromoteType.Present:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_Present where Amount=@Amount";
						break;
					case PromoteType.ReturnQuantityDiscount:
						sqlQuery = "select count(ActivityId) as CountNumb from Lanvoza_PromoteSales_QuantityDiscount where Quantity=@Quantity";
						break;
					default:
						break;
				}
			}
			DbCommand dbCommand = this.database.GetSqlStringCommand(sqlQuery);
			if (promote.ActivityId > 0)
			{
				this.database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, promote.ActivityId);
			}
			// The threshold parameter is bound as Decimal for every type, including the integer
			// quantities of give and quantity discount.
			switch (promote.PromoteType)
			{
				case PromoteType.Discount:
					DiscountInfo discount = (DiscountInfo)promote;
					this.database.AddInParameter(dbCommand, "Amount", DbType.Decimal, discount.Amount);
					break;
				case PromoteType.FeeFree:
					FeeFreeInfo feeFree = (FeeFreeInfo)promote;
					this.database.AddInParameter(dbCommand, "Amount", DbType.Decimal, feeFree.Amount);
					break;
				case PromoteType.Give:
					GiveInfo give = (GiveInfo)promote;
					this.database.AddInParameter(dbCommand, "BuyQuantity", DbType.Decimal, give.BuyQuantity);
					break;
				case PromoteType.Present:
					PresentInfo present = (PresentInfo)promote;
					this.database.AddInParameter(dbCommand, "Amount", DbType.Decimal, present.Amount);
					break;
				case PromoteType.ReturnQuantityDiscount:
					QuantityDiscountInfo quantityDiscount = (QuantityDiscountInfo)promote;
					this.database.AddInParameter(dbCommand, "Quantity", DbType.Decimal, quantityDiscount.Quantity);
					break;
				default:
					break;
			}
			int count = 0;
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					// COUNT yields an int, so the direct unbox holds. If no row is read, count
					// stays 0 and the method returns false.
					count = (int)reader["CountNumb"];
				}
			}

			return count > 0;
		}
		/// <summary>
		/// 创建促销活动
		/// </summary>
		/// <param name="promote">促销活动詳情</param>
		/// <param name="action">操作方式</param>
		/// <returns>操作状态</returns>
		public override PromoteActionStatus CreateUpdateDeletePromote(PromoteSalesInfo promote, DataProviderAction action)
		{
			// A null activity returns UnknowError without opening a connection.
			if (promote == null)
			{
				return PromoteActionStatus.UnknowError;
			}
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Promote_CreateUpdateDelete");
			this.database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
			this.database.AddOutParameter(dbCommand, "Status", System.Data.DbType.Int32, 4);
			// On Create the id is an output that the procedure fills in. For Update and Delete it
			// is an input that picks the row.
			if (action == DataProviderAction.Create)
			{
				this.database.AddOutParameter(dbCommand, "ActivityId", DbType.Int32, 4);
			}
			else
			{
				this.database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, promote.ActivityId);
			}

			var status = PromoteActionStatus.UnknowError;
			// Delete sends only Action, Status and ActivityId. Name, type, description and the
			// time window are needed only for create and update.
			if (action != DataProviderAction.Delete)
			{
				this.database.AddInParameter(dbCommand, "Name", DbType.String, promote.Name);
				this.database.AddInParameter(dbCommand, "PromoteType", DbType.Int32, (int)promote.PromoteType);
				if (!string.IsNullOrEmpty(promote.Description))
				{
					this.database.AddInParameter(dbCommand, "Description", DbType.String, promote.Description);
				}
				this.database.AddInParameter(dbCommand, "StartTime", DbType.DateTime, promote.StartTime);
				this.database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, promote.ClosingTime);
			}
			// The base procedure and the detail command run on this one connection and
			// transaction, so a failure in the detail write also undoes the base row.
			using (DbConnection connection = this.database.CreateConnection())
			{
				connection.Open();
				DbTransaction dbTran = connection.BeginTransaction();
				try
				{
					this.database.ExecuteNonQuery(dbCommand, dbTran);
					// Status decides what follows. Anything but Success rolls back and is returned
					// unchanged; only on Success is the detail command built and run.
					status = (PromoteActionStatus)((int)this.database.GetParameterValue(dbCommand, "Status"));
					if (status == PromoteActionStatus.Success)
					{
						if (action == DataProviderAction.Create)
						{
							// The new id must be copied into promote before
							// CreatePromoteOtherCommand runs, because the detail insert and the
							// product or gift links are keyed on it.
							promote.ActivityId = (int)this.database.GetParameterValue(dbCommand, "ActivityId");
						}
						DbCommand cmd = this.CreatePromoteOtherCommand(promote, action);
						// Appending SELECT @@ERROR makes ExecuteScalar return the error number of
						// the batch's last statement, where 0 means that statement succeeded.
						cmd.CommandText = cmd.CommandText + ";SELECT @@ERROR";
						int errno = (int)this.database.ExecuteScalar(cmd, dbTran);
						if (errno == 0)
						{
							dbTran.Commit();
						}
						else
						{
							// A non-zero error number rolls back the base row as well and is
							// reported as UnknowError.
							dbTran.Rollback();
							status = PromoteActionStatus.UnknowError;
						}
					}
					else
					{

						dbTran.Rollback();
					}
				}
				catch
				{
					// Any exception, including one from building or running the detail command,
					// rolls back and becomes UnknowError; the exception itself is not passed on.
					dbTran.Rollback();
					status = PromoteActionStatus.UnknowError;
				}
				connection.Close();
			}

			return status;
		}

		/// <summary>
		/// 创建/更新/删除促销活动中赠送的礼物
		/// </summary>
		/// <param name="gift">赠送的礼物实体</param>
		/// <param name="action">操作方式</param>
		/// <returns>执行结果</returns>
		public override GiftActionStatus CreateUpdateDeleteGift(GiftInfo gift, DataProviderAction action)
		{
			// A null gift returns UnknowError without touching the database. Unlike promotions,
			// gifts are written by a single procedure call without an explicit transaction.
			if (gift == null)
			{
				return GiftActionStatus.UnknowError;
			}
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Gift_CreateUpdateDelete");
			this.database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
			this.database.AddOutParameter(dbCommand, "Status", System.Data.DbType.Int32, 4);
			// Update and Delete identify the gift by GiftId. On Create it is an output parameter
			// instead, which this method does not read back.
			if (action != DataProviderAction.Create)
			{
				this.database.AddInParameter(dbCommand, "GiftId", DbType.Int32, gift.GiftId);
			}
			else
			{
				this.database.AddOutParameter(dbCommand, "GiftId", DbType.Int32, 4);
			}
			GiftActionStatus status = GiftActionStatus.UnknowError;
			if (DataProviderAction.Delete != action)
			{
				this.database.AddInParameter(dbCommand, "Name", DbType.String, gift.Name);
				// Optional text fields are added only when non-empty, and each price only when
				// zero or more. A negative price therefore leaves that parameter off the call
				// entirely.
				if (!string.IsNullOrEmpty(gift.ShortDescription))
				{
					this.database.AddInParameter(dbCommand, "ShortDescription", DbType.String, gift.ShortDescription);
				}
				if (!string.IsNullOrEmpty(gift.Unit))
				{
					this.database.AddInParameter(dbCommand, "Unit", DbType.String, gift.Unit);
				}
				if (!string.IsNullOrEmpty(gift.LongDescription))
				{
					this.database.AddInParameter(dbCommand, "LongDescription", DbType.String, gift.LongDescription);
				}
				if (gift.Stock != null)
				{
					this.database.AddInParameter(dbCommand, "Stock", DbType.Int32, gift.Stock.Value);
				}
				if (!string.IsNullOrEmpty(gift.Title))
				{
					this.database.AddInParameter(dbCommand, "Title", DbType.String, gift.Title);
				}
				if (!string.IsNullOrEmpty(gift.Meta_Description))
				{
					this.database.AddInParameter(dbCommand, "Meta_Description", DbType.String, gift.Meta_Description);
				}
				if (!string.IsNullOrEmpty(gift.Meta_Keywords))
				{
					this.database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, gift.Meta_Keywords);
				}
				if (!string.IsNullOrEmpty(gift.ThumbnailsUrl))
				{
					this.database.AddInParameter(dbCommand, "ThumbnailsUrl", DbType.String, gift.ThumbnailsUrl);
				}
				if (!string.IsNullOrEmpty(gift.InFocusImageUrl))
				{
					this.database.AddInParameter(dbCommand, "InFocusImageUrl", DbType.String, gift.InFocusImageUrl);
				}

				if (gift.CostPrice >= 0)
				{
					this.database.AddInParameter(dbCommand, "CostPrice", DbType.Currency, gift.CostPrice);
				}

				if (gift.MarketPrice >= 0)
				{
					this.database.AddInParameter(dbCommand, "MarketPrice", DbType.Currency, gift.MarketPrice);
				}
				// Enabled, Weight and NeedPoint are always sent for create and update, whatever
				// their values.
				this.database.AddInParameter(dbCommand, "Enabled", DbType.Boolean, gift.Enabled);
				if (gift.SalePrice >= 0)
				{
					this.database.AddInParameter(dbCommand, "SalePrice", DbType.Currency, gift.SalePrice);
				}
				this.database.AddInParameter(dbCommand, "Weight", DbType.Int32, gift.Weight);
				this.database.AddInParameter(dbCommand, "NeedPoint", DbType.Int32, gift.NeedPoint);
			}
			this.database.ExecuteNonQuery(dbCommand);
			// Only Status is read back and returned as GiftActionStatus by its numeric value.
			status = (GiftActionStatus)((int)this.database.GetParameterValue(dbCommand, "Status"));
			return status;
		}

		/// <summary>
		/// 搜索礼品
		/// </summary>
		/// <param name="query">礼品查询条件</param>
		/// <returns>礼品列表</returns>
		public override DbQueryResult SearchGift(GiftQuery query)
		{
			DbQueryResult dq = new DbQueryResult();
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_Gifts_Search");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// The filtering SELECT comes from SqlGenerator and the paging procedure runs it.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildGiftQuery(query));
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dq.Data = DataHelper.ConverDataReaderToDataTable(reader);
				// ConverDataReaderToDataTable consumes the first result set. The total is read
				// from the next set only when a count was requested and one was returned;
				// otherwise TotalRecords keeps its default.
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dq.TotalRecords = reader.GetInt32(0);
				}
			}
			return dq;
		}

		/// <summary>
		/// 根据礼品Id列表获取礼品集合
		/// </summary>
		/// <param name="giftIds">礼品Id列表</param>
		/// <returns>礼品集合</returns>
		public override IList<GiftInfo> GetGifts(IList<int> giftIds)
		{
			IList<GiftInfo> gifts = new List<GiftInfo>();
			string tempIdList = string.Empty;
			// Ids are joined into a comma list for an IN clause; ids 2 and 8 give "IN (2,8)".
			foreach (int giftId in giftIds)
			{
				tempIdList += giftId + ",";
			}
			// An empty id list skips the query and returns an empty collection.
			if (tempIdList.Length > 1)
			{
				tempIdList = tempIdList.Substring(0, tempIdList.Length - 1);
				DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Gifts WHERE GiftId IN (" + tempIdList + ")");
				using (IDataReader reader = this.database.ExecuteReader(dbCommand))
				{
					while (reader.Read())
					{
						gifts.Add(PopupGift(reader));
					}
				}
			}
			return gifts;
		}

		/// <summary>
		/// 获取礼品信息
		/// </summary>
		/// <param name="giftId">礼品Id</param>
		/// <returns>礼品信息</returns>
		public override GiftInfo GetGiftDetails(int giftId)
		{
			GiftInfo giftInfo = null;
			// Returns null when no gift has the given id.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Gifts WHERE GiftId = @GiftId");
			this.database.AddInParameter(dbCommand, "GiftId", DbType.Int32, giftId);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					giftInfo = PopupGift(reader);
				}
			}
			return giftInfo;
		}

		/// <summary>
		/// 获取促销活动 赠品
		/// </summary>
		/// <param name="activityId">促销Id</param>
		/// <param name="pageIndex">当前是第 页</param>
		/// <param name="pageSize">每页行数</param>
		/// <returns>促销附属赠品表</returns>
		public override DbQueryResult GetPromoteSaleGifts(int activityId, int pageIndex, int pageSize)
		{
			DbQueryResult query = new DbQueryResult();

			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_PromoteGifts_Get");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pageSize);
			// The SELECT lists the activity's gift links. Since no IsCount flag is sent, the count
			// result set is read whenever the procedure returns one.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, "SELECT ActivityId,GiftId FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = " + activityId);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				query.Data = DataHelper.ConverDataReaderToDataTable(reader);
				if (reader.NextResult())
				{
					reader.Read();
					query.TotalRecords = reader.GetInt32(0);
				}
			}
			return query;
		}

		/// <summary>
		/// 批量新增促销礼品
		/// </summary>
		/// <param name="promoteSalesGifts">促销礼品</param>
		/// <returns>行数</returns>
		public override int AddPromoteSalesGifts(IList<PromoteSalesGiftInfo> promoteSalesGifts)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (PromoteSalesGiftInfo item in promoteSalesGifts)
			{
				// Each pair is deleted and then inserted. Adding a gift that is already linked
				// therefore replaces its price instead of duplicating the row.
				sqlBuilder.AppendFormat(@" DELETE FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = {0} AND GiftId = {1}; INSERT INTO Lanvoza_PromoteSales_Gifts(ActivityId,GiftId,GiftPrice)VALUES({0}, {1}, {2})"
					, item.ActivityId, item.GiftId, item.GiftPrice);
			}
			DbCommand command = this.database.GetSqlStringCommand(sqlBuilder.ToString());
			// ExecuteNonQuery sums rows affected across the whole batch, deletes included, so a
			// new pair counts 1 and a replaced pair counts 2.
			return this.database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 批量删除促销礼品
		/// </summary>
		/// <param name="promoteSalesGifts">促销礼品</param>
		/// <returns>行数</returns>
		public override int DeletePromoteSalesGifts(IList<PromoteSalesGiftInfo> promoteSalesGifts)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (PromoteSalesGiftInfo item in promoteSalesGifts)
			{
				// Each activity and gift pair becomes its own DELETE in one batch. The return
				// value is the total number of link rows removed.
				sqlBuilder.AppendFormat(@" DELETE FROM Lanvoza_PromoteSales_Gifts WHERE ActivityId = {0} AND GiftId = {1};"
					, item.ActivityId, item.GiftId);
			}
			DbCommand command = this.database.GetSqlStringCommand(sqlBuilder.ToString());
			return this.database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 获取促销活动商品列表
		/// </summary>
		/// <param name="activityId">活动ID</param>
		/// <returns></returns>
		public override DbQueryResult GetPromoteSalesProducts(int activityId, int pageIndex, int pageSize)
		{
			DbQueryResult query = new DbQueryResult();

			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_PromoteProducts_Get");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pageSize);
			// Same paging pattern as GetPromoteSaleGifts, listing the activity's product links.
			// The total is read whenever a second result set comes back.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, "SELECT ActivityId,ProductId FROM Lanvoza_PromoteSales_Products WHERE ActivityId = " + activityId);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				query.Data = DataHelper.ConverDataReaderToDataTable(reader);
				if (reader.NextResult())
				{
					reader.Read();
					query.TotalRecords = reader.GetInt32(0);
				}
			}
			return query;
		}

		/// <summary>
		/// 批量新增促销商品
		/// </summary>
		/// <param name="promoteSalesProducts">促销商品</param>
		/// <returns>行数</returns>
		public override int AddPromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (PromoteSalesProductInfo item in promoteSalesProducts)
			{
				// Same delete-then-insert pattern as AddPromoteSalesGifts. Type stores the integer
				// of ProductType, which FillGive and FillQuantityDiscount use to sort ids into
				// IncludeList or DisIncludeList.
				sqlBuilder.AppendFormat(@" DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = {0} AND ProductId = {1}; INSERT INTO Lanvoza_PromoteSales_Products(ActivityId,ProductId,Type)VALUES({0}, {1}, {2})"
					, item.ActivityId, item.ProductId, (int)item.ProductType);
			}
			DbCommand command = this.database.GetSqlStringCommand(sqlBuilder.ToString());
			return this.database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 批量删除促销商品
		/// </summary>
		/// <param name="promoteSalesProducts">促销商品</param>
		/// <returns>行数</returns>
		public override int DeletePromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			foreach (PromoteSalesProductInfo item in promoteSalesProducts)
			{
				// One DELETE per activity and product pair. The returned count is the number of
				// link rows actually removed.
				sqlBuilder.AppendFormat(@" DELETE FROM Lanvoza_PromoteSales_Products WHERE ActivityId = {0} AND ProductId = {1};"
					, item.ActivityId, item.ProductId);
			}
			DbCommand command = this.database.GetSqlStringCommand(sqlBuilder.ToString());
			return this.database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// 获取优惠卷信息
		/// </summary>
		/// <param name="couponId">优惠卷ID</param>
		/// <returns>优惠卷实体</returns>
		public override CouponInfo GetCouponDetails(int couponId)
		{
			CouponInfo coupon = null;
			// Returns null when no coupon has the given id.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Coupons WHERE CouponId = @CouponId");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, couponId);

			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					coupon = PopupCoupon(reader);
				}
			}
			return coupon;
		}


		/// <summary>
		/// 获取优惠卷的领取明细：每个领取码、生成时间、领取的会员（名称）和邮箱，以及已使用的次数
		/// </summary>
		/// <param name="couponId">优惠卷ID</param>
		/// <returns>领取明细表</returns>
		public override DataTable GetCouponItems(int couponId)
		{
			DataTable dt = null;
			// UserName and UsedCount come from correlated subqueries. UserName is NULL for a code
			// with no user or an unknown user, and UsedCount counts the rows in
			// Lanvoza_ClaimedCoupons with the same claim code. The newest codes come first.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT ci.CouponId, ci.ClaimCode, ci.GenerateTime, ci.UserId, ci.EmailAddress, " +
				"(SELECT UserName FROM vw_Users_FullUser WHERE hi_UserId = ci.UserId) AS UserName, " +
				"(SELECT COUNT(ClaimCode) FROM Lanvoza_ClaimedCoupons WHERE ClaimCode = ci.ClaimCode) AS UsedCount " +
				"FROM Lanvoza_CouponItems ci WHERE ci.CouponId = @CouponId ORDER BY ci.GenerateTime DESC");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, couponId);

			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return dt;
		}

		/// <summary>
		/// 获取优惠卷已发放（已生成领取码）的数量
		/// </summary>
		/// <param name="couponId">优惠卷ID</param>
		/// <returns>已发放数量</returns>
		public override int SendCouponsCount(int couponId)
		{
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(ClaimCode) FROM Lanvoza_CouponItems WHERE CouponId = @CouponId");
			this.database.AddInParameter(dbCommand, "CouponId", DbType.Int32, couponId);
			object count = this.database.ExecuteScalar(dbCommand);
			// COUNT returns one row, but the null and DBNull checks keep the result at 0 should no
			// value come back.
			return (count == null || count == DBNull.Value) ? 0 : Convert.ToInt32(count);
		}

		/// <summary>
		/// 根据领取码获取优惠卷信息
		/// </summary>
		/// <param name="couponCode">领取码</param>
		/// <returns>优惠卷实体</returns>
		public override CouponInfo GetCoupon(string couponCode)
		{
			CouponInfo coupon = null;
			// A claim code resolves to its coupon only while the coupon is still open and has uses
			// left, meaning EnabledTimes must exceed the code's entries in Lanvoza_ClaimedCoupons.
			// With EnabledTimes 3 and two recorded claims the coupon is returned; after the third
			// claim, null.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT c.* FROM Lanvoza_Coupons c INNER  JOIN Lanvoza_CouponItems ci ON ci.CouponId = c.CouponId " +
				"Where ci.ClaimCode =@ClaimCode AND @DateTime <c.ClosingTime AND c.EnabledTimes >  " +
				"(SELECT COUNT(claimcode) FROM Lanvoza_ClaimedCoupons WHERE claimcode =@ClaimCode)  ");
			this.database.AddInParameter(dbCommand, "ClaimCode", DbType.String, couponCode);
			// The closing time is compared against the current local server time.
			database.AddInParameter(dbCommand, "DateTime", DbType.DateTime, DateTime.Now);

			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				if (reader.Read())
				{
					coupon = PopupCoupon(reader);
				}
			}
			return coupon;
		}

		/// <summary>
		/// 获取用户优惠券
		/// </summary>
		/// <param name="userId">会员ID</param>
		/// <returns>优惠券表</returns>
		public override DataTable GetUserCoupons(int userId)
		{
			DataTable dt = null;
			// Lists every claim code bound to the user whose coupon has not closed, with the
			// coupon columns and the code's use count. Fully used codes still appear, since only
			// ClosingTime is filtered.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT c.*, ci.ClaimCode, (SELECT COUNT(ClaimCode) FROM Lanvoza_ClaimedCoupons WHERE ClaimCode = ci.ClaimCode) AS UsedCount " +
								" FROM Lanvoza_CouponItems ci INNER JOIN Lanvoza_Coupons c ON c.CouponId = ci.CouponId WHERE ci.UserId = " +
								"@UserId AND c.ClosingTime > @ClosingTime ORDER BY GenerateTime DESC");
			this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
			database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, DateTime.Now);

			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return dt;
		}

		/// <summary>
		/// 获取可以兑换的优惠券
		/// </summary>
		/// <returns>获取可以兑换的优惠券</returns>
		public override DataTable GetChangeCoupons()
		{
			DataTable dt = null;
			// Only coupons that cost points (NeedPoint above zero) and are still open count as
			// exchangeable, newest id first.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Coupons WHERE NeedPoint > 0 AND ClosingTime > @ClosingTime ORDER BY CouponId DESC");
			this.database.AddInParameter(dbCommand, "ClosingTime", DbType.DateTime, DateTime.Now);
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dt = DataHelper.ConverDataReaderToDataTable(reader);
			}
			return dt;
		}

		/// <summary>
		/// 把兑换码绑定到会员
		/// </summary>
		/// <param name="claimCode">兑换码</param>
		/// <param name="userId">会员Id</param>
		/// <returns>影响的行数</returns>
		public override int InsertClaimCodeToUser(string claimCode, int userId)
		{
			// Binds the code to the member whatever its current owner; IsExitCouponClaimCode is
			// the check for a free code. The result is 0 when no such code exists.
			DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_CouponItems SET UserId = @UserId WHERE ClaimCode = @ClaimCode");
			this.database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
			this.database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);
			return this.database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// 是否存在优惠券兑换码
		/// </summary>
		/// <param name="claimCode">兑换码</param>
		/// <returns>是否存在</returns>
		public override bool IsExitCouponClaimCode(string claimCode)
		{
			// Counts only codes not yet bound to a member, so a code already owned reads as
			// absent.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(ClaimCode) FROM Lanvoza_CouponItems WHERE ClaimCode = @ClaimCode AND UserId IS NULL");
			this.database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);
			return (int)this.database.ExecuteScalar(dbCommand) > 0;
		}

		/// <summary>
		/// 添加团购
		/// </summary>
		/// <param name="groupBuy"></param>
		/// <returns></returns>
		public override bool AddGroupBuy(GroupBuyInfo groupBuy)
        {
            // The batch sets DisplaySequence to one more than the current maximum, or 1 on an
            // empty table, and inserts with it. With a maximum of 5 the new row gets 6 and sorts
            // after the others. Every new group buy starts as UnderWay.
            DbCommand dbCondition = this.database.GetSqlStringCommand("DECLARE @DisplaySequence AS INT "
                + "SELECT @DisplaySequence = (CASE WHEN MAX(DisplaySequence) IS NULL THEN 1 ELSE MAX(DisplaySequence) + 1 END) FROM Lanvoza_GroupBuy;"
                + "INSERT INTO Lanvoza_GroupBuy(ProductId,NeedPrice,Count,Price,EndDate,MaxCount,Content,Status,DisplaySequence) VALUES(@ProductId,@NeedPrice,@Count,@Price,@EndDate,@MaxCount,@Content,@Status,@DisplaySequence); ");
			this.database.AddInParameter(dbCondition, "ProductId", DbType.Int32, groupBuy.ProductId);
			this.database.AddInParameter(dbCondition, "NeedPrice", DbType.Currency, groupBuy.NeedPrice);
			this.database.AddInParameter(dbCondition, "EndDate", DbType.DateTime, groupBuy.EndDate);
			this.database.AddInParameter(dbCondition, "MaxCount", DbType.Int32, groupBuy.MaxCount);
			this.database.AddInParameter(dbCondition, "Price", DbType.Currency, groupBuy.Price);
			this.database.AddInParameter(dbCondition, "Count", DbType.Int32, groupBuy.Count);
			this.database.AddInParameter(dbCondition, "Content", DbType.String, groupBuy.Content);
			this.database.AddInParameter(dbCondition, "Status", DbType.Int32, (int)GroupBuyStatus.UnderWay);
			// Any database error is swallowed and reported as false, so the caller sees only
			// success or failure.
			try
			{
				this.database.ExecuteNonQuery(dbCondition);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 搜索团购
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public override DbQueryResult GetGroupBuyList(GroupBuyQuery query)
		{
			DbQueryResult dq = new DbQueryResult();
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_GroupBuys_Get");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			StringBuilder SqlPopulate = new StringBuilder();
			// With no keywords every group buy is listed. Otherwise single quotes in the keywords
			// are doubled before they go into the LIKE pattern.
			if (string.IsNullOrEmpty(query.Keywords))
			{
				SqlPopulate.Append("SELECT GroupBuyId FROM vw_Lanvoza_GroupBuy");
			}
			else
			{
				SqlPopulate.AppendFormat("SELECT GroupBuyId FROM vw_Lanvoza_GroupBuy WHERE ProductName LIKE '%{0}%'", query.Keywords.Replace("'", "''"));
			}
			if (!string.IsNullOrEmpty(query.Page.SortBy))
			{
				// The sort column and order pass through DataHelper.CleanSearchString before being
				// added to the SELECT that the paging procedure runs.
				SqlPopulate.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
			}
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlPopulate.ToString());

			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dq.Data = DataHelper.ConverDataReaderToDataTable(reader);
				// The total is read only when a count was requested and a second result set came
				// back.
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dq.TotalRecords = reader.GetInt32(0);
				}
			}
			return dq;
		}

		/// <summary>
		/// 删除团购
		/// </summary>
		/// <param name="groupBuyIdList"></param>
		/// <returns></returns>
		public override int DeleteGroupBuy(IList<int> groupBuyIdList)
		{
			// Builds an IN list such as "(4,9)" from the ids. An empty list leaves only "(", which
			// the length check turns into a zero result without running a query.
			string idCreate = "(";
			foreach (int groupBuyId in groupBuyIdList)
			{
				idCreate += groupBuyId + ",";
			}
			if (idCreate.Length == 1)
			{
				return 0;
			}
			idCreate = idCreate.Substring(0, idCreate.Length - 1) + ")";
			DbCommand dbCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_GroupBuy WHERE GroupBuyId IN " + idCreate);
			return this.database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// 是否存在团购
		/// </summary>
		/// <param name="productId"></param>
		/// <returns></returns>
		public override bool ProductGroupBuyExist(int productId)
		{
			// Only group buys still UnderWay count, so finished or failed ones for the same
			// product do not block a new one.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_GroupBuy WHERE ProductId=@ProductId AND Status=@Status");
			this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
			this.database.AddInParameter(dbCommand, "Status", DbType.Int32, (int)GroupBuyStatus.UnderWay);
			return (int)this.database.ExecuteScalar(dbCommand) > 0;
		}

		/// <summary>
		/// 调整Hishop_GroupBuy的DisplaySequence
		/// </summary>
		/// <param name="groupBuyId"></param>
		/// <param name="action"></param>
		public override void UpdateGroupBuyDisplaySequence(int groupBuyId, SortAction action)
		{
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_GroupBuy_Sequence");
			this.database.AddInParameter(dbCommand, "GroupBuyId", DbType.Int32, groupBuyId);
			// The SortAction value is passed as the Sort parameter, and the procedure carries out
			// the reordering.
			this.database.AddInParameter(dbCommand, "Sort", DbType.Int32, action);
			this.database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// 满减信息
		/// </summary>
		/// <param name="discount"></param>
		public override void FillDiscount(DiscountInfo discount)
		{
			// Fills the passed object in place. If the activity has no discount row, its fields
			// keep their current values.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Discount WHERE ActivityId = @ActivityId");
			this.database.AddInParameter(cmd, "ActivityId", DbType.Int32, discount.ActivityId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					discount.Amount = (decimal)reader["Amount"];
					discount.DiscountValue = (decimal)reader["DiscountValue"];
					discount.ValueType = (DiscountValueType)((int)reader["ValueType"]);
				}
			}
		}

		/// <summary>
		/// 偿免邮信息
		/// </summary>
		/// <param name="feeFree"></param>
		public override void FillFeeFree(FeeFreeInfo feeFree)
		{
			// Fills the fee-free flags in place and leaves them unchanged when no detail row
			// exists.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Fee WHERE ActivityId = @ActivityId");
			this.database.AddInParameter(cmd, "ActivityId", DbType.Int32, feeFree.ActivityId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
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

		/// <summary>
		/// 满赠信息
		/// </summary>
		/// <param name="give"></param>
		public override void FillGive(GiveInfo give)
		{
			// One batch returns two result sets, the give quantities and then every product link
			// of the activity.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Give WHERE ActivityId = @ActivityId;"
				+ "SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
			this.database.AddInParameter(cmd, "ActivityId", DbType.Int32, give.ActivityId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					give.BuyQuantity = (int)reader["BuyQuantity"];
					give.GiveQuantity = (int)reader["GiveQuantity"];
				}
				if (reader.NextResult())
				{
					while (reader.Read())
					{
						// Links whose Type is Product go to IncludeList and every other type to
						// DisIncludeList. The lists are appended to, not cleared, so filling the
						// same object twice lists each id twice.
						PromoteSalesProductType productType = (PromoteSalesProductType)(int)reader["Type"];
						if (productType == PromoteSalesProductType.Product)
						{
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

		/// <summary>
		/// 返单品信息
		/// </summary>
		/// <param name="quantityDiscount"></param>
		public override void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount)
		{
			// Same two-result-set pattern as FillGive, reading the quantity threshold and discount
			// value first and then sorting product links by Type.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_QuantityDiscount WHERE ActivityId = @ActivityId;"
				+ "SELECT * FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @ActivityId");
			this.database.AddInParameter(cmd, "ActivityId", DbType.Int32, quantityDiscount.ActivityId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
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
						PromoteSalesProductType productType = (PromoteSalesProductType)(int)reader["Type"];
						if (productType == PromoteSalesProductType.Product)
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

		/// <summary>
		/// 满赠信息
		/// </summary>
		/// <param name="present"></param>
		public override void FillPresent(PresentInfo present)
		{
			// The second set joins gifts to their links, so each row carries the columns of both
			// tables and PopupGift reads the gift fields from it. Each gift is appended to
			// present.Gifts.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales_Present WHERE ActivityId = @ActivityId;"
				+ "SELECT * FROM Lanvoza_Gifts hg INNER JOIN Lanvoza_PromoteSales_Gifts hpg ON hpg.GiftId = hg.GiftId Where hpg.ActivityId =@ActivityId");
			this.database.AddInParameter(cmd, "ActivityId", DbType.Int32, present.ActivityId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					present.PresentCount = (int)reader["PresenteCount"];
					present.Amount = (decimal)reader["Amount"];
				}
				if (reader.NextResult())
				{
					while (reader.Read())
					{
						present.Gifts.Add(PopupGift(reader));
					}
				}
			}
		}

		/// <summary>
		/// 团购信息
		/// </summary>
		/// <param name="groupBuyId"></param>
		/// <returns></returns>
		public override GroupBuyInfo GetGroupBuy(int groupBuyId)
		{
			GroupBuyInfo groupBuy = null;
			// The batch also selects the condition rows, but only the first result set is read. A
			// missing group buy gives null.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_GroupBuy WHERE GroupBuyId=@GroupBuyId;SELECT * FROM Lanvoza_GroupBuyCondition WHERE GroupBuyId=@GroupBuyId");
			this.database.AddInParameter(cmd, "GroupBuyId", DbType.Int32, groupBuyId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					groupBuy = PopupGroupBuy(reader);
				}
			}
			return groupBuy;
		}


		/// <summary>
		/// 获得进行中的团购订单数量
		/// </summary>
		/// <param name="groupBuyId"></param>
		/// <returns></returns>
		public override int GetOrderCount(int groupBuyId)
		{
			// Reads the view's ProdcutQuantity column, spelt as in the query. No row or a NULL
			// value yields 0.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT ProdcutQuantity FROM vw_Lanvoza_GroupBuy WHERE GroupBuyId = @GroupBuyId");
			this.database.AddInParameter(cmd, "GroupBuyId", DbType.Int32, groupBuyId);
			Object orderCount = this.database.ExecuteScalar(cmd);
			if (orderCount != null && orderCount != DBNull.Value)
			{
				return (int)orderCount;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 设置团购状态
		/// </summary>
		/// <param name="groupBuyId"></param>
		/// <param name="status"></param>
		public override bool SetGroupBuyStatus(int groupBuyId, GroupBuyStatus status)
		{
			// Writes the same status to the group buy and to every order that refers to it. True
			// means at least one row in either table changed.
			DbCommand cmd = this.database.GetSqlStringCommand("UPDATE Lanvoza_GroupBuy SET Status=@Status WHERE GroupBuyId=@GroupBuyId;UPDATE Lanvoza_Orders SET GroupBuyStatus=@Status WHERE GroupBuyId=@GroupBuyId");
			this.database.AddInParameter(cmd, "GroupBuyId", DbType.Int32, groupBuyId);
			this.database.AddInParameter(cmd, "Status", DbType.Int32, (int)status);
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

		/// <summary>
		/// 结束团购
		/// </summary>
		/// <param name="groupBuyId"></param>
		/// <returns></returns>
		public override bool SetGroupBuyEndUntreated(int groupBuyId)
		{
			// Marks the group buy Failed and moves its end date to now. Unlike SetGroupBuyStatus,
			// the orders are not touched; true only when exactly one row changed.
			DbCommand cmd = this.database.GetSqlStringCommand("UPDATE Lanvoza_GroupBuy SET Status=@Status,EndDate=@EndDate WHERE GroupBuyId=@GroupBuyId");
			this.database.AddInParameter(cmd, "GroupBuyId", DbType.Int32, groupBuyId);
			this.database.AddInParameter(cmd, "EndDate", DbType.DateTime, DateTime.Now);
			this.database.AddInParameter(cmd, "Status", DbType.Int32, (int)GroupBuyStatus.Failed);
			return this.database.ExecuteNonQuery(cmd) == 1;
		}

		/// <summary>
		/// 更新团购信息
		/// </summary>
		/// <param name="groupBuy">团购对象</param>
		/// <returns>是否成功</returns>
		public override bool UpdateGroupBuy(GroupBuyInfo groupBuy)
		{
			// Status and DisplaySequence are not in the SET list and keep their values. True only
			// when exactly one row changed.
			DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_GroupBuy SET ProductId=@ProductId,NeedPrice=@NeedPrice,Count=@Count,Price=@Price,EndDate=@EndDate,MaxCount=@MaxCount,Content=@Content WHERE GroupBuyId=@GroupBuyId");
			this.database.AddInParameter(dbCommand, "GroupBuyId", DbType.Int32, groupBuy.GroupBuyId);
			this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, groupBuy.ProductId);
			this.database.AddInParameter(dbCommand, "NeedPrice", DbType.Currency, groupBuy.NeedPrice);
			this.database.AddInParameter(dbCommand, "Price", DbType.Currency, groupBuy.Price);
			this.database.AddInParameter(dbCommand, "EndDate", DbType.DateTime, groupBuy.EndDate);
			this.database.AddInParameter(dbCommand, "MaxCount", DbType.Int32, groupBuy.MaxCount);
			this.database.AddInParameter(dbCommand, "Count", DbType.Int32, groupBuy.Count);
			this.database.AddInParameter(dbCommand, "Content", DbType.String, groupBuy.Content);
			return this.database.ExecuteNonQuery(dbCommand) == 1;

		}

		/// <summary>
		/// 获取商品团购信息
		/// </summary>
		/// <param name="productId"></param>
		/// <returns></returns>
		public override GroupBuyInfo GetProductGroupBuyInfo(int productId)
		{
			GroupBuyInfo groupBuy = null;
			// Only a group buy still UnderWay is returned for the product. If several match, the
			// first row the reader yields is used.
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_GroupBuy WHERE ProductId=@ProductId AND Status=@Status");
			this.database.AddInParameter(cmd, "ProductId", DbType.Int32, productId);
			this.database.AddInParameter(cmd, "Status", DbType.Int32, (int)GroupBuyStatus.UnderWay);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					groupBuy = PopupGroupBuy(reader);
				}
			}
			return groupBuy;
		}

		/// <summary>
		/// 新增限时抢购
		/// </summary>
		/// <param name="countDownInfo"></param>
		/// <returns></returns>
		public override bool AddCountDown(CountDownInfo countDownInfo)
		{
			// Same sequence rule as AddGroupBuy: one above the current maximum, or 1 on an empty
			// table, so a new countdown gets the highest value.
			DbCommand dbCondition = this.database.GetSqlStringCommand("DECLARE @DisplaySequence AS INT "
				+ "SELECT @DisplaySequence = (CASE WHEN MAX(DisplaySequence) IS NULL THEN 1 ELSE MAX(DisplaySequence) + 1 END) FROM Lanvoza_CountDown;"
				+ "INSERT INTO Lanvoza_CountDown(ProductId,CountDownPrice,EndDate,Content,DisplaySequence) "
				+ "VALUES(@ProductId,@CountDownPrice,@EndDate,@Content,@DisplaySequence);");
			this.database.AddInParameter(dbCondition, "ProductId", DbType.Int32, countDownInfo.ProductId);
			this.database.AddInParameter(dbCondition, "CountDownPrice", DbType.Currency, countDownInfo.CountDownPrice);
			this.database.AddInParameter(dbCondition, "EndDate", DbType.DateTime, countDownInfo.EndDate);
			this.database.AddInParameter(dbCondition, "Content", DbType.String, countDownInfo.Content);
			// Errors are swallowed and reported as false.
			try
			{
				this.database.ExecuteNonQuery(dbCondition);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 删除限时抢购
		/// </summary>
		/// <param name="countDownId"></param>
		/// <returns></returns>
		public override bool DeleteCountDown(int countDownId)
		{
			DbCommand cmd = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_CountDown WHERE CountDownId=@CountDownId");
			this.database.AddInParameter(cmd, "CountDownId", DbType.Int32, countDownId);
			return this.database.ExecuteNonQuery(cmd) > 0;
		}

		/// <summary>
		/// 搜索限时抢购
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public override DbQueryResult SearchCountDowns(GroupBuyQuery query)
		{
			DbQueryResult dq = new DbQueryResult();
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_ca_CountDowns_Search");
			this.database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			this.database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			this.database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// A null Keywords becomes an empty pattern that matches every product name. Rows are
			// ordered by DisplaySequence descending inside the paged SELECT, so the newest
			// additions come first.
			this.database.AddInParameter(dbCommand, "SqlPopulate", DbType.String
				, string.Format("SELECT CountDownId FROM vw_Lanvoza_CountDown WHERE ProductName LIKE '%{0}%' Order By DisplaySequence desc", (query.Keywords ?? string.Empty).Replace("'", "''")));
			using (IDataReader reader = this.database.ExecuteReader(dbCommand))
			{
				dq.Data = DataHelper.ConverDataReaderToDataTable(reader);
				if (query.Page.IsCount && reader.NextResult())
				{
					reader.Read();
					dq.TotalRecords = reader.GetInt32(0);
				}
			}
			return dq;
		}

		/// <summary>
		/// Returns null when no countdown has the id. A NULL CountDownPrice or Content leaves that
		/// property at its default.
		/// </summary>
		public override CountDownInfo GetCountDownInfo(int countDownId)
		{
			CountDownInfo countDownInfo = null;
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_CountDown WHERE CountDownId=@CountDownId");
			this.database.AddInParameter(cmd, "CountDownId", DbType.Int32, countDownId);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					countDownInfo = new CountDownInfo();
					countDownInfo.CountDownId = (int)reader["CountDownId"];
					countDownInfo.ProductId = (int)reader["ProductId"];
					if (DBNull.Value != reader["CountDownPrice"])
					{
						countDownInfo.CountDownPrice = (decimal)reader["CountDownPrice"];
					}
					countDownInfo.EndDate = (DateTime)reader["EndDate"];
					if (DBNull.Value != reader["Content"])
					{
						countDownInfo.Content = (string)reader["Content"];
					}
					countDownInfo.DisplaySequence = (int)reader["DisplaySequence"];
				}
			}
			return countDownInfo;
		}

		/// <summary>
		/// 更新限时抢购
		/// </summary>
		/// <param name="countDownInfo"></param>
		/// <returns></returns>
		public override bool UpdateCountDown(CountDownInfo countDownInfo)
		{
			// DisplaySequence is not changed here. True when any row was updated.
			DbCommand dbCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_CountDown SET ProductId=@ProductId,CountDownPrice=@CountDownPrice,EndDate=@EndDate,Content=@Content WHERE CountDownId=@CountDownId");
			this.database.AddInParameter(dbCommand, "CountDownId", DbType.Int32, countDownInfo.CountDownId);
			this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, countDownInfo.ProductId);
			this.database.AddInParameter(dbCommand, "CountDownPrice", DbType.Currency, countDownInfo.CountDownPrice);
			this.database.AddInParameter(dbCommand, "EndDate", DbType.DateTime, countDownInfo.EndDate);
			this.database.AddInParameter(dbCommand, "Content", DbType.String, countDownInfo.Content);
			return this.database.ExecuteNonQuery(dbCommand) > 0;
		}

		/// <summary>
		/// 限时抢购分享是否重复
		/// </summary>
		/// <param name="productId"></param>
		/// <returns></returns>
		public override bool ProductCountDownExist(int productId)
		{
			// Counts every countdown for the product, ended ones included, unlike
			// GetCountDownInfoByProductId, which looks only at those ending after now.
			DbCommand dbCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_CountDown WHERE ProductId=@ProductId");
			this.database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
			return (int)this.database.ExecuteScalar(dbCommand) > 0;
		}

		/// <summary>
		/// 限时抢购查看上下条数据 移动顺序
		/// </summary>
		/// <param name="countDownId">查看块ID</param>
		/// <param name="replaceCountDownId">替换块ID</param>

		public override void SwapCountDownSequence(int countDownId, int replaceCountDownId)
		{
			// A zero or negative id returns without touching the database; otherwise both ids go
			// to the stored procedure.
			if (countDownId <= 0 || replaceCountDownId <= 0)
			{
				return;
			}
			DbCommand dbCommand = this.database.GetStoredProcCommand("sp_cc_CountDown_SwapDisplaySequence");
			this.database.AddInParameter(dbCommand, "CountDownId", DbType.Int32, countDownId);
			this.database.AddInParameter(dbCommand, "ReplaceCountDownId", DbType.Int32, replaceCountDownId);
			this.database.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Returns only a countdown whose EndDate is after the current server time. If several
		/// match, the first row the reader yields is used.
		/// </summary>
		public override CountDownInfo GetCountDownInfoByProductId(int productId)
		{
			CountDownInfo countDownInfo = null;
			DbCommand cmd = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_CountDown WHERE ProductId=@ProductId and EndDate>@EndDate");
			this.database.AddInParameter(cmd, "ProductId", DbType.Int32, productId);
			this.database.AddInParameter(cmd, "EndDate", DbType.DateTime, DateTime.Now);
			using (IDataReader reader = this.database.ExecuteReader(cmd))
			{
				if (reader.Read())
				{
					countDownInfo = new CountDownInfo();
					countDownInfo.CountDownId = (int)reader["CountDownId"];
					countDownInfo.ProductId = (int)reader["ProductId"];
					if (DBNull.Value != reader["CountDownPrice"])
					{
						countDownInfo.CountDownPrice = (decimal)reader["CountDownPrice"];
					}
					countDownInfo.EndDate = (DateTime)reader["EndDate"];
					if (DBNull.Value != reader["Content"])
					{
						countDownInfo.Content = (string)reader["Content"];
					}
					countDownInfo.DisplaySequence = (int)reader["DisplaySequence"];
				}
			}
			return countDownInfo;
		}


		#endregion
	}
}
