namespace Lanvoza.Common
{
    /// <summary>
    /// OneNumberAndPassword equals OneNumber plus OnePassword: 1 + 2 = 3.
    /// </summary>
    public enum RowContent
    {
        OneNumber = 1,
        OnePassword = 2,
        OneNumberAndPassword = 3,
        /// <summary>
        /// 每行一个卡号（同 OneNumber）
        /// </summary>
        Number = OneNumber,
        /// <summary>
        /// 每行一个卡号（同 OneNumber）
        /// </summary>
        UserName = OneNumber,
        /// <summary>
        /// 每行一个密码（同 OnePassword）
        /// </summary>
        Password = OnePassword,
        /// <summary>
        /// 每行卡号和密码（同 OneNumberAndPassword）
        /// </summary>
        Both = OneNumberAndPassword,
        /// <summary>
        /// 每行卡号和密码（同 OneNumberAndPassword）
        /// </summary>
        UserNamePassword = OneNumberAndPassword
    }
}
