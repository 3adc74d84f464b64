/*
 * Declares the abstract data-access contract for member ranks, agents, managers, user search and
 * balance withdrawal requests, together with the same two-way instance lookup used by the other
 * manager providers. A default implementation is created once from the configuration entry keyed
 * by MemberManagerDataProviderName when the type is first touched, and Instance() returns it
 * unchanged. Instance(Provider) caches implementations by provider name, so repeated calls reuse
 * one object.
 */
using System;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using ManagerQuery = Lanvoza.Common.ManagerQuery;
using System.Collections;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;




namespace Lanvoza.Backstage
{
    /// <summary>
    /// 将会员类数据访问组件通用化
    /// </summary>
    public abstract class MemberManagerDataProvider
    {
        /// <summary>
        /// Null until the static constructor assigns it. It remains null if the configured type
        /// does not derive from MemberManagerDataProvider, since the as cast then yields null.
        /// </summary>
        private static MemberManagerDataProvider _defaultInstance = null;

        private const string MemberManagerDataProviderName = "MemberManagerDataProvider";

        /// <summary>
        /// Runs once per application domain, before any static member is used. An exception thrown
        /// inside it surfaces as TypeInitializationException on this access and on every later one.
        /// </summary>
        static MemberManagerDataProvider()
        {
            CreateDefaultCommonProvider();
        }


        /// <summary>
        /// 获取会员类
        /// </summary>
        /// <returns>会员类</returns>
        public static MemberManagerDataProvider Instance()
        {
            return _defaultInstance;
        }

        /// <summary>
        /// 获取会员类
        /// </summary>
        /// <param name="dataProvider">会员类配置文件对象</param>
        /// <returns>会员类</returns>
        public static MemberManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // Rejects null up front, because dataProvider.Name is needed as the cache key on the
            // next line.
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            MemberManagerDataProvider provider = HiCache.Get(dataProvider.Name) as MemberManagerDataProvider;
            if (provider == null)
            {
                provider = DataProviders.Invoke(dataProvider) as MemberManagerDataProvider;
                // Caches the new instance under the provider name. A second call with a Provider
                // of the same Name returns this object instead of creating another.
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            // The explicit cast throws InvalidCastException if the entry is not a Provider. A null
            // entry passes through the cast unchanged.
            Provider ndpProvider = (Provider)config.Providers[MemberManagerDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as MemberManagerDataProvider;
        }


        #region 创建编辑删除会员分级
        public abstract AgentialRankActionStatus CreateUpdateDeleteAgentialRank(AgentialRankInfo agentialRank, DataProviderAction action);
        #endregion

        #region 删除会员分级
        /// <summary>
        /// Batch removal by a list of rank ids, with an int result defined by the concrete class. A
        /// single AgentialRankInfo instead goes through CreateUpdateDeleteAgentialRank, which
        /// returns a status value.
        /// </summary>
        public abstract int DeleteAgentialRanks(List<int> listRankId);
        #endregion

        #region 获取全部会员分级
        /// <summary>
        /// 获取全部会员分级
        /// </summary>
        public abstract IList<AgentialRankInfo> GetAgentialRanks();
        #endregion

        #region 获取代理商列表
        /// <summary>
        /// 获取代理商列表
        /// </summary>
        public abstract RecordSet<int, User> GetAgents(AgentQuery query);
        #endregion

        #region 更新代理商分级
        /// <summary>
        /// 更新代理商分级
        /// </summary>
        /// <param name="agentRankList">要更新的代理商分级集合</param>
        /// <returns>实际更新成功的数目</returns>
        public abstract int UpdateAgentialRanks(IDictionary agentRankList);
        #endregion


        #region 返回指定分级代理商数
        public abstract int GetAgentCount(int agentialRankId);
        #endregion


        #region 设置代理商分级
        public abstract bool SetAgentialRank(int userId, int rankId);
        #endregion

        #region 升级会员为经销商
        /// <summary>
        /// 升级会员为经销商
        /// </summary>
        /// <returns>是否升级成功</returns>
        public abstract bool UpgradeMemberToAgent(UserAgent userAgent);
        #endregion

        #region 根据条件，查询管理员列表
        public abstract RecordSet<int, User> GetManagers(ManagerQuery query);
        #endregion

        #region 根据条件，查询管理组内的所有角色的管理员列表
        /// <summary>
        /// Takes the same ManagerQuery as GetManagers, which here is the alias imported at the top
        /// of the file.
        /// </summary>
        public abstract RecordSet<int, User> GetUserInRolesManagers(ManagerQuery query);
        #endregion

        #region 用户查询
        /// <summary>
        /// 用户查询
        /// </summary>
        /// <param name="keywords">查询条件</param>
        /// <param name="pagin">分页信息</param>
        /// <returns>结果集合和总数</returns>
        public abstract RecordSet<int, User> GetUsers(string keywords, Pagination pagin);
        #endregion

        #region 根据提现记录
        /// <summary>
        /// 根据提现记录
        /// </summary>
        /// <param name="journalNumber">提现记录</param>
        /// <returns>提现记录</returns>
        public abstract BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber);
        #endregion

        #region 更新提现记录状态
        /// <summary>
        /// 更新提现记录状态
        /// </summary>
        /// <param name="balanceDrawRequest">提现记录</param>
        /// <returns>更新后的结果状态</returns>
        public abstract BalanceDrawRequestActionStatus DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest);
        #endregion

    }
}
