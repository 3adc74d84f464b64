/*
 * Reads and writes order data in SQL Server: orders with their line items, option values, gifts,
 * coupons, charge-free records and status history, refund orders, and the lookup lists, shipping
 * areas, shipping and payment modes, regions and rechargeable cards they refer to. Each method
 * asks the helper's Database for a stored-procedure or SQL-text command, binds typed parameters by
 * name, runs it, and then returns a row count or status code, or maps reader rows to entity
 * objects through DataMapper. The one piece of shared state is the helper set by the constructor,
 * and every call builds its own DbCommand. Methods that take a DbTransaction let a caller run
 * order creation, line items, options, gifts, coupons and stock updates as one unit; the other
 * methods run on their own. Several writers build a batch of numbered statements and parameters in
 * a StringBuilder and send it in a single round trip.
 */
namespace Lanvoza.SqlCommonDataProvider
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using System.Data.SqlClient;
    /// <summary>
    /// Microsoft Sql Server 数据库在线订单数据访问类
    /// </summary>
    public class Orders : OrderDataProvider
    {
        /// <summary>
        /// The only instance field. Either constructor sets it once, and nothing shown reassigns
        /// it, so all methods share this helper and its Database object while each call builds its
        /// own command.
        /// </summary>
        private DataHelperProvider dataHelper;

        /// <summary>
        /// 获取数据访问助手实例对象
        /// </summary>
        public DataHelperProvider DataHelper
        {
            // Read-only access to the same helper the queries use. There is no setter, so the
            // helper chosen at construction stays in place for the life of the object.
            get { return dataHelper; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Orders()
        {
            // Uses SqlDataHelper's parameterless constructor, so which connection this object
            // talks to is decided inside SqlDataHelper, not here.
            dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="providerName">数据访问提供者名称，对应Web.config配置文件Connectionstrings节点下的name属性值</param>
        public Orders(string providerName)
        {
            // The name is handed to SqlDataHelper unchanged and is not checked here, so a name
            // that matches no entry fails inside the helper, not in this class.
            dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// 根据订单Id更新商品的库存
        /// </summary>
        public override void UpdateOrderStock(string orderId)
        {
            // All stock arithmetic happens inside sp_Update_Stock. This overload takes no
            // DbTransaction, so it cannot join a transaction the caller has open, unlike
            // UpdateStock below.
            DbCommand dbcommand = dataHelper.Database.GetStoredProcCommand("sp_Update_Stock");
            dataHelper.Database.AddInParameter(dbcommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.ExecuteNonQuery(dbcommand);
        }
        /// <summary>
        /// 获取一张未使用的充值卡
        /// </summary>
        /// <returns></returns>
        public override RechargeableCardInfo GetRechargeableCard(int productId)
        {
            // TOP 1 with ascending ORDER BY DueTime returns the card with the earliest DueTime for
            // the product. For example, cards due in March and in June give the March card. SQL
            // Server sorts NULL DueTime values first.
            DbCommand dbcommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT TOP 1 * FROM Lanvoza_RechargeableCards WHERE ProductId = @ProductId ORDER BY DueTime");
            dataHelper.Database.AddInParameter(dbcommand, "ProductId", DbType.Int32, productId);
            // Stays null when the product has no card rows, so callers must handle a null result.
            RechargeableCardInfo rechargeableCard = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbcommand))
            {
                if (reader.Read())
                {
                    rechargeableCard = DataMapper.PopupRechargeableCard(reader);
                }
            }
            return rechargeableCard;
        }
        /// <summary>
        /// 标记一张充值卡为已使用。
        /// </summary>
        public override void SetCardToTakeCardRecord(RechargeableCardInfo rechargeableCard, long itemId)
        {
            // The card row is identified by CarderId, and the remaining card fields plus the order
            // item id are passed along to the procedure. The method returns void and never reads
            // the Status output back, so the procedure's result code does not reach the caller.
            DbCommand dbcommand = dataHelper.Database.GetStoredProcCommand("spf_SetCardToTakeCardRecord");
            dataHelper.Database.AddInParameter(dbcommand, "CardId", DbType.Int64, rechargeableCard.CarderId);
            dataHelper.Database.AddInParameter(dbcommand, "ItemId", DbType.Int64, itemId);
            dataHelper.Database.AddInParameter(dbcommand, "Numero", DbType.String, rechargeableCard.Numero);
            dataHelper.Database.AddInParameter(dbcommand, "PassWord", DbType.String, rechargeableCard.Password);
            dataHelper.Database.AddInParameter(dbcommand, "DueTime", DbType.DateTime, rechargeableCard.DueTime);
            // Size 4 is the byte width of an Int32. An output parameter must be declared before
            // execution for the procedure to fill it.
            dataHelper.Database.AddOutParameter(dbcommand, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(dbcommand);
        }

        /// <summary>
        /// 获取所有送货方式,按照Hishop_ShippingModes表的DisplaySequence字段排序（越小越靠前）
        /// </summary>
        /// <returns></returns>
        public override IList<ShippingModeInfo> GetShippingModes()
        {
            // The list is created before the query, so a table with no rows yields an empty list
            // rather than null.
            IList<ShippingModeInfo> shippingModes = new List<ShippingModeInfo>();
            // Ascending DisplaySequence puts smaller numbers first. A mode with sequence 1 is
            // listed before one with sequence 5.
            DbCommand dbcommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_ShippingModes Order By DisplaySequence");

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbcommand))
            {
                while (reader.Read())
                {
                    shippingModes.Add(DataMapper.PopupShippingMode(reader));
                }
            }
            return shippingModes;
        }


        /// <summary>
        /// 添加送货区域
        /// </summary>
        public override bool AddArea(string name)
        {
            // A plain single-row INSERT. Any identity value the table generates is not read back
            // here.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "INSERT INTO Lanvoza_ShippingAreas(Name) VALUES(@Name)");

            dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, name);
            // ExecuteNonQuery returns the number of rows affected, so a successful single-row
            // insert gives 1 and true. A database error surfaces as an exception, not as false.
            return 1 == dataHelper.Database.ExecuteNonQuery(dbCommand);

        }
        /// <summary>
        /// 删除送货区域
        /// </summary>
        public override bool DeleteShippingAreas(int areaId)
        {
            // Removes only the area row. Rows in Lanvoza_Regions that carry this areaId are not
            // touched by this statement.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
              "DELETE FROM Lanvoza_ShippingAreas Where AreaId =@AreaId");
            dataHelper.Database.AddInParameter(dbCommand, "AreaId", DbType.Int32, areaId);
            // Returns false when no area has the given id, because zero rows are deleted.
            return 1 == dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 更新配送区域
        /// </summary>
        public override bool UpdateShippingArea(ShippingAreaInfo area)
        {
            // Renames the area matched by AreaId. An id that matches nothing affects 0 rows, so
            // the method returns false.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
              "UPDATE Lanvoza_ShippingAreas Set Name=@Name WHERE AreaId = @AreaId");
            dataHelper.Database.AddInParameter(dbCommand, "AreaId", DbType.Int32, area.AreaId);
            dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, area.Name);
            return 1 == dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 获得配送区域
        /// </summary>
        public override ShippingAreaInfo GetShippingArea(int areaId)
        {
            // Starts from a default-constructed ShippingAreaInfo, so when no row matches the id
            // the caller receives that default object, not null.
            ShippingAreaInfo area = new ShippingAreaInfo();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM  Lanvoza_ShippingAreas Where AreaId = @AreaId");
            dataHelper.Database.AddInParameter(dbCommand, "AreaId", DbType.Int32, areaId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // With AreaId as the filter, the first row read is mapped and any further rows
                    // are ignored.
                    area = DataMapper.PopupShippingArea(reader);
                }
            }
            return area;
        }
        /// <summary>
        /// 获得所有配送区域
        /// </summary>
        /// <returns></returns>
        public override IList<ShippingAreaInfo> GetShippingAreas()
        {
            IList<ShippingAreaInfo> areaList = new List<ShippingAreaInfo>();
            // No ORDER BY, so the list follows whatever order SQL Server returns the rows in.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM  Lanvoza_ShippingAreas");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    areaList.Add(DataMapper.PopupShippingArea(reader));
                }
            }
            return areaList;
        }

        /// <summary>
        /// 获取配送区域和相应的地区信息
        /// </summary>
        /// <returns></returns>
        public override System.Data.DataTable GetRegions()
        {
            DataTable dt;
            // The INNER JOIN keeps only regions whose areaId matches an existing shipping area,
            // and r.* limits the columns to the region table.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                  "SELECT r.* FROm Lanvoza_Regions r INNER JOIN Lanvoza_ShippingAreas a on a.AreaId = r.areaId");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // The conversion runs inside the using block, so the helper reads the whole reader
                // before it is disposed. The returned DataTable stays usable after the connection
                // closes.
                dt = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;

        }

        /// <summary>
        /// 获取配送区域和相应的地区信息
        /// </summary>
        /// <returns></returns>
        public override DataSet GetAreaRegion()
        {
            // Two statements in one batch. ExecuteDataSet places the areas in Tables[0] and the
            // joined regions in Tables[1]. No DataRelation is added here, unlike
            // GetOrderLookupList.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                  "SELECT * FROM  Lanvoza_ShippingAreas ;SELECT r.* FROm Lanvoza_Regions r INNER JOIn Lanvoza_ShippingAreas a on a.AreaId = r.areaId");
            return dataHelper.Database.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// 订单项
        /// </summary>
        /// <param name="orderLookupList"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public override OrderLookupListActionStatus CreateUpdateDeleteOrderLookupList(OrderLookupListInfo orderLookupList, DataProviderAction action)
        {
            // A null argument returns UnknowError without touching the database.
            if (orderLookupList == null)
            {
                return OrderLookupListActionStatus.UnknowError;
            }
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderLookupLists_CreateUpDateDelete");
            // The enum is sent as its integer value, and the procedure chooses create, update or
            // delete from that number.
            dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // For Create, the procedure receives no LookupListId argument. Update and Delete
            // identify the row by it.
            if (action != DataProviderAction.Create)
            {
                dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, orderLookupList.LookupListId);
            }

            // Delete sends only Action, Status and LookupListId. Create and Update also send the
            // editable fields.
            if (action != DataProviderAction.Delete)
            {
                dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, orderLookupList.Name);
                dataHelper.Database.AddInParameter(dbCommand, "SelectMode", DbType.Int32, orderLookupList.SelectMode);
                dataHelper.Database.AddInParameter(dbCommand, "Description", DbType.String, orderLookupList.Description);
            }
            dataHelper.Database.ExecuteNonQuery(dbCommand);
            // Output values are available only after the command has run, which is why this read
            // follows ExecuteNonQuery. The integer is cast straight to the enum. If the procedure
            // leaves Status NULL, the value is DBNull and the cast throws InvalidCastException.
            return (OrderLookupListActionStatus)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// 获取订单项
        /// </summary>
        /// <returns></returns>
        public override IList<OrderLookupListInfo> GetOrderLookupLists()
        {
            // Returns every lookup list, including those with no items yet. Compare
            // GetUsableOrderLookupLists.
            IList<OrderLookupListInfo> orderLookupListInfos = new List<OrderLookupListInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_OrderLookupLists");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    orderLookupListInfos.Add(DataMapper.PopupOrderLookupList(reader));
                }
            }
            return orderLookupListInfos;
        }

        /// <summary>
        /// 获取订单项,只返回在下单时需要选择的订单项
        /// </summary>
        /// <returns></returns>
        public override IList<OrderLookupListInfo> GetUsableOrderLookupLists()
        {
            IList<OrderLookupListInfo> orderLookupListInfos = new List<OrderLookupListInfo>();
            // The INNER JOIN drops lists with no items. DISTINCT collapses the one-row-per-item
            // join back to one row per list, so a list with three items yields one row and a list
            // with none yields nothing.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT DISTINCT oll.* FROM Lanvoza_OrderLookupLists oll INNER JOIN Lanvoza_OrderLookupItems oli ON oll.LookupListId = oli.LookupListId");
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    orderLookupListInfos.Add(DataMapper.PopupOrderLookupList(reader));
                }
            }
            return orderLookupListInfos;
        }
        /// <summary>
        /// 判断是否编辑
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lookupListId"></param>
        /// <returns></returns>
        public override bool OrderLookupListExitis(string name, int lookupListId)
        {
            bool isExitis = false;
            // Case-insensitive duplicate-name check: LOWER on both sides makes "Color" match
            // "color". Excluding the given LookupListId lets a list being edited keep its own
            // name. Checking a new name with an id that matches no row compares it against all
            // lists.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
              "SELECT * FROM Lanvoza_OrderLookupLists WHERE (LOWER([Name]) = LOWER(@Name) AND LookupListId != @LookupListId)");
            dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, name);
            dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // One matching row is enough to report a duplicate, so the reader is not read
                    // any further.
                    isExitis = true;
                }
            }
            return isExitis;
        }

        /// <summary>
        /// 获取订单项
        /// </summary>
        /// <returns></returns>
        public override OrderLookupListInfo GetOrderLookupList(int lookupListId)
        {
            OrderLookupListInfo orderLookupList = null;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
              "SELECT * FROM Lanvoza_OrderLookupLists WHERE LookupListId = @LookupListId");
            dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // The loop maps every row it reads, so if the filter matched more than one row,
                // the last one read is returned. If no row matches, the result is null.
                while (reader.Read())
                {
                    orderLookupList = DataMapper.PopupOrderLookupList(reader);
                }
            }
            return orderLookupList;
        }

        /// <summary>
        /// 获取订单项
        /// </summary>
        /// <returns></returns>
        public override DataSet GetOrderLookupList()
        {
            // Two statements fill Tables[0] with the lists and Tables[1] with every item from all
            // lists.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                 "SELECT * FROM Lanvoza_OrderLookupLists;SELECT * FROM Lanvoza_OrderLookupItems");

            DataSet dataSet = dataHelper.Database.ExecuteDataSet(dbCommand);
            // The relation links list rows to their items through LookupListId, so a parent row's
            // GetChildRows gives its items. Passing false means no unique or foreign-key
            // constraints are created, so an item whose list is missing does not make Add throw.
            dataSet.Relations.Add("orderLookupListItem", dataSet.Tables[0].Columns["LookupListId"], dataSet.Tables[1].Columns["LookupListId"], false);
            return dataSet;
        }
        /// <summary>
        /// 更新订单项
        /// </summary>
        public override OrderLookupItemActionStatus CreateUpdateDeleteOrderLookupItem(OrderLookupItemInfo orderLookupItem, DataProviderAction action)
        {
            // A null argument returns UnknowError without calling the procedure.
            if (orderLookupItem == null)
            {
                return OrderLookupItemActionStatus.UnknowError;
            }
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderLookupItems_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // As in the list version, Create omits the key, and Update and Delete identify the
            // item by LookupItemId.
            if (action != DataProviderAction.Create)
            {
                dataHelper.Database.AddInParameter(dbCommand, "LookupItemId", DbType.Int32, orderLookupItem.LookupItemId);
            }
            // Delete sends only the key. Create and Update send the owning LookupListId and all
            // editable item fields.
            if (action != DataProviderAction.Delete)
            {
                dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, orderLookupItem.LookupListId);
                dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, orderLookupItem.Name);
                dataHelper.Database.AddInParameter(dbCommand, "IsUserInputRequired", DbType.Boolean, orderLookupItem.IsUserInputRequired);
                dataHelper.Database.AddInParameter(dbCommand, "UserInputTitle", DbType.String, orderLookupItem.UserInputTitle);
                dataHelper.Database.AddInParameter(dbCommand, "AllowInputNothing", DbType.Boolean, orderLookupItem.AllowInputNothing);
                // DbType.Currency maps to SQL Server money, which keeps four decimal places, so an
                // AppendMoney of 1.23456 is stored rounded to four places.
                dataHelper.Database.AddInParameter(dbCommand, "AppendMoney", DbType.Currency, orderLookupItem.AppendMoney);
                dataHelper.Database.AddInParameter(dbCommand, "CalculateMode", DbType.Int32, orderLookupItem.CalculateMode);
                dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, orderLookupItem.Remark);
            }
            dataHelper.Database.ExecuteNonQuery(dbCommand);
            // As with lookup lists, Status is read after execution and cast directly to the enum,
            // so a NULL status throws.
            return (OrderLookupItemActionStatus)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }
        /// <summary>
        /// 判断是否编辑
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lookupListId"></param>
        /// <returns></returns>
        public override bool OrderLookupItemExitis(string name, int lookupListId)
        {
            bool isExitis = false;
            // Returns true when any item whose LookupListId differs from the argument has the same
            // name, ignoring case. Items that belong to the given list are not compared. Only Name
            // is selected, because existence is all that is tested.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
              "SELECT Name FROM Lanvoza_OrderLookupItems WHERE (LOWER([Name]) = LOWER(@Name) AND LookupListId != @LookupListId)");
            dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, name);
            dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    isExitis = true;
                }
            }
            return isExitis;
        }
        /// <summary>
        /// 获取订单项下的所有对象
        /// </summary>
        /// <param name="lookupListId"></param>
        /// <returns></returns>
        public override IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId)
        {
            IList<OrderLookupItemInfo> orderLookupItems = new List<OrderLookupItemInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_OrderLookupItems Where LookupListId  =@LookupListId");
            dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, lookupListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    orderLookupItems.Add(DataMapper.PopupOrderLookupItem(reader));
                }
            }
            return orderLookupItems;
        }

        /// <summary>
        /// 根据ItemId返回订单项
        /// </summary>
        /// <param name="lookupItemId"></param>
        /// <returns></returns>
        public override OrderLookupItemInfo GetOrderLookupItem(int lookupItemId)
        {
            // Stays null when no item has the given id.
            OrderLookupItemInfo orderLookupItem = null;
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_OrderLookupItems Where LookupItemId = @LookupItemId");
            dataHelper.Database.AddInParameter(dbCommand, "LookupItemId", DbType.Int32, lookupItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    orderLookupItem = DataMapper.PopupOrderLookupItem(reader);
                }
            }
            return orderLookupItem;
        }

        /// <summary>
        /// 获得订单中自选项列表
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>自选项明细列表</returns>
        public override IList<OrderOptionInfo> GetOrderOptions(string orderId)
        {
            IList<OrderOptionInfo> orderOptions = new List<OrderOptionInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_OrderOptions WHERE OrderId =@OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    orderOptions.Add(DataMapper.PopupOrderOption(reader));
                }
            }
            return orderOptions;
        }

        /// <summary>
        /// 向订单中添加选项
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="orderOptions">选项列表</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加成功的条数</returns>
        public override int AddOptionItemToOrder(string orderId, IList<OrderOptionInfo> orderOptions, DbTransaction dbTran)
        {
            int addedCount = 0;
            // One stored-procedure command is reused for all options. Each pass adds that option's
            // parameters, runs the command and clears them.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderOptionItem_Add");
            foreach (OrderOptionInfo item in orderOptions)
            {
                dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
                dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32, item.LookupListId);
                dataHelper.Database.AddInParameter(dbCommand, "LookupItemId", DbType.Int32, item.LookupItemId);
                dataHelper.Database.AddInParameter(dbCommand, "ListDescription", DbType.String, item.ListDescription);
                dataHelper.Database.AddInParameter(dbCommand, "ItemDescription", DbType.String, item.ItemDescription);
                // A negative AdjustedPrice leaves the parameter out, so sp_OrderOptionItem_Add
                // falls back to its own default for it. SQL Server raises an error if that
                // parameter has no default.
                if (item.AdjustedPrice >= 0)
                {
                    dataHelper.Database.AddInParameter(dbCommand, "AdjustedPrice", DbType.Currency, item.AdjustedPrice);
                }

                // Null or empty customer text is also left out rather than sent as an empty value.
                if (!String.IsNullOrEmpty(item.CustomerTitle))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "CustomerTitle", DbType.String, item.CustomerTitle);
                }
                if (!String.IsNullOrEmpty(item.CustomerDescription))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "CustomerDescription", DbType.String, item.CustomerDescription);
                }
                // With a transaction, every insert joins it and commits or rolls back with the
                // caller's other steps. Without one, each option is written on its own.
                if (dbTran != null)
                {
                    addedCount += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
                }
                else
                {
                    addedCount += dataHelper.Database.ExecuteNonQuery(dbCommand);
                }
                // Clearing is required because the next pass adds the same parameter names again;
                // otherwise the command would carry duplicate parameters. Clearing also stops an
                // optional parameter from one option carrying over to the next.
                dbCommand.Parameters.Clear();
            }
            // The sum of the row counts the procedure reports, for example 3 options at 1 row each
            // gives 3. A null list throws at the foreach, and an empty list returns 0 without
            // touching the database.
            return addedCount;
        }

        /// <summary>
        /// 添加订单免费记录
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="orderChargeFree">免费记录对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>为0添加失败；为1成功</returns>
        public override bool AddChargeFreeToOrder(string orderId, OrderChargeFreeInfo orderChargeFree, DbTransaction dbTran)
        {
            // A null record returns false before any command is built.
            if (orderChargeFree == null)
            {
                return false;
            }
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderChargeFreeItem_Add");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddInParameter(dbCommand, "ActivityId", DbType.Int32, orderChargeFree.ActivityId);
            dataHelper.Database.AddInParameter(dbCommand, "ActivityName", DbType.String, orderChargeFree.ActivityName);
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, orderChargeFree.Amount);
            dataHelper.Database.AddInParameter(dbCommand, "EightFree", DbType.Boolean, orderChargeFree.EightFree);
            dataHelper.Database.AddInParameter(dbCommand, "ProcedureFeeFree", DbType.Boolean, orderChargeFree.ProcedureFeeFree);
            dataHelper.Database.AddInParameter(dbCommand, "OrderOptionFree", DbType.Boolean, orderChargeFree.OrderOptionFree);
            // True only when exactly one row is reported. A procedure that sets NOCOUNT ON makes
            // ExecuteNonQuery return -1, which would give false.
            if (dbTran != null)
            {
                return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
            }
            else
            {
                return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
            }

        }

        /// <summary>
        /// 获得订单的免费记录
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns></returns>
        public override OrderChargeFreeInfo GetChargeFree(string orderId)
        {
            OrderChargeFreeInfo orderChargeFree = null;
            // Only the first row is mapped. An order without a charge-free record returns null.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderChargeFree WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    orderChargeFree = DataMapper.PopupOrderChargeFree(reader);
                }
            }
            return orderChargeFree;
        }

        /// <summary>
        /// 向订单中添加赠品
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="orderGifts">赠品列表</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加成功的条数</returns>
        public override int AddGiftToOrder(string orderId, IList<OrderGiftInfo> orderGifts, DbTransaction dbTran)
        {
            int addedCount = 0;
            // Same reuse-and-clear pattern as AddOptionItemToOrder. This procedure receives no
            // Weight, unlike the single-gift insert in AddGift.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderGiftItem_Add");
            foreach (OrderGiftInfo gift in orderGifts)
            {
                dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
                dataHelper.Database.AddInParameter(dbCommand, "GiftId", DbType.Int32, gift.GiftId);
                dataHelper.Database.AddInParameter(dbCommand, "GiftName", DbType.String, gift.GiftName);
                dataHelper.Database.AddInParameter(dbCommand, "CostPrice", DbType.Currency, gift.CostPrice);
                dataHelper.Database.AddInParameter(dbCommand, "AdjustedPrice", DbType.Currency, gift.AdjustedPrice);
                if (dbTran != null)
                {
                    addedCount += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
                }
                else
                {
                    addedCount += dataHelper.Database.ExecuteNonQuery(dbCommand);
                }
                // Removes this gift's parameters so the next AddInParameter calls don't create
                // duplicate names on the shared command.
                dbCommand.Parameters.Clear();
            }
            return addedCount;
        }

        /// <summary>
        /// 获得订单赠品
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>赠品列表</returns>
        public override IList<OrderGiftInfo> GetGift(string orderId)
        {
            // An order with no gifts yields an empty list.
            IList<OrderGiftInfo> gifts = new List<OrderGiftInfo>();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderGifts WHERE  OrderID = @OrderID");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    gifts.Add(DataMapper.PopupOrderGift(reader));
                }
            }
            return gifts;
        }

        /// <summary>
        /// 添加使用的优惠券
        /// </summary>
        /// <param name="orderCoupons">优惠券列表</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加优惠券列表</returns>
        public override bool AddClaimedCoupun(Dictionary<string, OrderCouponInfo> orderCoupons, DbTransaction dbTran)
        {
            // A null or empty dictionary returns false before any command is built.
            if (orderCoupons == null || orderCoupons.Count == 0)
            {
                return false;
            }
            StringBuilder sb = new StringBuilder();
            int i = 0;
            // A placeholder text is used at first because parameters have to be attached to the
            // command object that will run; the real batch text replaces it once the loop ends.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(" ");
            // Only the dictionary values are used, and the keys play no part in the inserts.
            foreach (OrderCouponInfo coupon in orderCoupons.Values)
            {
                // The suffix i keeps parameter names unique within the single batch. Two coupons
                // produce two INSERT statements using @UserId0, @ClaimCode0, @DateClaimed0 and
                // then @UserId1, @ClaimCode1, @DateClaimed1.
                sb.Append(" INSERT INTO Lanvoza_ClaimedCoupons(UserId,ClaimCode,DateClaimed) Values(@UserId").Append(i);
                sb.Append(", @ClaimCode").Append(i).Append(",@DateClaimed").Append(i).Append(");");
                dataHelper.Database.AddInParameter(dbCommand, "UserId" + i, DbType.Int32, coupon.UserId);
                dataHelper.Database.AddInParameter(dbCommand, "ClaimCode" + i, DbType.String, coupon.ClaimCode);
                // The claim date is taken from the clock as each parameter is added, in UTC, not
                // from the coupon object. Each coupon adds three parameters, and SQL Server
                // accepts at most 2100 per request, so more than 700 coupons in one call are
                // rejected.
                dataHelper.Database.AddInParameter(dbCommand, "DateClaimed" + i, DbType.DateTime, DateTime.UtcNow);
                i++;
            }
            dbCommand.CommandText = sb.ToString();
            if (dbTran != null)
            {
                // True when the batch reports at least one inserted row. The count is summed over
                // all INSERT statements, so two coupons normally report 2.
                return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) > 0;
            }
            return dataHelper.Database.ExecuteNonQuery(dbCommand) > 0;
        }

        /// <summary>
        /// 获得订单优惠记录列表
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>优惠记录列表</returns>
        public override IList<OrderDiscountInfo> GetOrderDiscounts(string orderId)
        {
            IList<OrderDiscountInfo> orderDiscounts = new List<OrderDiscountInfo>();
            // Reads all discount rows recorded for one order.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderDiscount WHERE OrderID = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                OrderDiscountInfo orderDiscount = null;
                while (reader.Read())
                {
                    // The entity is built from hard casts rather than DataMapper, so column types
                    // must match exactly: string, int, decimal, decimal. A NULL in any of these
                    // columns arrives as DBNull and the cast throws. DiscountType unboxes straight
                    // to OrderDiscountType, which works when the column arrives as the enum's
                    // underlying integer type.
                    orderDiscount = new OrderDiscountInfo((string)reader["OrderId"], (int)reader["DiscountId"], (string)reader["DiscountName"], (decimal)reader["Amount"], (decimal)reader["DiscountValue"], (OrderDiscountType)reader["DiscountType"]);
                    orderDiscounts.Add(orderDiscount);
                }
            }
            return orderDiscounts;
        }

        /// <summary>
        /// 向订单中添加订单项
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="lineItemInfos">订单项列表</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加成功的条数</returns>
        public override int AddLineItemToOrder(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran)
        {
            int affectedRows = 0;
            // A placeholder text again. @OrderId is added once outside the loop because every
            // INSERT in the batch shares it.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(" ");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            // i numbers the line items and restarts with each call. n numbers option values across
            // all items and is not reset per item, so names stay unique. For example, item 0 with
            // two values uses Lookup0 and Lookup1, and item 1 with one value uses Lookup2.
            int i = 0, n = 0;
            StringBuilder sb = new StringBuilder();
            // Declared once at the top of the batch. The variable is reused to hold each new line
            // item's identity before that item's values are inserted.
            sb.Append("DECLARE @ItemId BIGINT;");
            foreach (LineItemInfo item in lineItemInfos)
            {
                // One INSERT per line item, sharing @OrderId and taking its other fifteen values
                // from parameters suffixed with i, for example @ProductId0 and @SKU0 for the first
                // item.
                sb.Append("INSERT INTO Lanvoza_OrderItems(OrderId, ProductId, SKU, AuctionType, Quantity, ShipmentQuantity, CostPrice, ListPrice,")
                .Append("AdjustedPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription, ThumbnailsUrl, Remark, Weight, Points) VALUES( @OrderId,")
                    .Append("@ProductId").Append(i).Append(",@SKU").Append(i).Append(",@AuctionType").Append(i).Append(",@Quantity").Append(i)
                .Append(",@ShipmentQuantity").Append(i).Append(",@CostPrice").Append(i).Append(",@ListPrice").Append(i).Append(",@AdjustedPrice").Append(i)
                .Append(",@ItemListPrice").Append(i).Append(",@ItemAdjustedPrice").Append(i).Append(",@ItemDescription").Append(i).Append(",@ThumbnailsUrl")
                .Append(i).Append(",@Remark").Append(i).Append(",@Weight").Append(i).Append(",@Points").Append(i).Append(");");
                dataHelper.Database.AddInParameter(dbCommand, "ProductId" + i, DbType.Int32, item.ProductId);
                dataHelper.Database.AddInParameter(dbCommand, "SKU" + i, DbType.String, item.SKU);
                dataHelper.Database.AddInParameter(dbCommand, "AuctionType" + i, DbType.Int32, item.AuctionType);
                dataHelper.Database.AddInParameter(dbCommand, "Quantity" + i, DbType.Int32, item.Quantity);
                dataHelper.Database.AddInParameter(dbCommand, "ShipmentQuantity" + i, DbType.Int32, item.ShipmentQuantity);
                dataHelper.Database.AddInParameter(dbCommand, "CostPrice" + i, DbType.Currency, item.CostPrice);
                dataHelper.Database.AddInParameter(dbCommand, "ListPrice" + i, DbType.Currency, item.ListPrice);
                dataHelper.Database.AddInParameter(dbCommand, "AdjustedPrice" + i, DbType.Currency, item.AdjustedPrice);
                dataHelper.Database.AddInParameter(dbCommand, "ItemListPrice" + i, DbType.Currency, item.ItemListPrice);
                dataHelper.Database.AddInParameter(dbCommand, "ItemAdjustedPrice" + i, DbType.Currency, item.ItemAdjustedPrice);
                dataHelper.Database.AddInParameter(dbCommand, "ItemDescription" + i, DbType.String, item.ItemDescription);
                dataHelper.Database.AddInParameter(dbCommand, "ThumbnailsUrl" + i, DbType.String, item.ThumbnailsUrl);
                dataHelper.Database.AddInParameter(dbCommand, "Remark" + i, DbType.String, item.Remark);
                // Parameters bind by name, so the order they are added in does not need to match
                // the column order in the SQL text. The Weight placeholder receives
                // item.ItemWeight.
                dataHelper.Database.AddInParameter(dbCommand, "Points" + i, DbType.Int32, item.Points);
                dataHelper.Database.AddInParameter(dbCommand, "Weight" + i, DbType.Int32, item.ItemWeight);
                // Line items without option values skip both the identity capture and the value
                // inserts, and a null LookupListItems is treated like an empty one.
                if (item.LookupListItems != null && item.LookupListItems.Count > 0)
                {
                    // Reads @@IDENTITY directly after this item's INSERT so that the value rows
                    // inserted next carry this line item's new ItemId.
                    sb.Append("SELECT @ItemId = @@IDENTITY;");
                    foreach (OrderItemLookupListItemInfo itemValue in item.LookupListItems)
                    {
                        // Every value row points at @ItemId, which still holds the identity
                        // captured for the current line item.
                        sb.Append("INSERT INTO Lanvoza_OrderItemValues (ItemId,CLLItemId,ListDescription,ItemDescription,ImageUrl,CostPrice,ListPrice,AdjustedPrice,Weight)")
                          .Append(" VALUES(").Append("@ItemId").Append(",@CLLItemIdLookup").Append(n).Append(",@ListDescriptionLookup").Append(n).Append(",@ItemDescriptionLookup").Append(n)
                          .Append(",@ImageUrl").Append(n).Append(",@CostPriceLookup").Append(n)
                          .Append(",@ListPriceLookup").Append(n).Append(",@AdjustedPriceLookup").Append(n).Append(",@WeightLookup").Append(n).Append(");");
                        dataHelper.Database.AddInParameter(dbCommand, "CLLItemIdLookup" + n, DbType.Int32, itemValue.CLLItemId);
                        dataHelper.Database.AddInParameter(dbCommand, "ListDescriptionLookup" + n, DbType.String, itemValue.ListDescription);
                        dataHelper.Database.AddInParameter(dbCommand, "ImageUrl" + n, DbType.String, itemValue.ImageUrl);
                        dataHelper.Database.AddInParameter(dbCommand, "ItemDescriptionLookup" + n, DbType.String, itemValue.ItemDescription);
                        dataHelper.Database.AddInParameter(dbCommand, "CostPriceLookup" + n, DbType.Currency, itemValue.CostPrice);
                        dataHelper.Database.AddInParameter(dbCommand, "ListPriceLookup" + n, DbType.Currency, itemValue.ListPrice);
                        dataHelper.Database.AddInParameter(dbCommand, "AdjustedPriceLookup" + n, DbType.Currency, itemValue.AdjustedPrice);
                        dataHelper.Database.AddInParameter(dbCommand, "WeightLookup" + n, DbType.Int32, itemValue.Weight);
                        n++;
                    }
                }
                i++;
            }
            // Parameter count is 1 plus 15 per line item plus 8 per option value, which must stay
            // within SQL Server's 2100-parameter limit. Ten items with five values each need 1 +
            // 150 + 400 = 551.
            dbCommand.CommandText = sb.ToString();
            // The whole batch runs in one call, and the result is the total rows inserted across
            // all statements. Two items, the first with two values, give 2 item rows plus 2 value
            // rows, so 4.
            affectedRows += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
            return affectedRows;
        }

        /// <summary>
        /// 获得订单配送项列表
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>订单项列表</returns>
        public override IList<LineItemInfo> GetOrderLineItems(string orderId)
        {
            IList<LineItemInfo> lineItems = new List<LineItemInfo>();
            // Maps only the OrderItems rows. Their option values are not attached here, unlike
            // GetOrderInfo, which fills each item's LookupListItems.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderItems WHERE OrderID = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    lineItems.Add(DataMapper.PopupLineItem(reader));
                }
            }
            return lineItems;
        }

        /// <summary>
        /// 创建订单
        /// </summary>
        /// <param name="orderInfo">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>是否创建成功，为1是成功</returns>
        public override bool CreateOrder(OrderInfo orderInfo, DbTransaction dbTran)
        {
            // Creates the order header through sp_CreateOrder. Shipping, payment and coupon fields
            // are not sent here; SaveShippingInfo, SavePaymentInfo and SaveCouponInfo or
            // UpdateOrderInfo write them later.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_CreateOrder");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderInfo.OrderId);
            dataHelper.Database.AddInParameter(dbCommand, "OrderDate", DbType.DateTime, orderInfo.OrderDate);

            dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, orderInfo.EmailAddress);

            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, orderInfo.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "UserName", DbType.String, orderInfo.Username);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, orderInfo.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedDiscount", DbType.Currency, orderInfo.AdjustedDiscount);
            dataHelper.Database.AddInParameter(dbCommand, "IsManagerCreated", DbType.Boolean, orderInfo.IsManagerCreated);
            dataHelper.Database.AddInParameter(dbCommand, "OrderType", DbType.Int32, orderInfo.OrderType);
            dataHelper.Database.AddInParameter(dbCommand, "IsTemporary", DbType.Boolean, orderInfo.IsTemporary);
            dataHelper.Database.AddInParameter(dbCommand, "Weight", DbType.Int32, orderInfo.Weight);

            dataHelper.Database.AddInParameter(dbCommand, "ActivityName", DbType.String, orderInfo.ActivityName);
            dataHelper.Database.AddInParameter(dbCommand, "FeeFreeAmount", DbType.Currency, orderInfo.FeeFreeAmount);
            dataHelper.Database.AddInParameter(dbCommand, "EightFree", DbType.Boolean, orderInfo.EightFree);
            dataHelper.Database.AddInParameter(dbCommand, "ProcedureFeeFree", DbType.Boolean, orderInfo.ProcedureFeeFree);
            dataHelper.Database.AddInParameter(dbCommand, "OrderOptionFree", DbType.Boolean, orderInfo.OrderOptionFree);

            dataHelper.Database.AddInParameter(dbCommand, "DiscountName", DbType.String, orderInfo.DiscountName);
            dataHelper.Database.AddInParameter(dbCommand, "DiscountAmount", DbType.Currency, orderInfo.DiscountAmount);
            dataHelper.Database.AddInParameter(dbCommand, "DiscountValue", DbType.Currency, orderInfo.DiscountValue);
            // The enum travels as its integer value, so renumbering OrderDiscountType members
            // changes what is stored.
            dataHelper.Database.AddInParameter(dbCommand, "DiscountValueType", DbType.Int32, (int)orderInfo.DiscountValueType);

            dataHelper.Database.AddInParameter(dbCommand, "CostPrice", System.Data.DbType.Currency, orderInfo.CostPrice);

            // Amount is not read from a stored property but computed by GetAmount() at this
            // moment, so the saved total reflects the object's state when CreateOrder is called.
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, orderInfo.GetAmount());
            dataHelper.Database.AddInParameter(dbCommand, "OptionPrice", DbType.Currency, orderInfo.OptionPrice);
            // True only when exactly one row is reported. The DbTransaction is passed as given, so
            // the header commits or rolls back with the caller's other steps.
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
        }
        /// <summary>
        /// 提交订单，修改订单状态为未付款
        /// </summary>
        /// <param name="orderInfo">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>提交成功返回true，否则为false</returns>
        public override bool SubmitOrder(OrderInfo orderInfo, DbTransaction dbTran)
        {
            // Clears the temporary flag and writes a verification code and the remark in one
            // UPDATE. Unlike SetOrderOfficial, it requires exactly one matching order to return
            // true.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET IsTemporary = 0, VerifyCode = @VerifyCode, Remark = @Remark WHERE OrderId = @OrderId");
            // GenerateVerifyCode() runs once per submit, and its result is what is stored with the
            // order.
            dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, orderInfo.GenerateVerifyCode());

            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, orderInfo.Remark);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderInfo.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
        }

        /// <summary>
        /// 保存临时客户信息
        /// </summary>
        /// <param name="orderInfo">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        public override void SaveTemporaryCustomer(OrderInfo orderInfo, DbTransaction dbTran)
        {
            // Saves the order's customer and address fields as a temporary customer. Username is
            // passed as CustomerName. The row count is not returned.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spb_TemporaryCustomer_Save");
            dataHelper.Database.AddInParameter(dbCommand, "CustomerName", DbType.String, orderInfo.Username);
            dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, orderInfo.RegionId);
            dataHelper.Database.AddInParameter(dbCommand, "Address", DbType.String, orderInfo.Address);
            dataHelper.Database.AddInParameter(dbCommand, "ZipCode", DbType.String, orderInfo.ZipCode);
            dataHelper.Database.AddInParameter(dbCommand, "ShipTo", DbType.String, orderInfo.ShipTo);
            dataHelper.Database.AddInParameter(dbCommand, "TelPhone", DbType.String, orderInfo.TelPhone);
            dataHelper.Database.AddInParameter(dbCommand, "CellPhone", DbType.String, orderInfo.CellPhone);
            dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
        }

        /// <summary>
        /// 更新商品库存
        /// </summary>
        /// <param name="order">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        public override void UpdateStock(OrderInfo order, DbTransaction dbTran)
        {
            // A placeholder text; the real batch replaces it before execution.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("temp");
            StringBuilder strSql = new StringBuilder();
            // proNum and valNum are incremented before use, so parameter suffixes start at 1.
            // valNum runs across all line items so option parameter names never collide.
            int proNum = 0, valNum = 0;
            foreach (LineItemInfo item in order.LineItems)
            {
                proNum++;
                // Each line item reduces its product's stock by its ShipmentQuantity, not by
                // Quantity. For example, ShipmentQuantity 3 on product 12 subtracts 3 from product
                // 12's stock.
                strSql.Append("UPDATE Lanvoza_Products SET Stock = Stock - @ProductQuantity").Append(proNum).Append(" WHERE ProductId = @ProductId").Append(proNum).Append(";");
                dataHelper.Database.AddInParameter(dbCommand, "ProductQuantity" + proNum, DbType.Int32, item.ShipmentQuantity);
                dataHelper.Database.AddInParameter(dbCommand, "ProductId" + proNum, DbType.Int32, item.ProductId);
                // LookupListItems must be non-null here, though an empty list is fine, because it
                // is enumerated without the null check that AddLineItemToOrder performs.
                foreach (OrderItemLookupListItemInfo value in item.LookupListItems)
                {
                    valNum++;
                    strSql.Append("UPDATE Lanvoza_OptionItems SET Stock = Stock - @OptionQuantity").Append(valNum).Append(" WHERE CLLItemId = @CLLItemId").Append(valNum).Append(";");
                    // Each option value is reduced by the owning line item's ShipmentQuantity. A
                    // line item shipping 3 units with two values takes 3 off the product and 3 off
                    // each of the two option items.
                    dataHelper.Database.AddInParameter(dbCommand, "OptionQuantity" + valNum, DbType.Int32, item.ShipmentQuantity);
                    dataHelper.Database.AddInParameter(dbCommand, "CLLItemId" + valNum, DbType.Int32, value.CLLItemId);

                }
            }
            // With no line items the text stays empty, and SqlCommand refuses to execute an empty
            // command, so the order needs at least one line item.
            dbCommand.CommandText = strSql.ToString();
            dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);

        }

        /// <summary>
        /// 增加优惠券的使用记录
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="couponCode"></param>
        /// <param name="useDate"></param>
        /// <param name="dbTran"></param>
        public override bool AddCouponUseRecord(int userId, string couponCode, DateTime useDate, DbTransaction dbTran)
        {
            // Records one coupon use with a date supplied by the caller, whereas AddClaimedCoupun
            // stamps the current UTC time itself.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "INSERT INTO Lanvoza_ClaimedCoupons (UserId, ClaimCode, DateClaimed) VALUES(@UserId, @ClaimCode, @DateClaimed)");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "ClaimCode", DbType.String, couponCode);
            dataHelper.Database.AddInParameter(dbCommand, "DateClaimed", DbType.DateTime, useDate);
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
        }

        /// <summary>
        /// 删除一个订单项
        /// </summary>
        /// <param name="lineItemId">订单项Id</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>删除成功返回true，否则为false</returns>
        public override bool RemoveLineItem(long lineItemId, DbTransaction dbTran)
        {
            // Deletes the item's option values first and then the item itself, so no
            // OrderItemValues row is left pointing at a removed ItemId.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "DELETE FROM Lanvoza_OrderItemValues WHERE ItemId = @ItemId;DELETE FROM Lanvoza_OrderItems WHERE ItemId = @ItemId");
            dataHelper.Database.AddInParameter(dbCommand, "ItemId", DbType.Int64, lineItemId);
            // The count covers both statements. An item with two values reports 3, a bare item
            // reports 1, and an unknown id reports 0, which gives false.
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) >= 1;
        }

        /// <summary>
        /// 保存支付方式信息
        /// </summary>
        /// <param name="order">订单对象</param>
        public override bool SavePaymentInfo(OrderInfo order)
        {
            // Writes PayCharge and AdjustedPayCharge from their own properties, whereas
            // SavePaymentMethod writes AdjustedPayCharge into both columns. It takes no
            // transaction.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET PaymentGateway = @PaymentGateway, PaymentType = @PaymentType, CurrencyCode = @CurrencyCode, CurrencyName = @CurrencyName, PayCharge = @PayCharge, AdjustedPayCharge = @AdjustedPayCharge WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "PaymentGateway", DbType.String, order.PaymentGateway);
            dataHelper.Database.AddInParameter(dbCommand, "PaymentType", DbType.String, order.PaymentType);
            dataHelper.Database.AddInParameter(dbCommand, "CurrencyCode", DbType.String, order.CurrencyCode);
            dataHelper.Database.AddInParameter(dbCommand, "CurrencyName", DbType.String, order.CurrencyName);
            dataHelper.Database.AddInParameter(dbCommand, "PayCharge", DbType.Currency, order.PayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }

        /// <summary>
        /// 保存配送信息
        /// </summary>
        /// <param name="order">订单对象</param>
        public override bool SaveShippingInfo(OrderInfo order)
        {
            // Writes the full address, the shipping mode and both freight values, the weight and
            // the email address in a single UPDATE, keyed on OrderId.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET ShippingRegion = @ShippingRegion, Address = @Address, ZipCode = @ZipCode, ShipTo = @ShipTo, TelPhone = @TelPhone, CellPhone = @CellPhone,EmailAddress=@EmailAddress,ShippingModeId = @ShippingModeId, ModeName = @ModeName, RegionId = @RegionId, Freight = @Freight, AdjustedFreight = @AdjustedFreight, Weight = @Weight WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "ShippingRegion", DbType.String, order.ShippingRegion);
            dataHelper.Database.AddInParameter(dbCommand, "Address", DbType.String, order.Address);
            dataHelper.Database.AddInParameter(dbCommand, "ZipCode", DbType.String, order.ZipCode);
            dataHelper.Database.AddInParameter(dbCommand, "ShipTo", DbType.String, order.ShipTo);
            dataHelper.Database.AddInParameter(dbCommand, "TelPhone", DbType.String, order.TelPhone);
            dataHelper.Database.AddInParameter(dbCommand, "CellPhone", DbType.String, order.CellPhone);
            dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, order.EmailAddress);
            dataHelper.Database.AddInParameter(dbCommand, "ShippingModeId", DbType.Int32, order.ShippingModeId);
            dataHelper.Database.AddInParameter(dbCommand, "ModeName", DbType.String, order.ModeName);
            dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, order.RegionId);
            dataHelper.Database.AddInParameter(dbCommand, "Freight", DbType.Currency, order.Freight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "Weight", DbType.Int32, order.Weight);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }

        /// <summary>
        /// 更新一个订单项的数量
        /// </summary>
        /// <param name="lineItemId">订单项Id</param>
        /// <param name="quantity">购买数量</param>
        /// <param name="shipmentQuantity">发货数量</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>更新成功返回true，否则为false</returns>
        public override bool UpdateLineItemQuantity(long lineItemId, int quantity, int shipmentQuantity, string remark, DbTransaction dbTran)
        {
            // Changes only the line item row. Stock and the order totals are not recalculated
            // here; UpdateStock and UpdateOrderInfo handle those separately.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_OrderItems SET Quantity = @Quantity, ShipmentQuantity = @ShipmentQuantity,Remark=@Remark  WHERE ItemId = @ItemId");
            dataHelper.Database.AddInParameter(dbCommand, "Quantity", DbType.Int32, quantity);
            dataHelper.Database.AddInParameter(dbCommand, "ShipmentQuantity", DbType.Int32, shipmentQuantity);
            dataHelper.Database.AddInParameter(dbCommand, "Remark", DbType.String, remark);
            dataHelper.Database.AddInParameter(dbCommand, "ItemId", DbType.Int64, lineItemId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
        }

        /// <summary>
        /// 更新订单金额和赠品等统计信息
        /// </summary>
        /// <param name="order">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>更新成功返回true，否则为false</returns>
        public override bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran)
        {
            // Rewrites totals, activity, discount, coupon, payment-charge and freight columns
            // together. Any of these saved earlier by SaveCouponInfo, SaveShippingMethod or
            // SavePaymentMethod are overwritten with whatever this object currently holds.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET CostPrice = @CostPrice, Amount = @Amount, ActivityName = @ActivityName, FeeFreeAmount = @FeeFreeAmount, EightFree = @EightFree, ProcedureFeeFree = @ProcedureFeeFree, OrderOptionFree = @OrderOptionFree, DiscountName = @DiscountName, DiscountAmount = @DiscountAmount, DiscountValue = @DiscountValue, DiscountValueType = @DiscountValueType, CouponName = @CouponName, CouponCode = @CouponCode, CouponAmount = @CouponAmount, CouponValue = @CouponValue, PayCharge = @PayCharge, Weight = @Weight, AdjustedPayCharge = @AdjustedPayCharge, Freight = @Freight, AdjustedFreight = @AdjustedFreight WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "CostPrice", DbType.Currency, order.CostPrice);
            // As in CreateOrder, Amount comes from GetAmount() at call time, so line items, gifts
            // and discounts on the object must already be up to date.
            dataHelper.Database.AddInParameter(dbCommand, "Amount", DbType.Currency, order.GetAmount());
            dataHelper.Database.AddInParameter(dbCommand, "ActivityName", DbType.String, order.ActivityName);
            dataHelper.Database.AddInParameter(dbCommand, "FeeFreeAmount", DbType.Currency, order.FeeFreeAmount);
            dataHelper.Database.AddInParameter(dbCommand, "EightFree", DbType.Boolean, order.EightFree);
            dataHelper.Database.AddInParameter(dbCommand, "ProcedureFeeFree", DbType.Boolean, order.ProcedureFeeFree);
            dataHelper.Database.AddInParameter(dbCommand, "OrderOptionFree", DbType.Boolean, order.OrderOptionFree);

            dataHelper.Database.AddInParameter(dbCommand, "DiscountName", DbType.String, order.DiscountName);
            dataHelper.Database.AddInParameter(dbCommand, "DiscountAmount", DbType.Currency, order.DiscountAmount);
            dataHelper.Database.AddInParameter(dbCommand, "DiscountValue", DbType.Currency, order.DiscountValue);
            dataHelper.Database.AddInParameter(dbCommand, "DiscountValueType", DbType.Int32, (int)order.DiscountValueType);

            dataHelper.Database.AddInParameter(dbCommand, "CouponName", DbType.String, order.CouponName);
            dataHelper.Database.AddInParameter(dbCommand, "CouponCode", DbType.String, order.CouponCode);
            dataHelper.Database.AddInParameter(dbCommand, "CouponAmount", DbType.Currency, order.CouponAmount);
            dataHelper.Database.AddInParameter(dbCommand, "CouponValue", DbType.Currency, order.CouponValue);

            dataHelper.Database.AddInParameter(dbCommand, "PayCharge", DbType.Currency, order.PayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "Freight", DbType.Currency, order.Freight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);

            // OrderId is added before Weight, while the SQL text lists them the other way round.
            // Binding is by name, so the order does not matter.
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            dataHelper.Database.AddInParameter(dbCommand, "Weight", DbType.Int32, order.Weight);
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) == 1;
        }

        /// <summary>
        /// 根据订单Id获得一个订单对象
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns></returns>
        public override OrderInfo GetOrderInfo(string orderId)
        {
            OrderInfo order = null;
            // sp_GetOrderInfo returns five result sets in a fixed order: the order header,
            // options, gifts, all line-item option values, and the line items. The reader is
            // forward-only, so these reads must follow that same order.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_GetOrderInfo");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    order = DataMapper.PopupOrder(reader);
                }
                // NextResult moves to the options set whether or not the header row was found.
                reader.NextResult();
                while (reader.Read())
                {
                    order.OrderOptions.Add(DataMapper.PopupOrderOption(reader));
                }
                reader.NextResult();
                while (reader.Read())
                {
                    order.Gifts.Add(DataMapper.PopupOrderGift(reader));
                }
                reader.NextResult();
                // The option values are buffered in a list first because they arrive before the
                // line items they belong to.
                IList<OrderItemLookupListItemInfo> orderItemValues = new List<OrderItemLookupListItemInfo>();
                while (reader.Read())
                {
                    orderItemValues.Add(DataMapper.PopupOrderItemLookupListItem(reader));
                }
                reader.NextResult();
                LineItemInfo lineItem = null;
                while (reader.Read())
                {
                    lineItem = DataMapper.PopupLineItem(reader);
                    if (lineItem != null)
                    {
                        foreach (OrderItemLookupListItemInfo itemValue in orderItemValues)
                        {
                            // Each line item collects every buffered value whose ItemId equals its
                            // own. For example, a line item with ItemId 7 receives all values with
                            // ItemId 7. The (long) unboxing expects a bigint column, and every
                            // item scans the whole value list.
                            if (itemValue.ItemId == (long)reader["ItemId"])
                            {
                                lineItem.LookupListItems.Add(itemValue);
                            }
                        }
                    }
                    order.LineItems.Add(lineItem);
                }
            }
            return order;
        }

        /// <summary>
        /// 获取订单的所有卡密账号
        /// </summary>
        /// <param name="orderId">订单号</param>
        /// <returns></returns>
        public override IList<TakeCardRecordInfo> GetOrderCards(string orderId)
        {
            IList<TakeCardRecordInfo> cardRecords = new List<TakeCardRecordInfo>();
            // Finds card records through the order's line items: any TakeCardRecord whose ItemId
            // belongs to an OrderItems row of this order.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM  Lanvoza_TakeCardRecords WHERE ItemId IN (SELECT ItemId FROM Lanvoza_OrderItems WHERE OrderId = @OrderId)");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    cardRecords.Add(DataMapper.PopupCartRecord(reader));
                }
            }
            return cardRecords;
        }

        /// <summary>
        /// 删除一张订单
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>删除操作的状态码</returns>
        public override int DeleteOrder(string orderId)
        {
            // sp_OrderTemporary_Delete decides what can be deleted and reports the result in
            // Status. The integer is returned unchanged, so its meaning is whatever the procedure
            // assigns.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderTemporary_Delete");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(dbCommand);
            // The (int) unboxing throws if the procedure leaves Status NULL.
            return (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// 删除一张已付款订单
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns>删除操作的状态码</returns>
        public override int DeleteFormalOrder(string orderId)
        {
            // Same pattern as DeleteOrder, but it uses sp_Order_Delete and returns that
            // procedure's own status code.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_Order_Delete");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(dbCommand);
            return (int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }
        /// <summary>
        /// 获得退货订单明细
        /// </summary>
        /// <param name="orderId">退货订单Id</param>
        /// <returns></returns>
        public override RefundOrderInfo GetRefundOrderInfo(string orderId)
        {
            // The item ids are selected before the header. The reader is forward-only, so the code
            // collects the ids first and attaches them once the header row is read.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT ItemId FROM Lanvoza_RefundOrderItems WHERE OrderId = @OrderId; SELECT * FROM Lanvoza_RefundOrders WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            RefundOrderInfo order = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                ArrayList itemId = new ArrayList();
                while (reader.Read())
                {
                    // Values are stored as the boxed objects the reader returns, so readers of
                    // RefundOrderItems get whatever type the ItemId column has, typically long for
                    // bigint.
                    itemId.Add(reader["ItemId"]);
                }
                reader.NextResult();
                // If no refund order exists, this returns null and the collected ids are
                // discarded.
                if (reader.Read())
                {
                    order = DataMapper.PopupRefundOrder(reader);
                    order.RefundOrderItems = itemId;
                }

            }
            return order;
        }
        /// <summary>
        /// 获得退货订单的明细
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public override DataSet GetRefundOrderItemsInfo(string orderId)
        {
            StringBuilder sqlStr = new StringBuilder();
            // Tables[0] holds the order's line items that appear in Lanvoza_RefundOrderItems, and
            // Tables[1] holds the option values of those refunded items.
            sqlStr.Append(" SELECT OI.* FROM Lanvoza_RefundOrderItems RO JOIN Lanvoza_OrderItems OI ON RO.ItemId = OI.ItemId");
            sqlStr.Append(" WHERE OI.OrderId = @OrderId;");
            sqlStr.Append("SELECT IV.* FROM Lanvoza_OrderItemValues IV INNER Join Lanvoza_RefundOrderItems RO On RO.ItemId =IV.ItemId");
            sqlStr.Append(" WHERE IV.ItemId IN (SELECT ItemId FROM Lanvoza_OrderItems WHERE OrderId = @OrderId)");
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(sqlStr.ToString());
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);

            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            DataColumn col1 = ds.Tables[0].Columns["ItemId"];
            DataColumn col2 = ds.Tables[1].Columns["ItemId"];
            // This DataRelation constructor creates constraints, so every ItemId in Tables[0] must
            // be unique and every row of Tables[1] must have a parent there; otherwise
            // Relations.Add throws.
            DataRelation dr = new DataRelation("LookupListItems", col1, col2);
            ds.Relations.Add(dr);//把订单项和规格添加到DataSet,传订单详细信息的时候可以只传一组数据
            return ds;
        }
        /// <summary>
        /// 根据订单Id获得订单状态改变历史记录
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns></returns>
        public override DataTable GetOrderStatusChanges(string orderId)
        {
            // No ORDER BY, so history rows come back in the order SQL Server returns them. Callers
            // that need them by time must sort them.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderStatusChanges WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            DataTable dt = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                dt = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;
        }

        /// <summary>
        /// 根据订单Id获得订单操作记录
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns></returns>
        public override DataTable GetOrderActionHistorys(string orderId)
        {
            // As with the status changes, the whole reader is converted before disposal and no
            // order is imposed.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OrderActionHistorys WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            DataTable dt = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                dt = dataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;

        }

        /// <summary>
        /// 修改订单状态，自动添加一条订单操作历史记录
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="status">订单目标状态</param>
        /// <param name="dbTran">事务对象</param>
        public override bool ChangeOrderStatus(string orderId, OrderStatus status, DbTransaction dbTran)
        {
            // Appends a history row and does not update Lanvoza_Orders. GetCurrentOrderStatu reads
            // the newest row back as the current status.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "INSERT INTO Lanvoza_OrderStatusChanges(OrderId, StatusCode, StatusMessage,  StatusDate) VALUES(@OrderId, @StatusCode, @StatusMessage, @StatusDate)");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            // The status is stored as the enum member's name text, not its number, so renaming a
            // member stops it from matching codes already stored.
            dataHelper.Database.AddInParameter(dbCommand, "StatusCode", DbType.String, status.ToString());
            dataHelper.Database.AddInParameter(dbCommand, "StatusMessage", DbType.String, string.Empty);
            dataHelper.Database.AddInParameter(dbCommand, "StatusDate", DbType.DateTime, DateTime.UtcNow);
            // The timestamp is the server clock in UTC, and the message is left empty.
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) > 0;
        }
        /// <summary>
        /// 获取当前订单状态
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <returns></returns>
        public override string GetCurrentOrderStatu(string orderId)
        {
            // The row with the highest JournalNumber is taken as the current status.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OrderId = @OrderId ORDER BY JournalNumber DESC");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            // ExecuteScalar returns null when the order has no history, which maps to
            // string.Empty. A NULL StatusCode comes back as DBNull, not null, and the string cast
            // would throw.
            object o = dataHelper.Database.ExecuteScalar(dbCommand);
            if (o != null)
            {
                return (string)o;
            }
            return string.Empty;

        }

        /// <summary>
        /// 保存送货方式
        /// </summary>
        /// <param name="order"></param>
        public override bool SaveShippingMethod(OrderInfo order)
        {
            // A null order returns false before any command is built.
            if (order == null)
            {
                return false;
            }
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "Update  Lanvoza_Orders Set ShippingModeId =@ShippingModeId, ModeName =@ModeName, Freight = @Freight, AdjustedFreight =@AdjustedFreight Where OrderId=@OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "ShippingModeId", System.Data.DbType.Int32, order.ShippingModeId);
            dataHelper.Database.AddInParameter(dbCommand, "ModeName", System.Data.DbType.String, order.ModeName);
            // Both freight columns receive AdjustedFreight. For example, an object with Freight 10
            // and AdjustedFreight 8 stores 8 in each.
            dataHelper.Database.AddInParameter(dbCommand, "Freight", System.Data.DbType.Currency, order.AdjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", System.Data.DbType.Currency, order.AdjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", System.Data.DbType.String, order.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }
        /// <summary>
        /// 保存支付方式
        /// </summary>
        /// <param name="order"></param>
        public override bool SavePaymentMethod(OrderInfo order)
        {
            // A null order returns false without touching the database.
            if (order == null)
            {
                return false;
            }
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "Update  Lanvoza_Orders Set PaymentGateway =@PaymentGateway, PaymentType =@PaymentType,CurrencyCode =@CurrencyCode,CurrencyName=@CurrencyName, PayCharge = @PayCharge, AdjustedPayCharge=@AdjustedPayCharge Where OrderId=@OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "PaymentGateway", System.Data.DbType.String, order.PaymentGateway);
            dataHelper.Database.AddInParameter(dbCommand, "PaymentType", System.Data.DbType.String, order.PaymentType);
            dataHelper.Database.AddInParameter(dbCommand, "CurrencyCode", System.Data.DbType.String, order.CurrencyCode);
            dataHelper.Database.AddInParameter(dbCommand, "CurrencyName", System.Data.DbType.String, order.CurrencyName);
            // Both charge columns receive AdjustedPayCharge, the same pattern as
            // SaveShippingMethod uses for freight.
            dataHelper.Database.AddInParameter(dbCommand, "PayCharge", System.Data.DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPayCharge", System.Data.DbType.Currency, order.AdjustedPayCharge);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", System.Data.DbType.String, order.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }

        /// <summary>
        /// 保存收货地址
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="shippingAddress"></param>
        /// <param name="shippingRegion"></param>
        /// <param name="adjustedFreight"></param>
        public override bool SaveShippingAddress(string orderId, ShippingAddressInfo shippingAddress, string shippingRegion, decimal adjustedFreight)
        {
            // A null address returns false. The freight passed in is written to both freight
            // columns, matching SaveShippingMethod.
            if (shippingAddress == null)
            {
                return false;
            }
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "UPDATE Lanvoza_Orders SET RegionId = @RegionId, ShippingRegion = @ShippingRegion, Address = @Address, ZipCode = @ZipCode,ShipTo = @ShipTo, TelPhone = @TelPhone, CellPhone = @CellPhone, EmailAddress = @EmailAddress, Freight = @Freight, AdjustedFreight = @AdjustedFreight WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.String, shippingAddress.RegionId);
            dataHelper.Database.AddInParameter(dbCommand, "ShippingRegion", DbType.String, shippingRegion);
            dataHelper.Database.AddInParameter(dbCommand, "Address", DbType.String, shippingAddress.Address);
            dataHelper.Database.AddInParameter(dbCommand, "ZipCode", DbType.String, shippingAddress.Zipcode);
            dataHelper.Database.AddInParameter(dbCommand, "ShipTo", DbType.String, shippingAddress.ShipTo);
            dataHelper.Database.AddInParameter(dbCommand, "TelPhone", DbType.String, shippingAddress.TelPhone);
            dataHelper.Database.AddInParameter(dbCommand, "CellPhone", DbType.String, shippingAddress.CellPhone);
            dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, shippingAddress.EmailAddress);
            dataHelper.Database.AddInParameter(dbCommand, "Freight", DbType.Currency, adjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedFreight", DbType.Currency, adjustedFreight);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }
        /// <summary>
        /// 保存优惠券
        /// </summary>
        /// <param name="order"></param>
        public override bool SaveCouponInfo(OrderInfo order)
        {
            // There is no null guard here: a null order throws at the first property access. It
            // writes only the four coupon columns and takes no transaction.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "Update Lanvoza_Orders Set CouponName=@CouponName,CouponCode=@CouponCode,CouponAmount =@CouponAmount,CouponValue=@CouponValue Where OrderId=@OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "CouponName", DbType.String, order.CouponName);
            dataHelper.Database.AddInParameter(dbCommand, "CouponCode", DbType.String, order.CouponCode);
            dataHelper.Database.AddInParameter(dbCommand, "CouponAmount", DbType.Currency, order.CouponAmount);
            dataHelper.Database.AddInParameter(dbCommand, "CouponValue", DbType.Currency, order.CouponValue);
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            return dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }

        /// <summary>
        /// 根据优惠券编码返回一个优惠券对象
        /// </summary>
        /// <param name="claimCode"></param>
        /// <returns></returns>
        public override CouponInfo GetCoupon(string claimCode)
        {
            CouponInfo coupon = null;
            // The current UTC time is passed along with the code. The first row returned is
            // mapped, and null comes back when the procedure returns none.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_Coupons_Get");
            dataHelper.Database.AddInParameter(dbCommand, "ClaimCode", DbType.String, claimCode);
            dataHelper.Database.AddInParameter(dbCommand, "DateTime", DbType.DateTime, DateTime.UtcNow);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    coupon = DataMapper.PopupCoupon(reader);
                }
            }
            return coupon;
        }


        /// <summary>
        /// 向订单中添加赠品
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="gift">赠品对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加成功返回true，否则为false</returns>
        public override bool AddGift(string orderId, OrderGiftInfo gift, DbTransaction dbTran)
        {

            // Unlike AddGiftToOrder, this inserts one gift with its Weight using plain SQL, and
            // any positive row count counts as success.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderGifts(OrderId,GiftId,GiftName,CostPrice,AdjustedPrice, Weight) VALUES(@OrderId,@GiftId,@GiftName,@CostPrice,@AdjustedPrice, @Weight)");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddInParameter(dbCommand, "GiftId", DbType.Int32, gift.GiftId);
            dataHelper.Database.AddInParameter(dbCommand, "GiftName", DbType.String, gift.GiftName);
            dataHelper.Database.AddInParameter(dbCommand, "CostPrice", DbType.Currency, gift.CostPrice);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPrice", DbType.Currency, gift.AdjustedPrice);
            dataHelper.Database.AddInParameter(dbCommand, "Weight", DbType.Int32, gift.Weight);
            return dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) > 0;
        }

        /// <summary>
        /// 向订单中添加选项
        /// </summary>
        /// <param name="order">订单对象</param>
        /// <param name="dbTran">事务对象</param>
        /// <returns>添加成功的条数</returns>
        public override int SaveOptions(OrderInfo order, DbTransaction dbTran)
        {
            int affectedRows = 0;
            // Declares the parameters once without values and then sets new values for each
            // option. The command is reused without clearing, and every option sends all seven
            // fields, including empty text and negative prices.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_OrderOptionItem_Add");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, order.OrderId);
            dataHelper.Database.AddInParameter(dbCommand, "LookupListId", DbType.Int32);
            dataHelper.Database.AddInParameter(dbCommand, "LookupItemId", DbType.Int32);
            dataHelper.Database.AddInParameter(dbCommand, "ListDescription", DbType.String);
            dataHelper.Database.AddInParameter(dbCommand, "ItemDescription", DbType.String);
            dataHelper.Database.AddInParameter(dbCommand, "AdjustedPrice", DbType.Currency);
            dataHelper.Database.AddInParameter(dbCommand, "CustomerTitle", DbType.String);
            dataHelper.Database.AddInParameter(dbCommand, "CustomerDescription", DbType.String);
            foreach (OrderOptionInfo orderOption in order.OrderOptions)
            {
                dataHelper.Database.SetParameterValue(dbCommand, "LookupListId", orderOption.LookupListId);
                dataHelper.Database.SetParameterValue(dbCommand, "LookupItemId", orderOption.LookupItemId);
                dataHelper.Database.SetParameterValue(dbCommand, "ListDescription", orderOption.ListDescription);
                dataHelper.Database.SetParameterValue(dbCommand, "ItemDescription", orderOption.ItemDescription);
                dataHelper.Database.SetParameterValue(dbCommand, "AdjustedPrice", orderOption.AdjustedPrice);
                dataHelper.Database.SetParameterValue(dbCommand, "CustomerTitle", orderOption.CustomerTitle);
                dataHelper.Database.SetParameterValue(dbCommand, "CustomerDescription", orderOption.CustomerDescription);
                // Rows are added to whatever options the order already has; RemoveOrderOption is
                // the call that clears them.
                affectedRows += dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
            }

            // After the options, the order's OptionPrice is written in the same transaction. Its
            // row count is added to the total, so two options plus the order row give 3.
            DbCommand optionPriceCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET OptionPrice = @OptionPrice WHERE OrderId = @OrderId");
            dataHelper.Database.AddInParameter(optionPriceCommand, "OptionPrice", DbType.Currency, order.OptionPrice);
            dataHelper.Database.AddInParameter(optionPriceCommand, "OrderId", DbType.String, order.OrderId);
            affectedRows += dataHelper.Database.ExecuteNonQuery(optionPriceCommand, dbTran);

            return affectedRows;
        }

        /// <summary>
        /// 设置订单为正式订单
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public override bool SetOrderOfficial(string orderId)
        {
            // Clears the temporary flag without writing a verification code, and returns true when
            // any row matched. SubmitOrder requires exactly one.
            DbCommand dbcommand = dataHelper.Database.GetSqlStringCommand("Update Lanvoza_Orders Set IsTemporary=0 Where OrderId =@OrderId");
            dataHelper.Database.AddInParameter(dbcommand, "OrderId", DbType.String, orderId);
            return dataHelper.Database.ExecuteNonQuery(dbcommand) > 0;
        }

        /// <summary>
        /// 删除订单赠品
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="giftId">赠品Id</param>
        public override bool RemoveOrderGift(string orderId, int giftId, DbTransaction dbTran)
        {
            // Deletes every row for this order and gift pair, so duplicate gift rows are removed
            // together.
            DbCommand dbcommand = dataHelper.Database.GetSqlStringCommand("DELETE FROM  Lanvoza_OrderGifts  Where OrderId =@OrderId AND GiftId=@GiftId");
            dataHelper.Database.AddInParameter(dbcommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.AddInParameter(dbcommand, "GiftId", DbType.Int32, giftId);
            return dataHelper.Database.ExecuteNonQuery(dbcommand, dbTran) > 0;
        }

        /// <summary>
        /// 删除订单自选项
        /// </summary>
        /// <param name="orderId">订单Id</param>
        public override void RemoveOrderOption(string orderId, DbTransaction dbTran)
        {
            // Removes all of the order's options and resets OptionPrice to 0 in one batch, undoing
            // what SaveOptions writes. No result is returned.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "DELETE FROM  Lanvoza_OrderOptions  Where OrderId =@OrderId; Update Lanvoza_Orders Set OptionPrice = 0  Where OrderId =@OrderId");
            dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, orderId);
            dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran);
        }
        /// <summary>
        /// 根据支付方式Id获得支付方式及其支持的币种
        /// </summary>
        /// <param name="modeId">支付方式Id</param>
        /// <returns>支付方式对象</returns>
        public override PaymentModeInfo GetPaymentMode(int modeId)
        {
            PaymentModeInfo payment = null;
            // The first statement returns the mode, and the second returns the currency codes it
            // supports.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT * FROM Lanvoza_PaymentModes WHERE ModeId = @ModeId;SELECT Code FROM Lanvoza_PaymentCurrencys WHERE ModeId = @ModeId");
            dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, modeId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    payment = DataMapper.PopupPayment(reader);
                }
                // NextResult is true when the currency set exists even if it holds no rows, in
                // which case SupportedCurrencys stays as PopupPayment left it.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        // GetString(0) requires the Code column to be a non-null string, since a
                        // NULL makes it throw.
                        payment.SupportedCurrencys.Add(reader.GetString(0));
                    }
                }
            }
            return payment;
        }

        /// <summary>
        /// 根据网关获得支付方式及其支持的币种
        /// </summary>
        /// <param name="gateway"></param>
        /// <returns></returns>
        public override PaymentModeInfo GetPaymentMode(string gateway)
        {
            PaymentModeInfo payment = null;
            // The currency table is keyed by ModeId, so the second statement looks up the mode's
            // id by gateway in a subquery.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(
                "SELECT top 1 * FROM Lanvoza_PaymentModes WHERE Gateway = @Gateway;SELECT Code FROM Lanvoza_PaymentCurrencys WHERE ModeId = (SELECT top 1 ModeId FROM Lanvoza_PaymentModes WHERE Gateway = @Gateway)");
            dataHelper.Database.AddInParameter(dbCommand, "Gateway", DbType.String, gateway);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    payment = DataMapper.PopupPayment(reader);
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        payment.SupportedCurrencys.Add(reader.GetString(0));
                    }
                }
            }
            return payment;
        }

        /// <summary>
        /// 根据送货方式Id获得送货方式类型
        /// </summary>
        /// <param name="modeId">送货方式Id</param>
        /// <returns>送货方式对象</returns>
        public override ShippingModeInfo GetShippingMode(int modeId, bool includeDetail)
        {
            ShippingModeInfo shipping = null;
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_ShippingMode_Get");
            dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, modeId);
            // The same flag goes to the procedure and controls how many result sets are read here,
            // so the two must agree. With false, only the mode row is read.
            dataHelper.Database.AddInParameter(dbCommand, "IncludeDetail", DbType.Boolean, includeDetail);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    shipping = DataMapper.PopupShippingMode(reader);
                }
                if (includeDetail)
                {
                    reader.NextResult();
                    while (reader.Read())
                    {
                        // The second result set holds the mode's groups, which are added in the
                        // order returned.
                        shipping.ModeGroup.Add(DataMapper.PopupShippingModeGroup(reader));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        foreach (ShippingModeGroupInfo group in shipping.ModeGroup)
                        {
                            // Each region row is added to every loaded group whose GroupId equals
                            // its own. Region rows for groups that were not loaded are dropped.
                            // The (int) unboxing requires an int column.
                            if (group.GroupId == (int)reader["GroupId"])
                            {
                                group.ModeRegions.Add(DataMapper.PopupShippingRegion(reader));
                            }
                        }
                    }
                }
            }
            return shipping;
        }

        /// <summary>
        /// 根据地区Id获得一个地区对象
        /// </summary>
        /// <param name="regionId">地区Id</param>
        /// <returns>地区对象</returns>
        public override RegionsInfo GetRegionsInfo(int regionId)
        {
            RegionsInfo regionsInfo = null;
            // Returns the region with that id, or null when none exists.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE RegionId=@RegionId");
            dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, regionId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    regionsInfo = DataMapper.PopupRegion(reader);
                }
            }
            return regionsInfo;
        }
    }
}
