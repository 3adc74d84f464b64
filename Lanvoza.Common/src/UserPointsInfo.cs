/*
 * Holds one serializable record of a change to a user's points, with plain get/set properties and
 * no checks or derived values. Increased and Reduced are nullable, so a record can leave either
 * amount unset, while Points is a non-nullable int that defaults to 0.
 */
namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// One change of a user's points (Lanvoza_PointDetails).
    /// </summary>
    [Serializable]
    public class UserPointsInfo
    {
        private int userId;
        private DateTime tradeDate;
        private UserPointTradeType tradeType;
        /// <summary>
        /// Null means no amount was given for this direction, which is distinct from a recorded 0.
        /// </summary>
        private int? increased;
        private int? reduced;
        private int points;
        private string remark;
        /// <summary>
        /// Copied in and out unchanged; nothing in this class computes or checks it.
        /// </summary>
        private string verifyCode;

        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public DateTime TradeDate
        {
            get { return this.tradeDate; }
            set { this.tradeDate = value; }
        }

        public UserPointTradeType TradeType
        {
            get { return this.tradeType; }
            set { this.tradeType = value; }
        }

        public int? Increased
        {
            get { return this.increased; }
            set { this.increased = value; }
        }

        public int? Reduced
        {
            get { return this.reduced; }
            set { this.reduced = value; }
        }

        /// <summary>
        /// The user's points after this change.
        /// </summary>
        public int Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        public string VerifyCode
        {
            get { return this.verifyCode; }
            set { this.verifyCode = value; }
        }
    }
}
