namespace Lanvoza.Common
{
    /// <summary>
    /// All is 0 and so the default; the rest follow declaration order.
    /// </summary>
    public enum ReviewType
    {
        All,
        Appraise,
        Discuss,
        Recommend,
        Ask
    }
}
