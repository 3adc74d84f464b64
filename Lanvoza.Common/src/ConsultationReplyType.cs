namespace Lanvoza.Common
{
    /// <summary>
    /// All is 0 and so the default; NoReply 1, Replyed 2.
    /// </summary>
    public enum ConsultationReplyType
    {
        All,
        NoReply,
        Replyed,
        /// <summary>
        /// 只显示未回复的（同 NoReply）
        /// </summary>
        OnlyShowNeedReply = NoReply,
        /// <summary>
        /// 只显示已回复的（同 Replyed）
        /// </summary>
        OnlyReplyed = Replyed,
        /// <summary>
        /// 商品页的全部咨询（同 All）；会员中心的已回复、待回复咨询（同 Replyed、NoReply）
        /// </summary>
        Consultation = All,
        productConsultation = All,
        UserToFacade = Replyed,
        FacadeToUser = NoReply
    }
}
