namespace Lanvoza.Common
{
    /// <summary>
    /// All is 0 and so the default; NoReply 1, Replyed 2.
    /// </summary>
    public enum ConsultationReplyType
    {
        All,
        NoReply,
        Replyed
    }
}
