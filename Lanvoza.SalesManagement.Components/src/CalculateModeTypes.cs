namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 选择方式类型
    /// </summary>
    public enum SelectModeTypes
    {
        /// <summary>
        /// 下拉列表
        /// </summary>
        DropDownList = 1,

        /// <summary>
        /// 单按钮
        /// </summary>
        SingleButton,
        /// <summary>
        /// 单选按钮（同 SingleButton）
        /// </summary>
        ListboxList = SingleButton
    }

    /// <summary>
    /// 计算方式类型
    /// </summary>
    public enum CalculateModeTypes
    {
        /// <summary>
        /// 固定金额
        /// </summary>
        Fixedrate = 1,

        /// <summary>
        /// 百分比
        /// </summary>
        Percentage,
    }

    /// <summary>
    /// 活动状态
    /// </summary>
    public enum ActivityStatus
    {
        /// <summary>
        /// 进行中
        /// </summary>
        InProgress,

        /// <summary>
        /// 进行中（订单仍可操作）：与 InProgress 相同
        /// </summary>
        Active = InProgress,

        NoAction = InProgress,

        NoProcess = InProgress,

        /// <summary>
        /// 已结束
        /// </summary>
        Closed,

        /// <summary>
        /// Takes the implicit value 2, right after Closed. Inserting or reordering members above it
        /// changes this stored value, while All keeps its explicit 99.
        /// </summary>
        Successed,

        /// <summary>
        /// 团购成功、团购失败（后台订单按团购结果筛选）
        /// </summary>
        GroupBuyAccess = 3,

        GroupBuyFaild = 4,

        /// <summary>
        /// 全部
        /// </summary>
        All=99
    }
}
