namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单可选项列表中的一项；AppendMoney 按 CalculateMode（CalculateModeTypes：1 固定金额，2 订单金额的百分比）计入订单
    /// </summary>
    public class OrderLookupItemInfo
    {
        public int LookupListId { get; set; }

        public int LookupItemId { get; set; }

        public string Name { get; set; }

        public bool IsUserInputRequired { get; set; }

        public string UserInputTitle { get; set; }

        public decimal? AppendMoney { get; set; }

        public int? CalculateMode { get; set; }

        public string Remark { get; set; }

        public string UserInputContent { get; set; }
    }
}
