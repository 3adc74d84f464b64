using System;

namespace Lanvoza.API.Integration
{
    /// <summary>
    /// 整合插件基类：与论坛等外部程序同步用户的注册、登录、改密和删除。
    /// The plug-in of an integrated application is named in the site's configuration
    /// (IntegratedApplications, application name to "Class, Assembly"); Instance builds it and hands
    /// it the integration's own settings XML (connection string, table prefix, cookie domain ...).
    /// </summary>
    public abstract class IntegrateProvider
    {
        /// <summary>
        /// 创建整合插件并以配置初始化
        /// </summary>
        /// <param name="providerType">插件类型名（Class, Assembly）</param>
        /// <param name="configStr">整合设置XML</param>
        public static IntegrateProvider Instance(string providerType, string configStr)
        {
            if (string.IsNullOrEmpty(providerType))
            {
                throw new ArgumentException("未配置整合插件", "providerType");
            }
            Type type = Type.GetType(providerType, true, true);
            IntegrateProvider provider = (IntegrateProvider)Activator.CreateInstance(type);
            provider.Init(configStr ?? string.Empty);
            return provider;
        }

        /// <summary>
        /// 初始化各配置值
        /// </summary>
        protected abstract void Init(string configStr);

        /// <summary>
        /// 获取外部程序中用户的UID
        /// </summary>
        public abstract int GetUserID(string userName);

        /// <summary>
        /// 用户注册
        /// </summary>
        public abstract void Register(string username, int gender, string password, string email, string regip, string qq, string msn);

        /// <summary>
        /// 删除用户
        /// </summary>
        public abstract void DeleteUser(int uid);

        /// <summary>
        /// 更改密码
        /// </summary>
        public abstract void ChangePassword(string username, string password);

        /// <summary>
        /// 管理员登录
        /// </summary>
        public abstract void AdminLogin(string username, string password, string reFerer);

        /// <summary>
        /// 用户登录
        /// </summary>
        public abstract void Login(string username, string password, string reFerer);

        /// <summary>
        /// 注销
        /// </summary>
        public abstract void Logout();
    }
}
