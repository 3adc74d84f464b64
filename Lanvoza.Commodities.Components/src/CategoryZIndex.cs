namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 分类显示顺序的调整方向
    /// </summary>
    public enum CategoryZIndex
    {
        /// <summary>
        /// 与同级中显示顺序较大的下一个分类交换
        /// </summary>
        Increase = 0,

        /// <summary>
        /// 与同级中显示顺序较小的上一个分类交换
        /// </summary>
        Reduce = 1
    }
}
