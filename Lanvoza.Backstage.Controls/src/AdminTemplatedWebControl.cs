/*
 * Serves as a base for admin templated controls: it blocks users who lack access and gives
 * subclasses a way to show a status message. OnInit runs CheckPageAccess before base.OnInit, so a
 * rejected user gets AccessDeniedException before any base initialization. ShowMsg finds the
 * "Status" control again on every call and sets its text, flags and visibility.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using System;
    using System.Reflection;

    public abstract class AdminTemplatedWebControl : TemplatedWebControl
    {
        private StatusMessage status;

        protected AdminTemplatedWebControl()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            this.CheckPageAccess();
            base.OnInit(e);
        }

        protected virtual void ShowMsg(string msg, bool success)
        {
            this.ShowMsg(msg, success, false);
        }

        /// <summary>
        /// If the template has no "Status" control, the message is silently dropped.
        /// </summary>
        protected virtual void ShowMsg(string msg, bool success, bool isWarning)
        {
            this.status = (StatusMessage) this.FindControl("Status");
            if (this.status != null)
            {
                this.status.Success = success;
                this.status.IsWarning = isWarning;
                this.status.Text = msg;
                this.status.Visible = true;
            }
        }

        /// <summary>
        /// Non-managers are always rejected, and administrators skip both attribute checks. For
        /// other managers, base.GetType() yields the runtime subclass, so its attributes apply.
        /// AdministratorOnly rejects them outright, and a PrivilegeCheckAttribute requires
        /// HasPrivilege with its ResourceId and OperationId.
        /// </summary>
        private void CheckPageAccess()
        {
            User user = HiContext.Current.User;
            if (!user.IsManager)
            {
                throw new AccessDeniedException();
            }
            if (!user.IsAdministrator)
            {
                AdministerCheckAttribute administerCheck = Attribute.GetCustomAttribute(base.GetType(), typeof(AdministerCheckAttribute)) as AdministerCheckAttribute;
                if ((administerCheck != null) && administerCheck.AdministratorOnly)
                {
                    throw new AccessDeniedException();
                }
                PrivilegeCheckAttribute privilegeCheck = Attribute.GetCustomAttribute(base.GetType(), typeof(PrivilegeCheckAttribute)) as PrivilegeCheckAttribute;
                if ((privilegeCheck != null) && !user.HasPrivilege(privilegeCheck.ResourceId, privilegeCheck.OperationId))
                {
                    throw new AccessDeniedException();
                }
            }
        }
    }
}
