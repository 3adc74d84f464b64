/*
 * A radio button list for choosing an account activation mode. Each item's value is the name of an
 * AccountActivation member, so the typed SelectedValue can turn the enum into text with ToString
 * and back with Enum.Parse.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    public class AccountActivationRadioButtonList : RadioButtonList
    {
        public AccountActivationRadioButtonList()
        {
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_ActivateMode_Automatic"), AccountActivation.Automatic.ToString()));
            // The Email option is added only when site settings enable email, so the list holds
            // either two or three items.
            if (HiContext.Current.SiteSettings.EnableEmail)
            {
                Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_ActivateMode_Email"), AccountActivation.Email.ToString()));
            }
            Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "MemberSettings_ActivateMode_Admin"), AccountActivation.Admin.ToString()));
            RepeatDirection = RepeatDirection.Horizontal;
        }

        public AccountActivation SelectedValue
        {
            get { return (AccountActivation)Enum.Parse(typeof(AccountActivation), base.SelectedValue); }
            // If no item has the value's name, FindByValue gives null, IndexOf gives -1 and the
            // selection is cleared. For example, setting Email while email is disabled leaves
            // nothing selected.
            set { SelectedIndex = Items.IndexOf(Items.FindByValue(value.ToString())); }
        }
    }
}
