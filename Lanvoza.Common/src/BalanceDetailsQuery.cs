/*
 * Filters balance detail lists with an optional date range, a trade type and a Pagination object
 * created with the query. TradeType is not nullable and starts at its enum's zero value.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class BalanceDetailsQuery
    {
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }
        private Pagination page = new Pagination();

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public TradeTypes TradeType { get; set; }
    }
}
