/*
 * Holds order statistics for display: a DataTable of order rows, a total count, and money figures
 * in two groups, one suffixed OfPage and one suffixed OfSearch. Nothing here computes them; each
 * is set by whoever runs the statistics, and the class does not check them against each other.
 */
using System.Data;

namespace Lanvoza.SalesManagement.Components
{
    public class OrderStatisticsInfo
    {
        //统计订单详情数据
        private DataTable orderTbl;
        /// <summary>
        /// Defaults to null until assigned, so readers should check it before use.
        /// </summary>
        public DataTable OrderTbl
        {
            get { return orderTbl; }
            set { orderTbl = value; }
        }

        //统计订单总数
        private int totalCount;
        /// <summary>
        /// Set separately from OrderTbl, so it need not equal the table's row count.
        /// </summary>
        public int TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }

        private decimal totalOfPage;       //可退款金额：买家实际支付金额订单统计中的可退款金额
        public decimal TotalOfPage
        {
            get { return totalOfPage; }
            set { totalOfPage = value; }
        }

        private decimal refundOfPage;       //退款金额：买家实际退成功的订单的退款总额
        public decimal RefundOfPage
        {
            get { return refundOfPage; }
            set { refundOfPage = value; }
        }

        private decimal profitsOfPage;       //毛利润：实际利润总额(商品售价总额-商品成本总额) + 配送费 - 调整后配送费 - 支付手续费 - 调整后支付费 + 价格调整（促销或优惠，通常是负数）+ 订单改价项-退款总额
        public decimal ProfitsOfPage
        {
            get { return profitsOfPage; }
            set { profitsOfPage = value; }
        }

        private decimal agentDeductOfPage;       //分销商提成：分销商一共可获的提成
        public decimal AgentDeductOfPage
        {
            get { return agentDeductOfPage; }
            set { agentDeductOfPage = value; }
        }

        private decimal commenderDeductOfPage;   //推荐人提成：推荐人一共可获的提成
        public decimal CommenderDeductOfPage
        {
            get { return commenderDeductOfPage; }
            set { commenderDeductOfPage = value; }
        }

        //搜索汇总数据
        private decimal totalOfSearch;
        /// <summary>
        /// The OfSearch figures mirror the five OfPage figures one for one: total, refund, profits,
        /// agent deduct and commender deduct.
        /// </summary>
        public decimal TotalOfSearch
        {
            get { return totalOfSearch; }
            set { totalOfSearch = value; }
        }

        private decimal refundOfSearch;
        public decimal RefundOfSearch
        {
            get { return refundOfSearch; }
            set { refundOfSearch = value; }
        }

        private decimal profitsOfSearch;
        public decimal ProfitsOfSearch
        {
            get { return profitsOfSearch; }
            set { profitsOfSearch = value; }
        }

        private decimal agentDeductOfSearch;
        public decimal AgentDeductOfSearch
        {
            get { return agentDeductOfSearch; }
            set { agentDeductOfSearch = value; }
        }

        private decimal commenderdeductOfSearch;
        public decimal CommenderDeductOfSearch
        {
            get { return commenderdeductOfSearch; }
            set { commenderdeductOfSearch = value; }
        }
    }
}
