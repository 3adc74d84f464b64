namespace Lanvoza.Common
{
    /// <summary>
    /// Codes 0 to 7 are explicit; NotSet is 0 and the default.
    /// </summary>
    public enum TradeTypes
    {
        NotSet = 0,
        SelfhelpInpour = 1,
        BackgroundAddmoney = 2,

        SaveAccount = 3,
        DrawAccount = 4,
        TakePercentage = 5,
        Consume = 6,

        DrawRequest = 7,
        /// <summary>
        /// 商家转账给会员（付款）
        /// </summary>
        Payment = 8,
        /// <summary>
        /// 团购失败退还的金额
        /// </summary>
        Refund = 9,
        /// <summary>
        /// 代理商、推荐人的提成（同 TakePercentage）
        /// </summary>
        Deduct = TakePercentage,
        ReferralDeduct = TakePercentage,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet,
        /// <summary>
        /// 在线充值（同 SelfhelpInpour）
        /// </summary>
        InPour = SelfhelpInpour,
        /// <summary>
        /// 未设置（同 NotSet）
        /// </summary>
        None = NotSet,
        /// <summary>
        /// 后台加款（同 BackgroundAddmoney）
        /// </summary>
        Recharge = BackgroundAddmoney
    }
}
