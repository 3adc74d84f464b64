/*
 * Names one logistics provider by id, display name and gateway string, with no behavior of its
 * own.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 物流信息实体类
    /// </summary>
    public class LogisticsInfo
    {

        public LogisticsInfo()
        { }

        /// <summary>
        /// Fills all three fields in one call. The empty constructor leaves the id at 0 and both
        /// strings null, for setting property by property.
        /// </summary>
        public LogisticsInfo(int logisticsId, string name, string gateway)
        {
            this.logisticsId = logisticsId;
            this.name = name;
            this.gateway = gateway;
        }

        private int logisticsId;
        /// <summary>
        /// 物流ID
        /// </summary>
        public int LogisticsId
        {
            get { return logisticsId; }
            set { logisticsId = value; }
        }

        private string name;
        /// <summary>
        /// 物流名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string gateway;
        /// <summary>
        /// 物流网关
        /// </summary>
        public string Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }


    }
}
