namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品属性的使用方式。一种方式在不同页面有不同的叫法，同值的名称指同一种方式：
    /// 查询属性（发布商品时从可选值中选填，前台按它筛选）、自行填写的规格、从可选值中选择的规格。
    /// 规格（UserInput、SelectSingle）用于生成商品的 SKU。
    /// </summary>
    public enum AttributeUseageMode
    {
        /// <summary>
        /// 仅展示，发布商品时不填写
        /// </summary>
        View = 0,

        /// <summary>
        /// 查询属性
        /// </summary>
        AppendQuery = 1,
        SearchSelect = 1,
        TextSearch = 1,
        MultiValue = 1,

        /// <summary>
        /// 自行填写的规格
        /// </summary>
        Write = 2,
        UserInput = 2,

        /// <summary>
        /// 从可选值中选择的规格
        /// </summary>
        Choose = 3,
        SelectSingle = 3
    }
}
