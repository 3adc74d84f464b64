/*
 * Carries the figures for the admin home page as plain auto-properties. Counts are int and money
 * values are decimal. No property is derived from another, so consistency between related figures
 * depends entirely on what fills them. Unlike the order types, this class is not marked
 * serializable.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 后台首页的汇总数据：待处理事项、今日和昨日的订单数、金额和利润、会员和代理商、商品
    /// </summary>
    public class StatisticsInfo
    {
        public int OrderNumbWaitConsignment { get; set; }

        public int OrderNumbApplyRefund { get; set; }

        public int ApplyRequestWaitDispose { get; set; }

        public int ProductNumStokWarning { get; set; }

        public int LeaveComments { get; set; }

        public int ProductConsultations { get; set; }

        public int Messages { get; set; }

        public int OrderLeaveWords { get; set; }

        public int OrderNumbToday { get; set; }

        public decimal OrderPriceToday { get; set; }

        public decimal OrderProfitToday { get; set; }

        public int UserNewAddToday { get; set; }

        public int AgentNewAddToday { get; set; }

        public int OrderNumbYesterday { get; set; }

        public decimal OrderPriceYesterday { get; set; }

        public decimal OrderProfitYesterday { get; set; }

        public int UserNumb { get; set; }

        public int AgentNumb { get; set; }

        public decimal Balance { get; set; }

        public decimal BalanceDrawRequested { get; set; }

        public int ProductNumbOnSale { get; set; }

        public int ProductNumbInStock { get; set; }

        public int UserNumbBirthdayToday { get; set; }
    }
}
