namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// How a new account is activated: automatically, by e-mail (offered only while the site
    /// sends e-mail) or by an administrator.
    /// </summary>
    public class AccountActivationRadioButtonList : RadioButtonList
    {
        public AccountActivationRadioButtonList()
        {
            this.Add("MemberSettings_ActivateMode_Automatic", AccountActivation.Automatic);
            if (HiContext.Current.SiteSettings.EnableEmail)
            {
                this.Add("MemberSettings_ActivateMode_Email", AccountActivation.Email);
            }
            this.Add("MemberSettings_ActivateMode_Admin", AccountActivation.Admin);
            this.RepeatDirection = RepeatDirection.Horizontal;
        }

        private void Add(string resourceKey, AccountActivation activation)
        {
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", resourceKey), ((int) activation).ToString()));
        }

        /// <summary>
        /// Automatic while nothing valid is chosen; setting a mode the list does not offer clears
        /// the choice.
        /// </summary>
        public new AccountActivation SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, out value) && Enum.IsDefined(typeof(AccountActivation), value))
                {
                    return (AccountActivation) value;
                }
                return AccountActivation.Automatic;
            }
            set
            {
                this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int) value).ToString()));
            }
        }
    }
}
