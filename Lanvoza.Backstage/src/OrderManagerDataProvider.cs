using System;
using System.Data;

using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Backstage
{
    /// <summary>
    /// 订单数据提供者
    /// </summary>
    public abstract class OrderManagerDataProvider
    {
        /// <summary>
        /// Set only by the static constructor. It is null when the configured entry creates an
        /// object that is not an OrderManagerDataProvider.
        /// </summary>
        private static OrderManagerDataProvider _defaultInstance = null;
        /// <summary>
        /// Key into the configuration's Providers collection. The configured entry must use this
        /// exact name.
        /// </summary>
        private const string OrderManagerDataProviderName = "OrderManagerDataProvider";

        /// <summary>构造订单数据提供者</summary>
        static OrderManagerDataProvider()
        {
            // Runs once per application domain, before first use. If it throws, the type stays
            // unusable and each access throws TypeInitializationException.
            CreateDefaultCommonProvider();
        }

        /// <summary>
        /// 获取订单数据提供者的引用
        /// </summary>
        /// <returns>订单数据提供者</returns>
        public static OrderManagerDataProvider Instance()
        {
            // Returns the same object on every call and never rebuilds it, so configuration
            // changes take effect only in a new application domain.
            return _defaultInstance;
        }

        /// <summary>
        /// 获取订单数据提供者的引用
        /// </summary>
        /// <param name="dataProvider">配置信息</param>
        /// <returns>订单数据提供者</returns>
        public static OrderManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // Checked before the cache lookup, because dataProvider.Name is the cache key.
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            // One cached provider per configured name. An object of another type under the same
            // name is treated as a miss.
            OrderManagerDataProvider provider = HiCache.Get(dataProvider.Name) as OrderManagerDataProvider;
            if (provider == null)
            {
                provider = DataProviders.Invoke(dataProvider) as OrderManagerDataProvider;
                // A null result from Invoke or the cast is still handed to HiCache.Max and
                // returned. Later calls then try creation again, so callers must check for null.
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            // A missing entry casts to null; an entry of another type throws InvalidCastException
            // inside the static constructor.
            Provider ndpProvider = (Provider)config.Providers[OrderManagerDataProviderName];
            // The as cast yields null instead of throwing when the created object is of another
            // type.
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as OrderManagerDataProvider;
        }


        #region 创建运送方式
		/// <summary>
		/// 创建运送方式
		/// </summary>
		/// <param name="shippingMode">要保存到数据库中的运送方式</param>
		/// <returns>增删改状态</returns>
        public abstract ShippingModesActionStatus CreateShippingMode(ShippingModeInfo shippingMode);
        #endregion

        #region 获取指定的送货方式
        /// <summary>
        /// 获取指定的送货方式
        /// </summary>
        /// <param name="modeId">运送方式Id</param>
        /// <param name="includeDetail">是否包含明细</param>
        /// <returns>运送方式</returns>
        public abstract ShippingModeInfo GetShippingMode(int modeId, bool includeDetail);
        #endregion

        #region 删除运送方式
        /// <summary>
        /// 删除运送方式
        /// </summary>
        /// <param name="modeId">运送模式ID</param>
        public abstract ShippingModesActionStatus DeleteShippingMode(int modeId);
        #endregion

        #region 修改运送方式
        /// <summary>
        /// 修改运送方式
        /// </summary>
        /// <param name="shippingMode">要修改的运送方式</param>
        /// <returns>是否修改成功</returns>
        public abstract ShippingModesActionStatus UpdateShippingMode(ShippingModeInfo shippingMode);
        #endregion

        #region 运送方式排序
        /// <summary>
        /// 运送方式排序
        /// </summary>
        /// <param name="modeId">运送方式ID</param>
        /// <param name="action">方式</param>
        public abstract void UpdateShippingModeSequence(int modeId, SortAction action);
        #endregion

        /// <summary>
        /// 查询所有订单
        /// </summary>
        /// <param name="query">订单查询条件</param>
        /// <param name="totalOrders">订单总数</param>
        /// <returns>订单列表</returns>
        public abstract DataTable GetOrders(OrdersQuery query, out int totalOrders);

        /// <summary>
        /// 操作订单状态
        /// </summary>
        /// <param name="orderId">要操作的订单号</param>
        /// <param name="statusCode">目标状态</param>
        /// <param name="statusMessage">状态说明</param>
        /// <param name="actionCode">动作操作</param>
        /// <param name="userId">执行操作的用户Id，如果是系统执行的操作为null</param>
        /// <param name="userName">执行操作的用户姓名，如果是系统执行的操作为空字符串</param>
        /// <returns>是否操作成功</returns>
        public abstract bool OptionOrder(string orderId, OrderStatus statusCode, string statusMessage,
            OrderActions actionCode, int userId, string userName);

        /// <summary>
        /// 发货
        /// </summary>
        /// <param name="orderId">订单Id</param>
        /// <param name="shipOrderNumber">发货单号</param>
        public abstract int SendGoods(string orderId, string shipOrderNumber);

        /// <summary>
        /// 修改订单金额
        /// </summary>
        /// <param name="orderId">操作的订单</param>
        /// <param name="adjustedFreight">调整后的运费</param>
        /// <param name="adjustedPayCharge">调整后的支付手续费</param>
        /// <param name="adjustedDiscount">调整后的优惠金额</param>
        public abstract int UpdateOrderAmountByOrderId(string orderId, decimal adjustedFreight, decimal adjustedPayCharge, decimal adjustedDiscount);

        /// <summary>
        /// 更改订单总价
        /// </summary>
        /// <param name="orderId">要修改金额的订单的编号</param>
        /// <param name="amount">更改后的金额</param>
        /// <returns>是否修改成功</returns>
        public abstract bool UpdateOrderAmount(string orderId,decimal amount);
    }

}
