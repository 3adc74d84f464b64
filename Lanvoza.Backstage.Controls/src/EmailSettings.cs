/*
 * Admin form that shows and saves the site's outgoing mail settings: SMTP server, port, SSL flag,
 * login, password, admin address and a throttle value. OnInit picks the skin file, and
 * AttachChildControls finds the skin's controls by ID and wires the save button. On the first
 * request, GetEmailSettings copies the current SiteSettings into the boxes. On postback the click
 * handler copies the boxes back onto that same SiteSettings object, encrypts a newly entered
 * password and persists everything through SiteSettingsManager.Save.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// AttachChildControls fills the typed fields below by looking up controls by ID in the skin. A
	/// control of another type under one of those IDs makes its cast throw InvalidCastException.
	/// </summary>
	[ParseChildren(true)]
	[AdministerCheck(true)]
	public class EmailSettings : AdminFramedTemplatedWebControl
	{
		private TextBox txtSmtpServer;

		private YesNoRadioButtonList ynrblSmtpEnableSsl;

		private TextBox txtSmtpServerUserName;

		private TextBox txtSmtpPortNumber;

		private TextBox txtSmtpServerPassword;

		private TextBox txtSmtpServerPassword2;

		private TextBox txtAdminEmailAddress;

		private IButton btnChangeEmailSettings;

		private TextBox txtEmailThrottle;

		protected override void OnInit(EventArgs e)
		{
			// A SkinName set on the control overrides the default skin path. Either way, the path
			// is chosen before base.OnInit runs.
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Shop/Skin-EmailSettings.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.txtEmailThrottle = (TextBox)this.FindControl("txtEmailThrottle");
			this.ynrblSmtpEnableSsl = (YesNoRadioButtonList)this.FindControl("ynrblSmtpEnableSsl");
			this.txtSmtpServer = (TextBox)this.FindControl("txtSmtpServer");
			this.txtSmtpServerUserName = (TextBox)this.FindControl("txtSmtpServerUserName");
			this.txtSmtpServerPassword = (TextBox)this.FindControl("txtSmtpServerPassword");
			this.txtSmtpServerPassword2 = (TextBox)this.FindControl("txtSmtpServerPassword2");
			this.txtSmtpPortNumber = (TextBox)this.FindControl("txtSmtpPortNumber");
			this.txtAdminEmailAddress = (TextBox)this.FindControl("txtAdminEmailAddress");
			// The save button is built through ButtonManager.Create, so it is held as IButton
			// rather than as a concrete button type.
			this.btnChangeEmailSettings = ButtonManager.Create(this.FindControl("btnChangeEmailSettings"));
			this.InitializeChildControls();
			this.txtSmtpServer.Focus();
			// Stored values are copied into the form only on the first request. On postbacks the
			// boxes keep what the user submitted, and the click handler then reads those values.
			if (!base.Page.IsPostBack)
			{
				this.GetEmailSettings();
			}
		}

		public void InitializeChildControls()
		{
			// The click handler is attached only when ButtonManager.Create returned a button.
			if (this.btnChangeEmailSettings != null)
			{
                this.btnChangeEmailSettings.Click += new EventHandler(this.btnChangeEmailSettings_Click);
			}
		}

		/// <summary>
		/// Copies each box onto the shared SiteSettings instance from HiContext and then saves it.
		/// Port and throttle text go through Globals.SafeInt, with 25 and 0 passed as the defaults.
		/// </summary>
		private void btnChangeEmailSettings_Click(object sender, EventArgs e)
		{
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			siteSettings.EmailThrottle = Globals.SafeInt(this.txtEmailThrottle.Text.Trim(), 0);
			siteSettings.SmtpServer = this.txtSmtpServer.Text.Trim();
			siteSettings.SmtpEnableSsl = this.ynrblSmtpEnableSsl.SelectedValue;
			siteSettings.SmtpServerUserName = this.txtSmtpServerUserName.Text.Trim();
			siteSettings.SmtpPortNumber = Globals.SafeInt(this.txtSmtpPortNumber.Text.Trim(), 25);
			// If the two password boxes differ, the handler shows an error and returns before
			// SiteSettingsManager.Save is reached.
			if (this.txtSmtpServerPassword.Text != this.txtSmtpServerPassword2.Text)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EmailSettings", "IDS_Invalid_SmtpServerPassword_NotComp"), false);
				return;
			}
			// A blank confirmation box leaves the stored SmtpServerPassword unchanged. Any entry
			// is stored only in its EncryptSymmetric form.
			if (!string.IsNullOrEmpty(this.txtSmtpServerPassword2.Text))
			{
				siteSettings.SmtpServerPassword = Cryptographer.EncryptSymmetric(this.txtSmtpServerPassword2.Text);
			}
			siteSettings.AdminEmailAddress = this.txtAdminEmailAddress.Text.Trim();
			SiteSettingsManager.Save(siteSettings);
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EmailSettings", "IDS_btnChangeEmailSettings_Click_Msg_OK"), true);
		}

		/// <summary>
		/// Loads the form from the current SiteSettings. Numbers are formatted with the invariant
		/// culture, so 1000 becomes "1000" with no culture-specific group separator.
		/// </summary>
		public void GetEmailSettings()
		{
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			this.txtEmailThrottle.Text = siteSettings.EmailThrottle.ToString(CultureInfo.InvariantCulture);
			this.txtSmtpServer.Text = siteSettings.SmtpServer;
			this.ynrblSmtpEnableSsl.SelectedValue = siteSettings.SmtpEnableSsl;
			this.txtSmtpServerUserName.Text = siteSettings.SmtpServerUserName;
			// Both boxes stay empty, so an untouched form passes the match check and keeps the
			// stored password.
			if (!string.IsNullOrEmpty(siteSettings.SmtpServerPassword))
			{
				this.txtSmtpServerPassword.Attributes.Remove("value");
				this.txtSmtpServerPassword2.Attributes.Remove("value");
			}
			this.txtSmtpPortNumber.Text = siteSettings.SmtpPortNumber.ToString(CultureInfo.InvariantCulture);
			this.txtAdminEmailAddress.Text = siteSettings.AdminEmailAddress;
		}
	}
}
