namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 买家留言类型
    /// </summary>
    public enum LeaveWordUserType
    {
        /// <summary>
        /// 代理商
        /// </summary>
        Agent = 1,

        /// <summary>
        /// 客户
        /// </summary>
        Member = 2,

        /// <summary>
        /// 管理员
        /// </summary>
        Admin = 3,

        /// <summary>
        /// 后台用户：与 Admin 相同
        /// </summary>
        BackUser = Admin
        
    }
}
