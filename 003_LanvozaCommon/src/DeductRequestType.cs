namespace Lanvoza.Common
{
    /// <summary>
    /// NotSet is 0, the default when no deduction type is chosen.
    /// </summary>
    public enum DeductRequestType
    {
        NotSet,
        AgentDeduct,
        ReferralDeduct
    }
}
