/*
 * Immutable pairing of a member rank, given by id and name, with the product price for that rank.
 * All three values come from the constructor and are read-only afterwards. The price is a decimal,
 * so it is kept exactly.
 */
namespace Lanvoza.Common
{
    public class ProductMemberRankPricesInfo
    {
        private int memberRankId;
        private string memberRankName;
        private decimal memberPrice;
        public ProductMemberRankPricesInfo(int memberRankId, string memberRankName, decimal memberPrice)
        {
            this.memberRankId = memberRankId;
            this.memberRankName = memberRankName;
            this.memberPrice = memberPrice;
        }

        public int MemberRankId
        {
            get { return this.memberRankId; }
        }

        public string MemberRankName
        {
            get { return this.memberRankName; }
        }

        public decimal MemberPrice
        {
            get { return this.memberPrice; }
        }
    }
}
