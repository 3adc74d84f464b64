namespace Lanvoza.Common
{
    /// <summary>
    /// DeleteDenied jumps to 4, so OutofNumber is 5 and IsDefault 6.
    /// </summary>
    public enum MemberRankActionStatus
    {
        Success,
        DuplicateName,
        DeleteDenied = 4,
        OutofNumber,
        IsDefault,
        UnknowError = 99,
    }
}
