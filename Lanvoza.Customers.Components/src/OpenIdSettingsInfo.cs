/*
 * Holds one stored trusted-login row; OpenIdType is the key that OpenIdHelper compares against
 * plugin class names, ignoring case.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 已配置的信任登录方式：OpenIdType 为插件名（/OpenId/RedirectLogin.aspx?gw= 的值），Settings 为其配置
    /// </summary>
    public class OpenIdSettingsInfo
    {
        public string OpenIdType { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Settings { get; set; }
    }
}
