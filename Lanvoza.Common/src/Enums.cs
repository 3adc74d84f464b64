/*
 * Declares two enums whose members have explicit integer values.
 */
namespace Lanvoza.Common
{
    public enum UserType
    {
        /// <summary>
        /// Numbering starts at 1, so default(UserType) is 0 and matches no named member.
        /// </summary>
        NotSet = 1,
             Agent = 2, Member = 3
    }
    public enum VoteCheckType
    {
        NotSet = 0,SingleCheck = 1,MoreCheck = 2
    }
}
