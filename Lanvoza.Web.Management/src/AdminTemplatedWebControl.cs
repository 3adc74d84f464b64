/*
 * Base for all admin controls. OnInit runs the access check before the base initialisation.
 * ShowMsg writes results into a child control with the ID "Status". Access requires a manager
 * account. Non-administrators are also turned away by an AdministerCheckAttribute with
 * AdministratorOnly set, or by a PrivilegeCheckAttribute naming a privilege they lack.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Reflection;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 管理员基础类,用于管理员页面
    /// </summary>
    public abstract class AdminTemplatedWebControl : TemplatedWebControl
    {
        StatusMessage status;
        protected AdminTemplatedWebControl()
            : base()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // Each redirect in the check passes true, which ends the response, so a denied user
            // never reaches the base initialisation.
            this.CheckPageAccess();
            base.OnInit(e);
        }

        /// <summary>
        /// 提示操作消息
        /// </summary>
        /// <param name="msg">The message.</param>
        protected virtual void ShowMsg(string msg, bool success)
        {
            this.ShowMsg(msg, success, false);
        }
        protected virtual void ShowMsg(string msg, bool success, bool isWarning)
        {
            status = (StatusMessage)this.FindControl("Status");
            // If the template has no "Status" control, the message is dropped without any error.
            if (status != null)
            {
                status.Success = success;
                status.IsWarning = isWarning;
                status.Text = msg;
                status.Visible = true;
            }
        }

        /// <summary>
        /// 检查用户是否有对当前页面的访问权限
        /// </summary>
        private void CheckPageAccess()
        {
            User user = HiContext.Current.User;

            if (!user.IsManager)
            {
                Page.Response.Redirect(Globals.GetSiteUrls().Login, true);
            }

            // Administrators skip both attribute checks, so a manager who is an administrator
            // reaches every page.
            if (!user.IsAdministrator)
            {
                AdministerCheckAttribute administerCheckAttribute = (AdministerCheckAttribute)Attribute.GetCustomAttribute(this.GetType(), typeof(AdministerCheckAttribute));
                if (administerCheckAttribute != null && administerCheckAttribute.AdministratorOnly)
                {
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccessDenied_Clean"), true);
                }

                PrivilegeCheckAttribute privilegeCheckAttribute = (PrivilegeCheckAttribute)Attribute.GetCustomAttribute(this.GetType(), typeof(PrivilegeCheckAttribute));
                if (privilegeCheckAttribute != null && !user.HasPrivilege(privilegeCheckAttribute.Privilege))
                {
                    // The name of the missing privilege is passed as the argument of the
                    // access-denied URL.
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccessDenied", privilegeCheckAttribute.Privilege.ToString()), true);
                }
            }
        }
    }
}
