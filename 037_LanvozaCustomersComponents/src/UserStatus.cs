namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// The account state a user search filters on; the values are those of the hi_UserAccountStatus
    /// column, and All means no filter.
    /// </summary>
    public enum UserStatus
    {
        All = 0,
        WaitForReview = 1,
        Normal = 2,
        Banned = 3,
        Disapproved = 4
    }
}
