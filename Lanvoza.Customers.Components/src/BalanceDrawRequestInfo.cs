/*
 * Plain holder for one draw request, filled from a row by
 * CustomerDataProvider.PopupBalanceDrawRequest; its RequestStatus decides whether
 * Accounts.DealBalanceDrawRequest forwards it.
 */
namespace Lanvoza.Customers.Components
{
    using System;

    /// <summary>
    /// 提现申请
    /// </summary>
    public class BalanceDrawRequestInfo
    {
        public long JournalNumber { get; set; }

        public int Applicant { get; set; }

        public DateTime RequestTime { get; set; }

        public decimal Amount { get; set; }

        public string MerchantCode { get; set; }

        public string Remark { get; set; }

        public BalanceDrawRequestStatus RequestStatus { get; set; }
    }
}
