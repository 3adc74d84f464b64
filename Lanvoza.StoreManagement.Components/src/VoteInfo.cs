/*
 * Plain data holders for votes: a vote with its choice limit, front-page flag, total count and
 * options, each option with its own count and percentage, plus a name filter with paging. The SQL
 * provider fills these objects, and GetVoteItems also computes Percentage.
 */
namespace Lanvoza.StoreManagement.Components
{
    using System.Collections.Generic;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 投票（Lanvoza_Votes）；IsBackup 为 true 时显示在前台，VoteCounts 为各选项票数之和
    /// </summary>
    public class VoteInfo
    {
        public long VoteId { get; set; }

        public string VoteName { get; set; }

        public int MaxCheck { get; set; }

        public bool IsBackup { get; set; }

        public int VoteCounts { get; set; }

        public IList<VoteItemInfo> VoteItems { get; set; }
    }

    /// <summary>
    /// 投票选项（Lanvoza_VoteItems）；Percentage 为该选项占全部票数的百分比，由显示的一方计算
    /// </summary>
    public class VoteItemInfo
    {
        public long VoteItemId { get; set; }

        public long VoteId { get; set; }

        public string VoteItemName { get; set; }

        public int ItemCount { get; set; }

        public decimal Percentage { get; set; }
    }

    /// <summary>
    /// 投票查询：名称包含 VoteName
    /// </summary>
    public class VoteQuery
    {
        public VoteQuery()
        {
            // A new query always has a Pagination, so callers that read Page.PageIndex or
            // Page.PageSize never meet a null Page.
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public string VoteName { get; set; }
    }
}
