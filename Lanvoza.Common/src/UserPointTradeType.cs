namespace Lanvoza.Common
{
    /// <summary>
    /// Change is 1 and Bounty 2; 0 is undefined.
    /// </summary>
    public enum UserPointTradeType
    {
        Change = 1,
        Bounty,
        /// <summary>
        /// 订单完成时奖励的积分（同 Bounty）
        /// </summary>
        RankPoint = Bounty
    }
}
