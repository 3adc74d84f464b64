/*
 * Keeps one selectable item of an order lookup list as a serializable property bag. The item can
 * get its id from the constructor or later. Its user-input settings sit beside the money fields.
 * None of the properties compute anything or check one another.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单可选项列表中的一项；AppendMoney 按 CalculateMode（CalculateModeTypes：1 固定金额，2 订单金额的百分比）计入订单
    /// </summary>
    [System.Serializable]
    public class OrderLookupItemInfo
    {
        public OrderLookupItemInfo()
        {
        }

        /// <summary>
        /// Sets only LookupItemId. AppendMoney and CalculateMode stay null, and the flags stay
        /// false, until set.
        /// </summary>
        public OrderLookupItemInfo(int lookupItemId)
        {
            this.LookupItemId = lookupItemId;
        }

        /// <summary>
        /// 要求用户输入时，是否允许不输入
        /// </summary>
        public bool AllowInputNothing { get; set; }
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
