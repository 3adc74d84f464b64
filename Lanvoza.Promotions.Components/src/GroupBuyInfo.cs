namespace Lanvoza.Promotions.Components
{
    using System;

    /// <summary>
    /// Plain data holder for a group-buy offer on one product: the group price, the deposit
    /// (NeedPrice), the most and the sold quantities, the end date and the state.
    /// </summary>
    public class GroupBuyInfo
    {
        public int GroupBuyId { get; set; }

        public int ProductId { get; set; }

        public decimal NeedPrice { get; set; }

        public int MaxCount { get; set; }

        public DateTime EndDate { get; set; }

        public string Content { get; set; }

        public GroupBuyStatus Status { get; set; }

        public int Count { get; set; }

        public decimal Price { get; set; }
    }
}
