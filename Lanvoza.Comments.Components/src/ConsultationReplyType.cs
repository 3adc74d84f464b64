namespace Lanvoza.Comments.Components
{
    /// <summary>
    /// 按是否已回复筛选商品咨询；HasReply 与 WithReply 同为“已回复”
    /// </summary>
    public enum ConsultationReplyType
    {
        All = 0,
        NoReply = 1,
        HasReply = 2,
        WithReply = HasReply
    }
}
