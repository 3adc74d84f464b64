/*
 * Defines the abstract data-access contract for sales management: currencies, payment modes,
 * regions, shipping areas and modes, sales and user statistics, express templates and shippers. It
 * also supplies the static helpers that turn one database row into an entity. A static constructor
 * reads the application configuration and looks up the provider entry keyed by
 * SalesManagementProviderName. It builds that entry through DataProviders.CreateInstance and
 * stores the result in a single read-only field, which Instance returns on every call. Each
 * Populate/Popup helper reads named columns from the current row of an IDataRecord, unboxing
 * required columns directly and assigning optional ones only when they are not DBNull. Because the
 * helpers are static members of this type, calling any of them triggers the static constructor
 * first, so the configuration must load even in code that only maps rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 销售统计的数据访问抽象类
	/// </summary>
    public abstract class SalesManagementProvider
	{
        /// <summary>
        /// This is the key used to index the configuration's Providers collection in the static
        /// constructor. As a const, its value is copied into every assembly that references it, so
        /// changing it here also means rebuilding those assemblies.
        /// </summary>
        public const string SalesManagementProviderName = "SalesManagementProvider";

        /// <summary>
        /// 获取默认访问实例
        /// </summary>
        /// <returns></returns>
        public static SalesManagementProvider Instance()
        {
            // The field is set once during type initialization, so every call returns the same
            // object. It is null whenever the configured type does not derive from
            // SalesManagementProvider, because the constructor converts with as rather than with a
            // cast.
            return _defaultInstance;
        }

		/// <summary>
        /// 从数据库中查询某币种的详细信息
		/// </summary>
		/// <param name="code">币种编码，比如“RMB”</param>
		/// <returns>CurrencyInfo实体</returns>
		public abstract CurrencyInfo GetCurrency(string code);

		/// <summary>
		/// 从数据库中查询所有币种的详细信息
		/// </summary>
		/// <returns>IList{CurrencyInfo}</returns>
		public abstract IList<CurrencyInfo> GetCurrencys();

		/// <summary>
		/// 创建、修改或者是删除一个币种
		/// </summary>
		/// <param name="currency">币种实体</param>
        /// <param name="action">要执行的动作类型</param>
		/// <returns>CurrencyActionStatus</returns>
        public abstract CurrencyActionStatus CreateUpdateDeleteCurrency(CurrencyInfo currency, DataProviderAction action);

		/// <summary>
		/// 从数据库中删除币种
		/// </summary>
		/// <param name="code">币种编码</param>
		/// <returns>1-成功；0-数据库错误</returns>
		public abstract int DeleteCurrency(IList<string> code);

        /// <summary>
        /// 将支付方式进行排序
        /// </summary>
        /// <param name="modeId">支付方式ID</param>
        /// <param name="action">排序的类型</param>
        public abstract void SortPaymentMode(int modeId, SortAction action);

        /// <summary>
        /// 创建、修改或者删除指定的支付方式
        /// </summary>
        /// <param name="paymentMode">支付方式实体</param>
        /// <param name="action">执行的动作</param>
        /// <returns>PaymentModeActionStatus</returns>
        public abstract PaymentModeActionStatus CreateUpdateDeletePaymentMode(PaymentModeInfo paymentMode, DataProviderAction action);

        /// <summary>
        /// 根据支付方式ID获取支付方式详细信息
        /// </summary>
        /// <param name="modeId">支付方式ID</param>
        public abstract PaymentModeInfo GetPaymentMode(int modeId);

        /// <summary>
        /// 根据支付网关获取支付方式详细信息
        /// </summary>
        /// <param name="gateway">支付方式</param>
        public abstract PaymentModeInfo GetPaymentMode(string gateway);

        /// <summary>
        /// 某个支持支付的配送方式下可用的支付方式
        /// </summary>
        /// <param name="shippingModeId">支持支付的配送方式ID，如果为null则返回所有支付方式</param>
        /// <returns>IList{PaymentModeInfo}</returns>
        public abstract IList<PaymentModeInfo> GetPaymentModes(int? shippingModeId);

        /// <summary>
        /// 根据省市地区的名称获取地区ID
        /// </summary>
        /// <param name="area">编号</param>
        /// <param name="city">编号</param>
        /// <param name="prov">编号</param>
        /// <returns>地区ID</returns>
        public abstract int GetRegionId(string area, string city, string prov);

        /// <summary>
        /// 从数据库中查询订制了配送方式的地区名称
        /// </summary>
        /// <param name="regionId">地区编号</param>
        /// <returns>地区名称</returns>
        public abstract RegionInfo GetRegion(int regionId);

        /// <summary>
        /// 创建、修改或删除指定的籍贯信息
        /// </summary>
        /// <param name="regionsInfo">实体</param>
        /// <param name="action">执行的动作</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public abstract bool CreateUpdateDeleteRegion(RegionInfo regionsInfo, DataProviderAction action);

        /// <summary>
        /// 根据父地区ID获取其子地区列表
        /// </summary>
        /// <param name="parentId">父地区ID</param>
        /// <param name="pagin">PagingInfo 分页实体</param>
        public abstract DbQueryResult GetSubRegions(int parentId, Pagination pagin);

        /// <summary>
        /// 判断物流地址中是否存在指定的地区子节点
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="regionId">地区Id</param>
        /// <returns></returns>
        public abstract bool ShippingAddressRegionExitis(int userId, int regionId);

        /// <summary>
        /// 从数据库中分页查询当前最大深度的地区集合
        /// </summary>
        /// <param name="pagin">PagingInfo</param>
        /// <returns>DbQueryResult</returns>
        public abstract DbQueryResult GetMainRegions(Pagination pagin);
        
        /// <summary>
        /// 将地区进行排序
        /// </summary>
        /// <param name="regionId">地区ID</param>
        /// <param name="action">排序的类型</param>
        public abstract void UpdateRegionsDisplaySequence(int regionId, SortAction action);

        /// <summary>
        /// 从数据库中删除指定的地区,只允许删除没有子节点的记录
        /// </summary>
        /// <param name="regionsId">地区ID</param>
        /// <returns>成功则返回1，其它数据为0</returns>
		public abstract int DeleteRegions(IList<int> regionsId);

        /// <summary>
        /// 获取指定父地区Id下级的全部地区
        /// </summary>
        /// <param name="parentId">父地区Id</param>
        /// <returns>RegionInfo集合</returns>
        public abstract IList<RegionInfo> GetRegions(int? parentId);

        /// <summary>
        /// 获取地区信息的最大深度
        /// </summary>
        public abstract int GetMaxRegionLevel();

        /// <summary>
        /// 返回指定支付方式下可用的配送方式
        /// </summary>
        /// <param name="paymentGateway">支付方式，为null时返回不支持货到付款的配送方式</param>
        public abstract IList<ShippingModeInfo> GetShippingModes(string paymentGateway);

        /// <summary>
        /// 添加配送区域
        /// </summary>
        /// <param name="name">配送区域Name</param>
        /// <returns>成功则返回true，失败则返回false</returns>
        public abstract bool AddArea(string name);

        /// <summary>
        /// 获取配送区域
        /// </summary>
        /// <returns>返回Area集合</returns> 
        public abstract IList<ShippingAreaInfo> GetShippingAreas();

        /// <summary>
        /// 删除指定的配送区域
        /// </summary>
        /// <param name="areaId">指定的配送区域ID</param>
        /// <returns>成功则返回true，失败则返回false</returns>
        public abstract bool DeleteShippingAreas(int areaId);

        /// <summary>
        /// 更新指定的配送区域的名称
        /// </summary>
        /// <param name="area">修改名称后的配送区域</param>
        /// <returns>成功则返回true，失败则返回false</returns>
        public abstract bool UpdateShippingArea(ShippingAreaInfo area);

        /// <summary>
        /// 获取指定的配送区域的详细信息
        /// </summary>
        /// <param name="areaId">指定的配送区域ID</param>
        /// <returns>ShippingAreaInfo</returns>
        public abstract ShippingAreaInfo GetShippingArea(int areaId);

        /// <summary>
        /// 查询所有的地区信息
        /// </summary>
        /// <returns>DataTable</returns>
        public abstract DataTable GetRegions();

        /// <summary>
        /// 查询有配送方式的地区信息
        /// </summary>
        /// <returns>DataSet</returns>
        public abstract DataSet GetAreaRegion();

        /// <summary>
        /// 创建配送方式，其中包含的配送方式组，配送地区，支持的支付方式都要创建
        /// </summary>
        /// <param name="shippingMode">ShippingModeInfo</param>
        /// <returns>创建成功返回true，否则返回false</returns>
        public abstract bool CreateShippingMode(ShippingModeInfo shippingMode);

        /// <summary>
        /// 删除指定的配送方式
        /// </summary>
        /// <param name="modeId">配送方式Id</param>
        /// <returns>删除成功返回true，否则返回false</returns>
        public abstract bool DeleteShippingMode(int modeId);

        /// <summary>
        /// 编辑配送方式
        /// </summary>
        /// <param name="shippingMode">ShippingModeInfo</param>
        /// <returns>编辑成功返回true，否则返回false</returns>
        public abstract bool UpdateShippingMode(ShippingModeInfo shippingMode);

        /// <summary>
        /// 将配送方式进行排序
        /// </summary>
        /// <param name="modeId">配送方式ID</param>
        /// <param name="action">排序的类型</param>
        public abstract void UpdateShippingModeSequence(int modeId, SortAction action);

        /// <summary>
        /// 获取指定配送方式的详细信息
        /// </summary>
        /// <param name="modeId">配送方式Id</param>
        /// <param name="includeDetail">如果是true则包含配送地区和配送方式组的信息</param>
        /// <returns>ShippingModeInfo</returns>
        public abstract ShippingModeInfo GetShippingMode(int modeId, bool includeDetail);

        /// <summary>
        /// 查询商品销售统计
        /// </summary>
        /// <param name="productSale">销售查询实体</param>
        /// <param name="totalProductSales">统计满足条件的商品数</param>
        /// <returns></returns>
        public abstract DataTable GetProductSales(SaleStatisticsQuery productSale, out int totalProductSales);

        /// <summary>
        /// 查询商品销售统计
        /// </summary>
        /// <param name="productSale">商品销售查询实体</param>
        /// <param name="totalProductSales">统计满足条件的商品数</param>
        /// <returns></returns>
        public abstract DataTable GetProductSalesNoPage(SaleStatisticsQuery productSale, out int totalProductSales);

        /// <summary>
        /// 获取用户统计
        /// </summary>
        /// <param name="page"></param>
        /// <param name="totalProductSaleVisits">统计满足条件的记录数</param>
        public abstract IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalProductSaleVisits);

        /// <summary>
        /// 获取用户订单查看和经费统计
        /// </summary>
        /// <param name="userOrder">用户订单查询实体</param>
        /// <returns></returns>
        public abstract OrderStatisticsInfo GetUserOrders(UserOrderQuery userOrder);

        /// <summary>
        /// 获取用户订单查看和经费统计
        /// </summary>
        /// <param name="userOrder">用户订单查询实体</param>
        /// <returns></returns>
        public abstract OrderStatisticsInfo GetUserOrdersNoPage(UserOrderQuery userOrder);

        /// <summary>
        /// 获取统计信息
        /// </summary>
        /// <returns></returns>
        public abstract StatisticsInfo GetStatistics();

        /// <summary>
        /// 获取日期销售统计
        /// </summary>
        /// <param name="days">天数</param>
        /// <returns>订单日期集合</returns>
        public abstract IList<OrderPriceStatisticsForChartInfo> GetOrderPriceStatisticsOfSevenDays(int days);

        /// <summary>
        /// 获取客户统计
        /// </summary>
        /// <param name="query">客户统计查询实体</param>
        /// <param name="totalProductSales">客户统计满足条件的客户数</param>
        /// <returns></returns>
        public abstract DataTable GetMemberStatistics(SaleStatisticsQuery query, out int totalProductSales);

        /// <summary>
        /// 获取客户统计
        /// </summary>
        /// <param name="query">客户统计查询实体</param>
        /// <param name="totalProductSales">客户统计满足条件的客户数</param>
        /// <returns></returns>
        public abstract DataTable GetMemberStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales);

        /// <summary>
        /// 商品访问和购买统计
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <param name="totalProductSales">满足条件的记录数</param>
        /// <returns></returns>
        public abstract DataTable GetProductVisitAndBuyStatistics(SaleStatisticsQuery query, out int totalProductSales);

        /// <summary>
        /// 商品访问和购买统计
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <param name="totalProductSales">满足条件的记录数</param>
        /// <returns></returns>
        public abstract DataTable GetProductVisitAndBuyStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales);

        /// <summary>
        /// 商品销售统计
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public abstract DbQueryResult GetSaleOrderLineItemsStatistics(SaleStatisticsQuery query);

        /// <summary>
        /// 商品销售统计
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public abstract DbQueryResult GetSaleOrderLineItemsStatisticsNoPage(SaleStatisticsQuery query);

        /// <summary>
        /// 销售目标分析统计
        /// </summary>
        /// <returns></returns>
        public abstract DbQueryResult SaleTargetAnalyseStatistics();

        #region 统计总额

        /// <summary>
        /// 统计本周销售金额
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType);

        /// <summary>
        /// 统计当月每天销售金额
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <returns></returns>
        public abstract DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType);

        /// <summary>
        /// 统计某天销售金额
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <returns></returns>
        public abstract decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType);

        /// <summary>
        /// 统计某月销售金额
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <returns></returns>
        public abstract decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType);

        /// <summary>
        /// 统计某年每月销售金额
        /// </summary>
        /// <param name="year">年</param>
        /// <returns></returns>
        public abstract DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType);

        /// <summary>
        /// 统计某年销售金额
        /// </summary>
        /// <param name="year">年</param>
        /// <returns></returns>
        public abstract decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType);
        #endregion

        /// <summary>
        /// 统计用户新增
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="days">日</param>
        /// <returns></returns>
        public abstract IList<UserStatisticsForDate> GetUserAdd(int? year, int? month, int? days);

        /// <summary>
        /// 获取指定年数后的新增用户总数
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public abstract decimal GetAddUserTotal(int year);

        /// <summary>
        /// 添加电子面单模板
        /// </summary>
        /// <param name="expressName"></param>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        public abstract bool AddExpressTemplate(string expressName, string xmlFile);

        /// <summary>
        /// 更新电子面单模板信息
        /// </summary>
        /// <param name="expressName"></param>
        /// <returns></returns>
        public abstract bool UpdateExpressTemplate(int expressId,string expressName);

        /// <summary>
        /// 启用电子面单模板
        /// </summary>
        /// <param name="expressId"></param>
        /// <returns></returns>
        public abstract bool SetExpressIsUse(int expressId);

        /// <summary>
        /// 删除电子面单模板
        /// </summary>
        /// <param name="expressId"></param>
        /// <returns></returns>
        public abstract bool DeleteExpressTemplate(int expressId);

        /// <summary>
        /// 获取电子面单模板列表
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetExpressTemplates();

        /// <summary>
        /// 获取当前启用的电子面单模板
        /// </summary>
        /// <returns></returns>
        public abstract DataTable GetIsUserExpressTemplates();

        /// <summary>
        /// 添加发货信息
        /// </summary>
        /// <param name="shipper">发货对象</param>
        /// <returns></returns>
        public abstract bool AddShipper(ShippersInfo shipper);


        /// <summary>
        /// 更新发货信息
        /// </summary>
        /// <param name="shipper">发货信息</param>
        /// <returns></returns>
        public abstract bool UpdateShipper(ShippersInfo shipper);

        /// <summary>
        /// 删除发货地址
        /// </summary>
        /// <param name="shipperId"></param>
        /// <returns></returns>
        public abstract bool DeleteShipper(int shipperId);

        /// <summary>
        /// 获取一个发货信息对象
        /// </summary>
        /// <param name="shipperId"></param>
        /// <returns></returns>
        public abstract ShippersInfo GetShipper(int shipperId);

        /// <summary>
        /// 获取发货信息列表
        /// </summary>
        /// <returns></returns>
        public abstract IList<ShippersInfo> GetShippers();

        /// <summary>
        /// 设置当前发货信息为默认发货人信息
        /// </summary>
        /// <param name="shipperId"></param>
        public abstract void SetDefalutShipper(int shipperId);

        /// <summary>
        /// 获得某个排行的商品列表
        /// </summary>
        /// <param name="state">当前选中的状态、默认为：0，0为按总销量，1为按年销量，2为按月销量，3为按日销量，4为访问排行</param>
        /// <param name="maxNum">产品数量</param>
        /// <returns></returns>
        public abstract DataTable GetSaleTopProductList(RankingsState state, int maxNum);

        /// <summary>
        /// 获取访问销售排行
        /// </summary>
        /// <param name="maxNum">产品数量</param>
        /// <returns>DataTable</returns>
        public abstract DataTable GetVisitTopProductList(int maxNum);

        /// <summary>
        /// 获取销售排行
        /// </summary>
        /// <param name="state">当前选中的状态、默认为：0，0为按总销量，1为按年销量，2为按月销量，3为按日销量，4为访问排行</param>
        /// <param name="maxNum">产品数量</param>
        /// <param name="categoryId">分类Id</param>
        /// <returns></returns>
        public abstract DataTable GetSaleTopMoreProductList(RankingsState state, int maxNum , int? categoryId);

        /// <summary>
        /// Maps the current row to a CurrencyInfo from the Code, Name, Symbol and ExchangeRate
        /// columns, all of which are required. A null reader yields null rather than an exception.
        /// </summary>
        public static CurrencyInfo PopulateCurrencyFromDataReader(IDataRecord reader)
        {
            if (reader == null)
                return null;
            // The object is created only after the null check, and each property is assigned
            // straight from its column, so a failure on any column throws away the partly filled
            // object along with the exception.
            CurrencyInfo ci = new CurrencyInfo();
            ci.Code = (string)reader["Code"];
            ci.Name = (string)reader["Name"];
            ci.Symbol = (string)reader["Symbol"];
            // Unboxing needs the stored type to match exactly. If ExchangeRate comes back as a
            // double, or as DBNull, this line throws InvalidCastException instead of converting,
            // and the same holds for every direct cast in these helpers.
            ci.ExchangeRate = (decimal)reader["ExchangeRate"];
            return ci;
        }

        /// <summary>
        /// Builds a PaymentModeInfo in two groups. ModeId, Name, MerchantCode, DisplaySequence,
        /// Charge, IsPercent and AllowRecharge must be present and non-null. The seven text columns
        /// from EmailAddress through Gateway may be DBNull, and in that case they keep whatever
        /// value PaymentModeInfo gives them on construction.
        /// </summary>
        public static PaymentModeInfo PopupPayment(IDataRecord reader)
        {
            if (reader == null)
                return null;
            PaymentModeInfo pi = new PaymentModeInfo();
            pi.ModeId = (int)reader["ModeId"];
            pi.Name = (string)reader["Name"];
            pi.MerchantCode = (string)reader["MerchantCode"];
            pi.DisplaySequence = (int)reader["DisplaySequence"];
            pi.Charge = (decimal)reader["Charge"];
            pi.IsPercent = (bool)reader["IsPercent"];
            // The seven required columns are unboxed before any optional one is looked at, so a
            // type mismatch among them throws before the DBNull checks below run.
            pi.AllowRecharge = (bool)reader["AllowRecharge"];

            // Each optional column is read twice, once for the DBNull test and once for the cast.
            // The test handles only a null value, not an absent column, so the query feeding this
            // helper must return all fourteen columns even when they hold nulls.
            if (reader["EmailAddress"] != DBNull.Value)
                pi.EmailAddress = (string)reader["EmailAddress"];
            if (reader["SecretKey"] != DBNull.Value)
                pi.SecretKey = (string)reader["SecretKey"];
            if (reader["SecondKey"] != DBNull.Value)
                pi.SecondKey = (string)reader["SecondKey"];
            if (reader["Password"] != DBNull.Value)
                pi.Password = (string)reader["Password"];
            if (reader["Partner"] != DBNull.Value)
                pi.Partner = (string)reader["Partner"];
            if (reader["Description"] != DBNull.Value)
                pi.Description = (string)reader["Description"];
            if (reader["Gateway"] != DBNull.Value)
                pi.Gateway = (string)reader["Gateway"];
            return pi;
        }

        /// <summary>
        /// Maps a shipping mode row. ModeId, Name, Weight, Price and DisplaySequence are required,
        /// while ExpressCompanyAbb, ExpressCompanyName, AddWeight, AddPrice and Description are
        /// assigned only when not DBNull.
        /// </summary>
        public static ShippingModeInfo PopupShippingMode(IDataRecord reader)
        {
            if (reader == null)
                return null;
            ShippingModeInfo si = new ShippingModeInfo();
            si.ModeId = (int)reader["ModeId"];
            si.Name = (string)reader["Name"];
            si.Weight = (int)reader["Weight"];
            // Comparing against DBNull.Value with != is a reference comparison on object. That
            // works here because DBNull.Value is the single instance of DBNull, so the reversed
            // operand order compared with PopupPayment gives the same result.
            if (DBNull.Value != reader["ExpressCompanyAbb"])
                si.ExpressCompanyAbb = (string)reader["ExpressCompanyAbb"];
            if (DBNull.Value != reader["ExpressCompanyName"])
                si.ExpressCompanyName = (string)reader["ExpressCompanyName"];
            // AddWeight is unboxed as int and AddPrice as decimal, matching Weight and Price. A
            // null leaves the additional amount at the ShippingModeInfo default instead of zeroing
            // it explicitly.
            if (DBNull.Value != reader["AddWeight"])
                si.AddWeight = (int)reader["AddWeight"];
            si.Price = (decimal)reader["Price"];
            if (DBNull.Value != reader["AddPrice"])
                si.AddPrice = (decimal)reader["AddPrice"];
            if (reader["Description"] != DBNull.Value)
                si.Description = (string)reader["Description"];

            // DisplaySequence is required like Price, so a row with a null sequence still throws
            // even after all the optional columns have been read.
            si.DisplaySequence = (int)reader["DisplaySequence"];
            return si;
        }

        /// <summary>
        /// Reads the pairing of one shipping mode with one payment mode. Both IDs are required
        /// ints, and no other column is touched.
        /// </summary>
        public static ShippingPaymentInfo PopupShippingPayment(IDataRecord reader)
        {
            if (reader == null)
                return null;
            ShippingPaymentInfo sp = new ShippingPaymentInfo();
            sp.ShippingModeId = (int)reader["ShippingModeId"];
            sp.PaymentModeId = (int)reader["PaymentModeId"];
            return sp;
        }

        /// <summary>
        /// Maps a per-group price row identified by ModeId and GroupId. Price is required and
        /// AddPrice is optional, mirroring the base and additional prices in PopupShippingMode.
        /// </summary>
        public static ShippingModeGroupInfo PopupShippingModeGroup(IDataRecord reader)
        {
            if (reader == null)
                return null;
            ShippingModeGroupInfo smg = new ShippingModeGroupInfo();
            smg.ModeId = (int)reader["ModeId"];
            smg.GroupId = (int)reader["GroupId"];
            smg.Price = (decimal)reader["Price"];
            if (DBNull.Value != reader["AddPrice"])
                smg.AddPrice = (decimal)reader["AddPrice"];
            return smg;
        }

        /// <summary>
        /// ModeId, GroupId and RegionId must all be non-null ints. A null RegionName only leaves
        /// RegionNmae unset.
        /// </summary>
        public static ShippingRegionInfo PopupShippingRegion(IDataRecord reader)
        {
            if (reader == null)
                return null;
            ShippingRegionInfo sr = new ShippingRegionInfo();
            sr.ModeId = (int)reader["ModeId"];
            sr.GroupId = (int)reader["GroupId"];
            sr.RegionId = (int)reader["RegionId"];
            if (DBNull.Value != reader["RegionName"])
                sr.RegionNmae = (string)reader["RegionName"];
            return sr;
        }

        /// <summary>
        /// Only AreaId and Name are read, and both are required.
        /// </summary>
        public static ShippingAreaInfo PopupShippingArea(IDataRecord reader)
        {
            if (reader == null)
                return null;
            ShippingAreaInfo sa = new ShippingAreaInfo();
            sa.AreaId = (int)reader["AreaId"];
            sa.Name = (string)reader["Name"];
            return sa;
        }

        /// <summary>
        /// AreaId and ParentId are the only optional columns. A row with a null parent or a null
        /// area keeps the RegionInfo defaults for those two, while RegionId, RegionName,
        /// DisplaySequence, Path and Depth must be present.
        /// </summary>
        public static RegionInfo PopupRegion(IDataRecord reader)
        {
            if (reader == null)
                return null;
            RegionInfo r = new RegionInfo();
            if (reader["AreaId"] != DBNull.Value)
                r.AreaId = (int)reader["AreaId"];
            r.RegionId = (int)reader["RegionId"];
            if (reader["ParentId"] != DBNull.Value)
                r.ParentId = (int)reader["ParentId"];
            r.RegionName = (string)reader["RegionName"];
            r.DisplaySequence = (int)reader["DisplaySequence"];
            r.Path = (string)reader["Path"];
            // Depth is unboxed as int, so the depth column has to come back as a 32-bit integer. A
            // wider or decimal column type throws here even when its value is small.
            r.Depth = (int)reader["Depth"];
            return r;
        }

        /// <summary>
        /// Unlike the helpers above, this one has no null check. A null reader therefore throws
        /// NullReferenceException on the first column read instead of returning null.
        /// </summary>
        public static UserStatisticsInfo PopupUserStatistics(IDataRecord reader)
        {
            UserStatisticsInfo r = new UserStatisticsInfo();
            r.RegionId = (int)reader["RegionId"];
            r.RegionName = (string)reader["RegionName"];
            // RegionId and Usercounts are unboxed directly as int and RegionName as string, so
            // these three must be non-null and typed exactly.
            r.Usercounts = (int)reader["Usercounts"];
            // AllUserCounts is never unboxed. Its value is converted to text with ToString and
            // handed to Globals.SafeDecimal with 0m as the second argument, so a non-decimal
            // column type, such as an int count, does not raise the InvalidCastException that a
            // direct (decimal) cast would.
            r.AllUserCounts = Globals.SafeDecimal(reader["AllUserCounts"].ToString(), 0m);
            return r;
        }

        /// <summary>
        /// Copies one row of 23 summary figures into StatisticsInfo. There is no null check and
        /// every column is required, so a single DBNull in any of them, for instance a SUM that
        /// matched no rows, makes the whole mapping throw.
        /// </summary>
        public static StatisticsInfo PopupStatistics(IDataRecord reader)
        {
            StatisticsInfo r = new StatisticsInfo();
            // Column names are passed exactly as written, including the lowercase first letter of
            // orderNumbWaitConsignment and userNumbBirthdayToday. Renaming them to match the
            // others changes which key the reader is asked for.
            r.OrderNumbWaitConsignment = (int)reader["orderNumbWaitConsignment"];
            r.OrderNumbApplyRefund = (int)reader["OrderNumbApplyRefund"];
            r.ApplyRequestWaitDispose = (int)reader["ApplyRequestWaitDispose"];
            r.ProductNumStokWarning = (int)reader["ProductNumStokWarning"];
            r.LeaveComments = (int)reader["LeaveComments"];
            r.ProductConsultations = (int)reader["ProductConsultations"];
            r.Messages = (int)reader["Messages"];
            r.OrderLeaveWords = (int)reader["OrderLeaveWords"];
            r.OrderNumbToday = (int)reader["OrderNumbToday"];
            // The money columns for today, yesterday and the balances are unboxed as decimal,
            // while the counts are unboxed as int. A query that returns, say, a bigint count or a
            // floating-point amount throws at that column.
            r.OrderPriceToday = (decimal)reader["OrderPriceToday"];
            r.OrderProfitToday = (decimal)reader["OrderProfitToday"];
            r.UserNewAddToday = (int)reader["UserNewAddToday"];
            r.AgentNewAddToday = (int)reader["AgentNewAddToday"];
            r.UserNumbBirthdayToday = (int)reader["userNumbBirthdayToday"];
            r.OrderNumbYesterday = (int)reader["OrderNumbYesterday"];
            r.OrderPriceYesterday = (decimal)reader["OrderPriceYesterday"];
            r.OrderProfitYesterday = (decimal)reader["OrderProfitYesterday"];
            r.UserNumb = (int)reader["UserNumb"];
            r.AgentNumb = (int)reader["AgentNumb"];
            r.Balance = (decimal)reader["Balance"];
            r.BalanceDrawRequested = (decimal)reader["BalanceDrawRequested"];
            r.ProductNumbOnSale = (int)reader["ProductNumbOnSale"];
            r.ProductNumbInStock = (int)reader["ProductNumbInStock"];
            return r;
        }

        /// <summary>
        /// 将IDataRecord对象中的数据赋给ShippersInfo对象
        /// </summary>
        /// <param name="reader">IDataRecord对象</param>
        /// <returns>ShippersInfo对象</returns>
        public static ShippersInfo PopulateShipper(IDataRecord reader)
        {
            // Only CellPhone, TelPhone, Zipcode and Remark may be DBNull. IsDefault must come back
            // as a value that unboxes to bool, such as a SQL bit.
            if (reader == null)
                return null;
            ShippersInfo shippersInfo = new ShippersInfo();
            // ShipperId and RegionId are unboxed as int, and ShipperTag, ShipperName and Address
            // must be non-null strings. Any of these six being DBNull throws before the optional
            // columns are reached.
            shippersInfo.ShipperId = (int)reader["ShipperId"];
            shippersInfo.IsDefault = (bool)reader["IsDefault"];
            shippersInfo.ShipperTag = (string)reader["ShipperTag"];
            shippersInfo.ShipperName = (string)reader["ShipperName"];
            shippersInfo.RegionId = (int)reader["RegionId"];
            shippersInfo.Address = (string)reader["Address"];
            if (reader["CellPhone"] != DBNull.Value)
                shippersInfo.CellPhone = (string)reader["CellPhone"];
            if (reader["TelPhone"] != DBNull.Value)
                shippersInfo.TelPhone = (string)reader["TelPhone"];
            if (reader["Zipcode"] != DBNull.Value)
                shippersInfo.Zipcode = (string)reader["Zipcode"];
            if (reader["Remark"] != DBNull.Value)
                shippersInfo.Remark = (string)reader["Remark"];

            return shippersInfo;
        }

        /// <summary>
        /// A static readonly field may be assigned in the static constructor. The null initializer
        /// runs first and is then replaced, so after type initialization the field does not change
        /// for the life of the application domain.
        /// </summary>
        private static readonly SalesManagementProvider _defaultInstance = null;
        /// <summary>
        /// The runtime runs this once, before Instance, any static helper or the field is first
        /// used, and only one thread performs it. If anything here throws, the type stays
        /// uninitialized and every later use of the class raises TypeInitializationException
        /// wrapping the original error, with no retry.
        /// </summary>
        static SalesManagementProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();


            // 创建 SalesManagement 的实例
            Provider SalesManagementProvider = (Provider)config.Providers[SalesManagementProviderName];
            // The configuration entry is converted with a direct cast, so an entry of another type
            // throws during initialization. The created object is converted with as instead, so an
            // object that is not a SalesManagementProvider is stored as null and only surfaces
            // later, when a caller uses the null that Instance returns.
            _defaultInstance = (DataProviders.CreateInstance(SalesManagementProvider) as SalesManagementProvider);
        }
    }
}
