/*
 * Holds one user's id, rank, member and agent flags, and parent and referrer user ids, with no
 * logic. The nullable fields let a missing link or rank stay null instead of zero.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class AutoConfirmUserInfo
    {
        private int userId;

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        private int? parentUserId;

        public int? ParentUserId
        {
            get { return parentUserId; }
            set { parentUserId = value; }
        }
        private int? referralUserId;

        public int? ReferralUserId
        {
            get { return referralUserId; }
            set { referralUserId = value; }
        }
        /// <summary>
        /// Callers should test HasValue before reading Value, since reading Value of a null rank
        /// throws.
        /// </summary>
        private int? userRank;

        public int? UserRank
        {
            get { return userRank; }
            set { userRank = value; }
        }
        private bool isMember;

        public bool IsMember
        {
            get { return isMember; }
            set { isMember = value; }
        }
        private bool isAgent;

        public bool IsAgent
        {
            get { return isAgent; }
            set { isAgent = value; }
        }
    }
}
