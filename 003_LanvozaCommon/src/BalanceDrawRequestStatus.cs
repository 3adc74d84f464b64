namespace Lanvoza.Common
{
    /// <summary>
    /// NoSet is 0, the default value of an unset field.
    /// </summary>
    public enum BalanceDrawRequestStatus
    {
        NoSet,
        Dealing,
        Success,
        Fail
    }
}
