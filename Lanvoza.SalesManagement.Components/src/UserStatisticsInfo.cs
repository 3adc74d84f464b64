/*
 * Pairs one region's member count with the overall total, so Percentage can compute the region's
 * share on read.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 按地区的会员分布：一个地区的会员数和全部会员数
    /// </summary>
    public class UserStatisticsInfo
    {
        public int RegionId { get; set; }

        public string RegionName { get; set; }

        public int Usercounts { get; set; }

        public decimal AllUserCounts { get; set; }

        /// <summary>
        /// 该地区会员占全部会员的百分比；没有会员时为 0
        /// </summary>
        public decimal Percentage
        {
            get
            {
                if (this.AllUserCounts == 0)
                {
                    return 0M;
                }
                // Banker's rounding applies, since decimal.Round defaults to
                // MidpointRounding.ToEven. With 3 of 7 members, 300 / 7 = 42.857… gives 42.86. A
                // share of exactly 0.125 gives 0.12.
                return decimal.Round(this.Usercounts * 100M / this.AllUserCounts, 2);
            }
        }
    }
}
