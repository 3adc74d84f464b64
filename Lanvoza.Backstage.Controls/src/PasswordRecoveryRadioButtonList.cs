/*
 * Horizontal radio list of password recovery modes, valued by enum member names. Reset by email
 * and question-and-answer are always added. The email link option is added only when site email is
 * enabled at the time the control is built. The setter falls back to the link option when the
 * requested mode has no item.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using PasswordRecovery = Lanvoza.SystemServices.PasswordRecovery;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class PasswordRecoveryRadioButtonList : RadioButtonList
    {
        public PasswordRecoveryRadioButtonList()
            : base()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_RecoveryMode_Reset")), PasswordRecovery.EmailPassword.ToString()));
            // HiContext.Current must be available when the control is constructed, because it
            // decides the item set once.
            if (HiContext.Current.SiteSettings.EnableEmail)
            {
                this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_RecoveryMode_Link")), PasswordRecovery.EmailLink.ToString()));
            }
            this.Items.Add(new ListItem(((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_RecoveryMode_QuestionAndAnswer")), PasswordRecovery.QuestionAndAnswer.ToString()));

            this.RepeatDirection = RepeatDirection.Horizontal;
        }

        /// <summary>
        /// 获得/设置用户密码恢复方式中选择的项
        /// </summary>
        public PasswordRecovery SelectedValue
        {
            get { return (PasswordRecovery)Enum.Parse(typeof(PasswordRecovery), base.SelectedValue); }
            set
            {
                // Clearing first means a failed lookup leaves nothing selected, not the previous
                // choice.
                this.ClearSelection();
                ListItem li = this.Items.FindByValue(value.ToString());
                if (li != null) { li.Selected = true; return; }
                // The fallback is EmailLink, which is itself absent when email is disabled. For
                // example, asking for EmailLink with email off fails both lookups and selects
                // nothing, and the getter then throws ArgumentException from Enum.Parse on the
                // empty value.
                li = this.Items.FindByValue(PasswordRecovery.EmailLink.ToString());
                if (li != null) { li.Selected = true; return; }
            }
        }
    }
}
