namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A shop member: a user with a row in Lanvoza_Members (rank, agent, referrer and price template as in User).
    /// </summary>
    [Serializable]
    public class UserMember : User
    {
        private int orderNumber;

        /// <summary>
        /// How many orders the member has placed.
        /// </summary>
        public int OrderNumber
        {
            get { return this.orderNumber; }
            set { this.orderNumber = value; }
        }
    }
}
