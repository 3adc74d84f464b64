/*
 * Shows the site's registration settings in an admin form and saves the edited values back.
 * AttachChildControls finds each child control by ID, wires the save button, and fills the form
 * from HiContext.Current.SiteSettings only on first load. On click, the handler copies the posted
 * form values onto that settings object and stops if the terms text is empty. Otherwise it saves
 * the object through SiteSettingsManager and refills the form from the settings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using FredCK.FCKeditorV2;

namespace Lanvoza.Web.Management
{
	[AdministerCheck(true), ParseChildren(true)]
    public class RegistrationSettings : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// The fields are assigned in AttachChildControls by FindControl. A missing ID leaves a
		/// field null, and a control of another type with that ID makes the cast throw.
		/// </summary>
		private AllowLoginRadioButtonList ynrblAllowLogin;
		private YesNoRadioButtonList ynrblAllowNewUserRegistration;
		private TextBox txtMinDrawMoney;
		private FCKeditor fkTermsOfService;
		private TextBox txtShippingAddressQuantity;
		private TextBox txtMemberPaymentModeQuantity;
		private AccountActivationRadioButtonList aarbAccountActivation;
		private IButton btnChangeRegistrationSettings;
		protected override void AttachChildControls()
		{
            this.ynrblAllowLogin = (AllowLoginRadioButtonList)this.FindControl("ynrblAllowLogin");
            this.ynrblAllowNewUserRegistration = (YesNoRadioButtonList)this.FindControl("ynrblAllowNewUserRegistration");
            this.txtMinDrawMoney = (TextBox)this.FindControl("txtMinDrawMoney");
            this.fkTermsOfService = (FCKeditor)this.FindControl("fkTermsOfService");
            this.txtShippingAddressQuantity = (TextBox)this.FindControl("txtShippingAddressQuantity");
            this.txtMemberPaymentModeQuantity = (TextBox)this.FindControl("txtMemberPaymentModeQuantity");
            this.aarbAccountActivation = (AccountActivationRadioButtonList)this.FindControl("aarbAccountActivation");
            this.btnChangeRegistrationSettings = ButtonManager.Create(this.FindControl("btnChangeRegistrationSettings"));
            // The click handler is wired on every request, postbacks included, because event
            // subscriptions do not carry over between requests.
            this.InitializeChildControls();
			// On postback the form is not refilled, so the click handler reads the values the user
			// posted instead of the stored ones.
			if (!Page.IsPostBack)
			{
				this.GetRegistrationSettings();
			}
		}
		public void InitializeChildControls()
		{
			// Without the button, no handler is wired and this control has no save path.
			if (this.btnChangeRegistrationSettings != null)
			{
				this.btnChangeRegistrationSettings.Click += new EventHandler(this.btnChangeRegistrationSettings_Click);
			}

		}
		private void btnChangeRegistrationSettings_Click(object sender, EventArgs e)
		{
            // The handler changes the object returned by HiContext.Current.SiteSettings directly;
            // it does not edit a copy.
            SiteSettings settings = HiContext.Current.SiteSettings;
			settings.AllowLogin = ynrblAllowLogin.SelectedValue;
			settings.AllowNewUserRegistration = ynrblAllowNewUserRegistration.SelectedValue;
			settings.MinDrawMoney = Globals.SafeDecimal(txtMinDrawMoney.Text.Trim(), 0);
			// An empty terms text stops the save before anything is written. Values already copied
			// into the settings object above are not saved by this click.
			if (fkTermsOfService.Value.Length <= 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_Message_TermsOfServiceNull"), false);
				return;
			}
			settings.TermsOfService = fkTermsOfService.Value;
			// A blank or invalid shipping address limit becomes 5, and a blank payment mode limit
			// becomes 0.
			settings.ShippingAddressQuantity =Globals.SafeInt( txtShippingAddressQuantity.Text.Trim(),5);
            settings.MemberPaymentModeQuantity = Globals.SafeInt(txtMemberPaymentModeQuantity.Text.Trim(),0);
			settings.AccountActivation = aarbAccountActivation.SelectedValue;
			// The success message is shown only after Save returns, so an exception from Save
			// skips both the message and the reload.
			SiteSettingsManager.Save(settings);
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RegistrationSettings", "IDS_btnRegistrationSettings_Click_OK_Msg"), true);
			// Reloads the form after saving so it shows the stored values.
			this.GetRegistrationSettings();
		}
		/// <summary>
		/// Called on the first load and again after each save. Every field is overwritten from the
		/// current settings object.
		/// </summary>
		public void GetRegistrationSettings()
		{

            SiteSettings settings = HiContext.Current.SiteSettings;
			ynrblAllowLogin.SelectedValue = settings.AllowLogin;
			ynrblAllowNewUserRegistration.SelectedValue = settings.AllowNewUserRegistration;
            // The invariant culture always formats the decimal with a dot, so 12.5 shows as "12.5"
            // whatever the server culture is.
            this.txtMinDrawMoney.Text = settings.MinDrawMoney.ToString(CultureInfo.InvariantCulture);
			// With no saved terms, the editor shows the default text from resources. Saving the
			// form then stores that text as the terms.
			if (string.IsNullOrEmpty(settings.TermsOfService))
			{
                this.fkTermsOfService.Value = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DefaultTermsOfService");
			}
			else
			{
				fkTermsOfService.Value = settings.TermsOfService;
			}
            this.txtShippingAddressQuantity.Text = settings.ShippingAddressQuantity.ToString(CultureInfo.InvariantCulture);
            this.txtMemberPaymentModeQuantity.Text = settings.MemberPaymentModeQuantity.ToString(CultureInfo.InvariantCulture);
			aarbAccountActivation.SelectedValue = settings.AccountActivation;
		}
	}
}
