namespace Lanvoza.Common
{
    /// <summary>
    /// In is 0 and so the default; Out is 1.
    /// </summary>
    public enum PromoteSalesProductType
    {
        In,
        Out
    }
}
