/*
 * Edits the site-wide registration and membership settings held in HiContext.Current.SiteSettings.
 * On the first GET, GetRegistrationSettings copies each setting into its form control. The save
 * button copies the controls back, rejects empty terms of service, and persists through
 * SiteSettingsManager.Save. Viewing is gated by the SiteMemberRegistrationSettingsView privilege
 * attribute.
 */
namespace Lanvoza.Backstage.Controls
{
    using FredCK.FCKeditorV2;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Resource.SiteMemberRegistrationSettingsView)]
    public class RegistrationSettings : AdminFramedTemplatedWebControl
    {
        private AllowLoginRadioButtonList ynrblAllowLogin;
        private YesNoRadioButtonList ynrblAllowNewUserRegistration;
        private TextBox txtMinDrawMoney;
        private FCKeditor fkTermsOfService;
        private TextBox txtShippingAddressQuantity;
        private TextBox txtMemberPaymentModeQuantity;
        private TextBox txtAvatarHeight;
        private TextBox txtAvatarWidth;
        private YesNoRadioButtonList ynrblEnableAvatars;
        private AccountActivationRadioButtonList aarbAccountActivation;
        private PasswordRecoveryRadioButtonList dropPasswordRecovery;
        private IButton btnChangeRegistrationSettings;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Membership/Skin-RegistrationSettings.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.ynrblAllowLogin = (AllowLoginRadioButtonList) this.FindControl("ynrblAllowLogin");
            this.ynrblAllowNewUserRegistration = (YesNoRadioButtonList) this.FindControl("ynrblAllowNewUserRegistration");
            this.txtMinDrawMoney = (TextBox) this.FindControl("txtMinDrawMoney");
            this.fkTermsOfService = (FCKeditor) this.FindControl("fkTermsOfService");
            this.txtShippingAddressQuantity = (TextBox) this.FindControl("txtShippingAddressQuantity");
            this.txtMemberPaymentModeQuantity = (TextBox) this.FindControl("txtMemberPaymentModeQuantity");
            this.txtAvatarHeight = (TextBox) this.FindControl("txtAvatarHeight");
            this.txtAvatarWidth = (TextBox) this.FindControl("txtAvatarWidth");
            this.ynrblEnableAvatars = (YesNoRadioButtonList) this.FindControl("ynrblEnableAvatars");
            this.aarbAccountActivation = (AccountActivationRadioButtonList) this.FindControl("aarbAccountActivation");
            this.dropPasswordRecovery = (PasswordRecoveryRadioButtonList) this.FindControl("dropPasswordRecovery");
            this.btnChangeRegistrationSettings = ButtonManager.Create(this.FindControl("btnChangeRegistrationSettings"));
            // Wires the save handler on every request, before the first-load fill, so a postback
            // click reaches btnChangeRegistrationSettings_Click.
            this.InitializeChildControls();
            if (!this.Page.IsPostBack)
            {
                this.GetRegistrationSettings();
            }
        }

        public void InitializeChildControls()
        {
            // The null check lets a skin omit the save button, which leaves the page read-only.
            if (this.btnChangeRegistrationSettings != null)
            {
                this.btnChangeRegistrationSettings.Click += new EventHandler(this.btnChangeRegistrationSettings_Click);
            }
        }

        private void btnChangeRegistrationSettings_Click(object sender, EventArgs e)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // These first three values are assigned to the settings object before the terms check.
            // SiteSettingsManager.Save is called only when the terms are non-empty.
            siteSettings.AllowLogin = this.ynrblAllowLogin.SelectedValue;
            siteSettings.AllowNewUserRegistration = this.ynrblAllowNewUserRegistration.SelectedValue;
            // Text that cannot be parsed becomes a minimum withdrawal of 0.
            siteSettings.MinDrawMoney = Globals.SafeDecimal(this.txtMinDrawMoney.Text.Trim(), 0M);
            if (this.fkTermsOfService.Value.Length <= 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_Message_TermsOfServiceNull"), false);
            }
            else
            {
                // Script tags are stripped from the editor HTML before it is stored.
                siteSettings.TermsOfService = Globals.StripScriptTags(this.fkTermsOfService.Value);
                // Unparseable input falls back to a fixed default per field: 5 shipping addresses,
                // 0 payment modes, and 80 for avatar height and width. For example, "abc" becomes
                // 5.
                siteSettings.ShippingAddressQuantity = Globals.SafeInt(this.txtShippingAddressQuantity.Text.Trim(), 5);
                siteSettings.MemberPaymentModeQuantity = Globals.SafeInt(this.txtMemberPaymentModeQuantity.Text.Trim(), 0);
                siteSettings.AvatarHeight = Globals.SafeInt(this.txtAvatarHeight.Text.Trim(), 80);
                // Unlike the other numeric fields, the width text is not trimmed before parsing.
                siteSettings.AvatarWidth = Globals.SafeInt(this.txtAvatarWidth.Text, 80);
                siteSettings.EnableAvatars = this.ynrblEnableAvatars.SelectedValue;
                siteSettings.AccountActivation = this.aarbAccountActivation.SelectedValue;
                siteSettings.PasswordRecovery = this.dropPasswordRecovery.SelectedValue;
                SiteSettingsManager.Save(siteSettings);
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_btnRegistrationSettings_Click_OK_Msg"), true);
            }
        }

        /// <summary>
        /// Called only on the first GET. On postback the controls keep the values the user posted.
        /// </summary>
        public void GetRegistrationSettings()
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            this.ynrblAllowLogin.SelectedValue = siteSettings.AllowLogin;
            this.ynrblAllowNewUserRegistration.SelectedValue = siteSettings.AllowNewUserRegistration;
            // Numbers are written in invariant culture, so a MinDrawMoney of 12.5 shows as "12.5"
            // whatever the server culture.
            this.txtMinDrawMoney.Text = siteSettings.MinDrawMoney.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(siteSettings.TermsOfService))
            {
                // Empty stored terms are replaced in the editor by the default text from global
                // resources, so a first save already has terms to pass the check.
                this.fkTermsOfService.Value = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_DefaultTermsOfService");
            }
            else
            {
                this.fkTermsOfService.Value = siteSettings.TermsOfService;
            }
            this.txtShippingAddressQuantity.Text = siteSettings.ShippingAddressQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.txtMemberPaymentModeQuantity.Text = siteSettings.MemberPaymentModeQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.txtAvatarHeight.Text = siteSettings.AvatarHeight.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.txtAvatarWidth.Text = siteSettings.AvatarWidth.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.ynrblEnableAvatars.SelectedValue = siteSettings.EnableAvatars;
            this.aarbAccountActivation.SelectedValue = siteSettings.AccountActivation;
            this.dropPasswordRecovery.SelectedValue = siteSettings.PasswordRecovery;
        }
    }
}
