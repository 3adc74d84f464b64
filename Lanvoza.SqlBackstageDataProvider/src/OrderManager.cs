/*
 * Provides SQL-backed data access for shipping modes and orders by running stored procedures and
 * parameterised SQL through the Database object held by a SqlDataHelper. Creating or updating a
 * shipping mode that has mode groups works in two phases on one connection and transaction. First
 * the mode procedure runs and reports a status. Only on success does a generated batch insert the
 * groups and their regions, and the batch's summed error count decides between commit and
 * rollback. Read methods map reader rows through DataMapper or convert them to a DataTable, and
 * order updates return affected-row counts or booleans derived from them.
 */
namespace Lanvoza.SqlBackstageDataProvider
{
	using System;
	using System.Data;
	using System.Data.Common;
	using Lanvoza.Backstage;
	using Lanvoza.Common;
	using Lanvoza.SqlCommonDataProvider;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using System.Text;

	/// <summary>
	/// 订单数据访问类
	/// </summary>
	public class OrderManager : OrderManagerDataProvider
	{
		/// <summary>
		/// 数据库类
		/// </summary>
		private DataHelperProvider dataHelper;

        /// <summary>
        /// 获取DTO对象数据库类
        /// </summary>
        public DataHelperProvider DataHelper
        {
            // Exposes the same helper instance that every method in this class uses to build and
            // run commands.
            get { return dataHelper; }
        }

		/// <summary>
		/// 初始化OrderManager类的新实例
		/// </summary>
		public OrderManager()
		{
			// Uses the helper's default database configuration.
			this.dataHelper = new SqlDataHelper();
		}

		/// <summary>
		/// 初始化OrderManager类的新实例
		/// </summary>
		/// <param name="providerName">providerName</param>
		public OrderManager(string providerName)
		{
			// Passes providerName to the helper, which chooses the database that this instance's
			// commands run against.
			this.dataHelper = new SqlDataHelper(providerName);
		}

		/// <summary>
		/// 创建配送方式
		/// </summary>
		/// <param name="shippingMode">shippingMode</param>
		/// <returns>ShippingModesActionStatus</returns>
		public override ShippingModesActionStatus CreateShippingMode(ShippingModeInfo shippingMode)
		{
			ShippingModesActionStatus result = ShippingModesActionStatus.UnknowError;
			DbCommand createShippingModeCommand = dataHelper.Database.GetStoredProcCommand("sp_ShippingMode_Create");
			dataHelper.Database.AddInParameter(createShippingModeCommand, "Name", DbType.String, shippingMode.Name);
			dataHelper.Database.AddInParameter(createShippingModeCommand, "Weight", DbType.Int32, shippingMode.Weight);
			// ModeId and Status are output parameters of size 4. They are read only after
			// execution, and ModeId is read only when Status reports success.
			dataHelper.Database.AddOutParameter(createShippingModeCommand, "ModeId", DbType.Int32, 4);
			dataHelper.Database.AddOutParameter(createShippingModeCommand, "Status", DbType.Int32, 4);
			// AddWeight is added only when non-null, so the procedure receives no such parameter
			// at all rather than a null value.
			if (shippingMode.AddWeight != null)
			{
				dataHelper.Database.AddInParameter(createShippingModeCommand, "AddWeight", DbType.Int32, shippingMode.AddWeight);
			}

			dataHelper.Database.AddInParameter(createShippingModeCommand, "Price", DbType.Currency, shippingMode.Price);
			if (shippingMode.AddPrice != null)
			{
				dataHelper.Database.AddInParameter(createShippingModeCommand, "AddPrice", DbType.Currency, shippingMode.AddPrice);
			}

			// The description is passed through the helper's CleanSearchString before it is
			// stored.
			dataHelper.Database.AddInParameter(createShippingModeCommand, "Description", DbType.String, dataHelper.CleanSearchString(shippingMode.Description));			
			dataHelper.Database.AddInParameter(createShippingModeCommand, "DisplaySequence", DbType.Int32, shippingMode.DisplaySequence);
			// With no groups, the procedure runs on its own without an explicit transaction. With
			// groups, the procedure and the group inserts share one transaction, so they commit or
			// roll back together.
			if (shippingMode.ModeGroup != null && shippingMode.ModeGroup.Count > 0)
			{
				// handle ModeGroup region
				using (DbConnection dbConnection = dataHelper.Database.CreateConnection())
				{
					dbConnection.Open();
					// Both the procedure and the follow-up batch are given this transaction. A
					// rollback on any path therefore also undoes the mode row the procedure
					// created.
					DbTransaction dbTransaction = dbConnection.BeginTransaction();
					try
					{
						dataHelper.Database.ExecuteNonQuery(createShippingModeCommand, dbTransaction);
						// A non-success status from the procedure is returned unchanged to the
						// caller after the rollback.
						result = (ShippingModesActionStatus)dataHelper.Database.GetParameterValue(createShippingModeCommand, "Status");
						if (result == ShippingModesActionStatus.Success)
						{
							// The new mode's identity comes from the output parameter and is bound
							// once as @ModeId for every insert in the batch.
							int modeId = (int)dataHelper.Database.GetParameterValue(createShippingModeCommand, "ModeId");
							// The command text starts as a placeholder and is replaced with the
							// generated batch once all parameters have been added.
							DbCommand sqlCommand = dataHelper.Database.GetSqlStringCommand(" ");
							dataHelper.Database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, modeId);
							StringBuilder strSql = new StringBuilder();
							int i = 0;
							int j = 0;
							// @ERR adds up @@ERROR after each insert, so the batch can report
							// failures without stopping at the first one.
							strSql.Append("DECLARE @ERR INT; Set @ERR =0;");
							strSql.Append(" DECLARE @GroupId Int;");
							foreach (ShippingModeGroupInfo modeGroup in shippingMode.ModeGroup)
							{								
								// i numbers the group parameters. For example, two groups produce
								// @Price0, @AddPrice0, @Price1 and @AddPrice1.
								strSql.Append(" INSERT INTO Lanvoza_ShippingModeGroups(ModeId,Price,AddPrice) VALUES( @ModeId," + "@Price").Append(i + ",@AddPrice").Append(i + "); SELECT @ERR=@ERR+@@ERROR;");
								dataHelper.Database.AddInParameter(sqlCommand, "Price" + i, DbType.Currency, modeGroup.Price);
								dataHelper.Database.AddInParameter(sqlCommand, "AddPrice" + i, DbType.Currency, modeGroup.AddPrice);
								// @@identity is read right after the group insert, so each group's
								// region inserts reference the group row just created.
								strSql.Append("Set @GroupId =@@identity;");
								// j is never reset between groups, so region parameter names stay
								// unique across the whole batch. For example, groups with 2 and 1
								// regions yield @RegionId0, @RegionId1 and @RegionId2.
								foreach (ShippingRegionInfo shippingRegion in modeGroup.ModeRegions)
								{		
									strSql.Append(" INSERT INTO Lanvoza_ShippingRegions(ModeId,GroupId,RegionId) VALUES(@ModeId,@GroupId").Append(",@RegionId").Append(j + "); SELECT @ERR=@ERR+@@ERROR;");
									dataHelper.Database.AddInParameter(sqlCommand, "RegionId" + j, DbType.Int32, shippingRegion.RegionId);
									j++;
								}

								i++;
							}

                            // The final SELECT returns the summed error count as the batch's
                            // scalar result.
                            sqlCommand.CommandText = strSql.Append("SELECT @ERR;").ToString();
							// Zero means every insert reported no error. Any other value rolls
							// back the entire transaction, including the mode row.
							int errorCount = (int)dataHelper.Database.ExecuteScalar(sqlCommand, dbTransaction);
							if (errorCount == 0)
							{
								dbTransaction.Commit();
							}
							else
							{
								dbTransaction.Rollback();
								result = ShippingModesActionStatus.UnknowError;
							}
						}
						else
						{
							dbTransaction.Rollback();
						}
					}
					catch
					{
						// Any exception rolls back the transaction and is absorbed. The caller
						// sees only UnknowError.
						dbTransaction.Rollback();
						result = ShippingModesActionStatus.UnknowError;
					}
				}
			}
			else
			{
				// This path writes just the mode row, and the result is whatever status the
				// procedure sets.
				dataHelper.Database.ExecuteNonQuery(createShippingModeCommand);
				result = (ShippingModesActionStatus)dataHelper.Database.GetParameterValue(createShippingModeCommand, "Status");
			}

			return result;
		}

		/// <summary>
		/// 获得配送方式
		/// </summary>
		/// <param name="modeId">配送方式Id</param>
		/// <param name="includeDetail">是否包含详细</param>
        /// <returns>ShippingModeInfo</returns>
		public override ShippingModeInfo GetShippingMode(int modeId, bool includeDetail)
		{
			// Stays null when the first result set has no row, which is also the only case in
			// which later result sets are skipped.
			ShippingModeInfo shippingMode = null;
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ShippingMode_Get");
			dataHelper.Database.AddInParameter(command, "ModeId", DbType.Int32, modeId);
			dataHelper.Database.AddInParameter(command, "IncludeDetail", DbType.Boolean, includeDetail);

			using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
			{
				if (reader.Read())
				{
					shippingMode = DataMapper.PopupShippingMode(reader);
				}

				// With detail requested, the procedure is read as returning three result sets in
				// order: the mode, then its groups, then its regions.
				if (includeDetail && shippingMode != null)
				{
					// Get ModeGroups
					reader.NextResult();
					// Each row of the second result set becomes one group appended to ModeGroup.
					while (reader.Read())
					{
						// 配送方式分组
						shippingMode.ModeGroup.Add(DataMapper.PopupShippingModeGroup(reader));
					}

					// Get ModeRegions
					reader.NextResult();
					// Regions are matched to groups by GroupId. A region whose GroupId matches no
					// loaded group is not attached anywhere.
					while (reader.Read())
					{
						// 循环分组集合，将地区插入对应的组
						foreach (ShippingModeGroupInfo modeGroup in shippingMode.ModeGroup)
						{
							if (modeGroup.GroupId == (int)reader["GroupId"])
							{
								modeGroup.ModeRegions.Add(DataMapper.PopupShippingRegion(reader));
							}
						}
					}
				}
			}

			return shippingMode;
		}

		/// <summary>
		/// 删除配送方式
		/// </summary>
		/// <param name="modeId">配送方式Id</param>
		/// <returns>ShippingModesActionStatus</returns>
		public override ShippingModesActionStatus DeleteShippingMode(int modeId)
		{
			ShippingModesActionStatus result = ShippingModesActionStatus.UnknowError;
			DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ShippingModes_Delete");
			dataHelper.Database.AddInParameter(command, "ModeId", DbType.Int32, modeId);
			dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
			// Deletion is decided entirely by the procedure, and its Status output is returned as
			// the action status.
			dataHelper.Database.ExecuteNonQuery(command);
			result = (ShippingModesActionStatus)dataHelper.Database.GetParameterValue(command, "Status");
			return result;
		}

		/// <summary>
		/// 更新送货方式
		/// </summary>
		/// <param name="shippingMode">配送方式实例</param>
		/// <returns>ShippingModesActionStatus</returns>
		public override ShippingModesActionStatus UpdateShippingMode(ShippingModeInfo shippingMode)
		{
			ShippingModesActionStatus result = ShippingModesActionStatus.UnknowError;
			// Builds the same parameters as creation, but ModeId is an input identifying the
			// existing mode and there is no ModeId output.
			DbCommand updateShippingModeCommand = dataHelper.Database.GetStoredProcCommand("spb_ShippingMode_Update");
			dataHelper.Database.AddInParameter(updateShippingModeCommand, "Name", DbType.String, shippingMode.Name);
			dataHelper.Database.AddInParameter(updateShippingModeCommand, "Weight", DbType.Int32, shippingMode.Weight);
			dataHelper.Database.AddInParameter(updateShippingModeCommand, "ModeId", DbType.Int32, shippingMode.ModeId);
			dataHelper.Database.AddOutParameter(updateShippingModeCommand, "Status", DbType.Int32, 4);

			if (shippingMode.AddWeight != null)
			{
				dataHelper.Database.AddInParameter(updateShippingModeCommand, "AddWeight", DbType.Int32, shippingMode.AddWeight);
			}

			dataHelper.Database.AddInParameter(updateShippingModeCommand, "Price", DbType.Currency, shippingMode.Price);
			if (shippingMode.AddPrice != null)
			{
				dataHelper.Database.AddInParameter(updateShippingModeCommand, "AddPrice", DbType.Currency, shippingMode.AddPrice);
			}

			dataHelper.Database.AddInParameter(updateShippingModeCommand, "Description", DbType.String, dataHelper.CleanSearchString(shippingMode.Description));			
			dataHelper.Database.AddInParameter(updateShippingModeCommand, "DisplaySequence", DbType.Int32, shippingMode.DisplaySequence);
			// As with creation, group data triggers the transactional two-phase path, and the
			// batch binds @ModeId from the passed-in mode.
			if (shippingMode.ModeGroup != null && shippingMode.ModeGroup.Count > 0)
			{
				// handle ModeGroup region
				using (DbConnection dbConnection = dataHelper.Database.CreateConnection())
				{
					dbConnection.Open();
					DbTransaction dbTransaction = dbConnection.BeginTransaction();
					try
					{
						// The update procedure runs inside the transaction, so a failed group
						// batch also reverts the mode's field changes.
						dataHelper.Database.ExecuteNonQuery(updateShippingModeCommand, dbTransaction);
						result = (ShippingModesActionStatus)dataHelper.Database.GetParameterValue(updateShippingModeCommand, "Status");
						if (result == ShippingModesActionStatus.Success)
						{
							DbCommand sqlCommand = dataHelper.Database.GetSqlStringCommand(" ");
							dataHelper.Database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, shippingMode.ModeId);
							StringBuilder strSql = new StringBuilder();
							int i = 0;
							int j = 0;
							strSql.Append("DECLARE @ERR INT; Set @ERR =0;");
							strSql.Append(" DECLARE @GroupId Int;");
							// Builds the same numbered insert batch as CreateShippingMode, with i
							// for group prices and a running j for region ids.
							foreach (ShippingModeGroupInfo modeGroup in shippingMode.ModeGroup)
							{
								strSql.Append(" INSERT INTO Lanvoza_ShippingModeGroups(ModeId,Price,AddPrice) VALUES( @ModeId," + "@Price").Append(i + ",@AddPrice").Append(i + "); SELECT @ERR=@ERR+@@ERROR;");
								dataHelper.Database.AddInParameter(sqlCommand, "Price" + i, DbType.Currency, modeGroup.Price);
								dataHelper.Database.AddInParameter(sqlCommand, "AddPrice" + i, DbType.Currency, modeGroup.AddPrice);
								strSql.Append("Set @GroupId =@@identity;");
								foreach (ShippingRegionInfo shippingRegion in modeGroup.ModeRegions)
								{
									strSql.Append(" INSERT INTO Lanvoza_ShippingRegions(ModeId,GroupId,RegionId) VALUES(@ModeId,@GroupId").Append(",@RegionId").Append(j + "); SELECT @ERR=@ERR+@@ERROR;");
									dataHelper.Database.AddInParameter(sqlCommand, "RegionId" + j, DbType.Int32, shippingRegion.RegionId);
									j++;
								}

								i++;
							}							
							
							sqlCommand.CommandText = strSql.Append("SELECT @ERR;").ToString();
							int errorCount = (int)dataHelper.Database.ExecuteScalar(sqlCommand, dbTransaction);
							if (errorCount == 0)
							{
								dbTransaction.Commit();
							}
							else
							{
								dbTransaction.Rollback();
								result = ShippingModesActionStatus.UnknowError;
							}
						}
						else
						{
							// Unlike creation, a non-success status from the procedure is replaced
							// by UnknowError after the rollback.
							dbTransaction.Rollback();
							result = ShippingModesActionStatus.UnknowError;
						}
					}
					catch
					{
						dbTransaction.Rollback();
						result = ShippingModesActionStatus.UnknowError;
					}
				}
			}
			else
			{
				dataHelper.Database.ExecuteNonQuery(updateShippingModeCommand);
				result = (ShippingModesActionStatus)dataHelper.Database.GetParameterValue(updateShippingModeCommand, "Status");
			}

			return result;
		}

		/// <summary>
		/// 修改配送方式排序
		/// </summary>
		/// <param name="modeId">配送方式id</param>
		/// <param name="action">操作方式</param>
		public override void UpdateShippingModeSequence(int modeId, SortAction action)
		{
			DbCommand shippingMode = dataHelper.Database.GetStoredProcCommand("spb_ShippingMode_Sequence");
			dataHelper.Database.AddInParameter(shippingMode, "ModeId", DbType.Int32, modeId);
			// The SortAction value is passed as its integer value, and the procedure interprets it
			// to move the mode.
			dataHelper.Database.AddInParameter(shippingMode, "Sort", DbType.Int32, (int)action);
			dataHelper.Database.ExecuteNonQuery(shippingMode);
		}

		/// <summary>
		/// 获取订单数
		/// </summary>
		/// <param name="query">查询实体</param>
		/// <param name="totalOrders">订单数</param>
		/// <returns>DataTable</returns>
		public override DataTable GetOrders(OrdersQuery query, out int totalOrders)
		{
			DbCommand ordersCommand = dataHelper.Database.GetStoredProcCommand("spb_Orders_Get");
			dataHelper.Database.AddInParameter(ordersCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
			dataHelper.Database.AddInParameter(ordersCommand, "PageSize", DbType.Int32, query.Page.PageSize);
			dataHelper.Database.AddInParameter(ordersCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
			// The filter is passed as a SQL fragment built by SqlGenerator from the query, and the
			// procedure executes it together with the paging values.
			dataHelper.Database.AddInParameter(ordersCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildOrdersQuery(query, dataHelper));
			dataHelper.Database.AddOutParameter(ordersCommand, "TotalOrders", DbType.Int32, 4);

			DataTable orders = null;
			using (IDataReader reader = dataHelper.Database.ExecuteReader(ordersCommand))
			{
				orders = dataHelper.ConverDataReaderToDataTable(reader);
			}
			
			// The output parameter is read only after the reader is disposed, because with
			// ADO.NET, output values of a reader-executed command become available once the reader
			// is closed.
			totalOrders = (int)dataHelper.Database.GetParameterValue(ordersCommand, "TotalOrders");
			return orders;
		}

		/// <summary>
		/// 更新订单状态
		/// </summary>
		/// <param name="orderId">订单Id</param>
		/// <param name="statusCode">订单状态</param>
		/// <param name="statusMessage">订单信息</param>
		/// <param name="actionCode">订单操作方式</param>
		/// <param name="userId">userId</param>
		/// <param name="userName">userName</param>
		/// <returns>Bool</returns>
		public override bool OptionOrder(string orderId, OrderStatus statusCode, string statusMessage, OrderActions actionCode, int userId, string userName)
		{
			DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Order_Option");
			dataHelper.Database.AddInParameter(command, "OrderId", DbType.String, orderId);
			// The order status and action are passed as their enum member names, not as numeric
			// values.
			dataHelper.Database.AddInParameter(command, "StatusCode", DbType.String, statusCode.ToString());
			dataHelper.Database.AddInParameter(command, "StatusMessage", DbType.String, statusMessage);
			dataHelper.Database.AddInParameter(command, "ActionCode", DbType.String, actionCode.ToString());
			dataHelper.Database.AddInParameter(command, "UserId", DbType.String, userId);
			dataHelper.Database.AddInParameter(command, "Username", DbType.String, userName);
			// The change time is recorded as the current UTC time.
			dataHelper.Database.AddInParameter(command, "ChangeDate", DbType.DateTime, DateTime.UtcNow);
			dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);

			dataHelper.Database.ExecuteNonQuery(command);

			int result = (int)dataHelper.Database.GetParameterValue(command, "Status");
			// Only a Status output of 0 counts as success. Any other value returns false.
			return result == 0;
		}

		/// <summary>
		/// 发货
		/// </summary>
		/// <param name="orderId">订单Id</param>
		/// <param name="shipOrderNumber">订单物流单号</param>
		/// <returns>int</returns>
		public override int SendGoods(string orderId, string shipOrderNumber)
		{
			DbCommand sqlCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET ShipOrderNumber = @ShipOrderNumber WHERE OrderId = @OrderId");
			dataHelper.Database.AddInParameter(sqlCommand, "ShipOrderNumber", DbType.String, shipOrderNumber);
			dataHelper.Database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);

			// Returns the number of rows updated, which is 0 when no order has this id.
			return dataHelper.Database.ExecuteNonQuery(sqlCommand);
		}

        /// <summary>
        /// 更新调整后的订单金额
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="adjustedFreight">调整后的运费</param>
        /// <param name="adjustedPayCharge">调整后的支付手续费</param>
        /// <param name="adjustedDiscount">调整后的订单折扣</param>
        /// <returns>int</returns>
        public override int UpdateOrderAmountByOrderId(string orderId, decimal adjustedFreight, decimal adjustedPayCharge, decimal adjustedDiscount)
        {
            DbCommand sqlCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET " +
                "AdjustedFreight = @AdjustedFreight, " +
                "AdjustedPayCharge = @AdjustedPayCharge, " +
                "AdjustedDiscount=@AdjustedDiscount " +
                "WHERE OrderId = @OrderId");

            dataHelper.Database.AddInParameter(sqlCommand, "AdjustedFreight", DbType.Currency, adjustedFreight);
            dataHelper.Database.AddInParameter(sqlCommand, "AdjustedPayCharge", DbType.Currency, adjustedPayCharge);
            dataHelper.Database.AddInParameter(sqlCommand, "AdjustedDiscount", DbType.Currency, adjustedDiscount);
            dataHelper.Database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);

            // All three adjusted amounts are overwritten together, and the returned count is 0
            // when the order id matches no row.
            return dataHelper.Database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// 更新订单的金额
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="amount">订单的金额</param>
        /// <returns>bool</returns>
		public override bool UpdateOrderAmount(string orderId, decimal amount)
		{
            DbCommand sqlCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET Amount = @Amount WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(sqlCommand, "Amount", DbType.Currency, amount);
            dataHelper.Database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);

            // Returns true when at least one row was updated, and false when the order id matches
            // nothing.
            return dataHelper.Database.ExecuteNonQuery(sqlCommand) > 0;
		}
	}
}
