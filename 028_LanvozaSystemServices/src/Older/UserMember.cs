namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A shop member: a user with a row in Lanvoza_Members (rank, agent, referrer and price template as in User).
    /// </summary>
    [Serializable]
    public class UserMember : User
    {
    }
}
