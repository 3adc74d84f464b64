/*
 * Admin control for viewing, saving and testing the site's outgoing SMTP mail settings.
 * AttachChildControls finds the template's controls and wires the two button handlers. On first
 * load only, it fills the form from the current SiteSettings through GetEmailSettings. The save
 * handler copies form values into that same SiteSettings object, encrypts a newly typed password,
 * saves, and reloads the form. The test handler sends one message to the signed-in user using the
 * values now in the form, decrypting the stored password when the password box is blank.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Messages;
    using Lanvoza.SystemServices;
    using ASPNET.WebControls;
    using Lanvoza.Web.Controls;
    using System;
    using System.Globalization;
    using System.Net.Mail;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.EmailSettings)]
    public class EmailSettings : AdminFramedTemplatedWebControl
    {
        private IButton btnChangeEmailSettings;
        private IButton btnTestEmailSettings;
        private TextBox txtAdminEmailAddress;
        private TextBox txtEmailThrottle;
        private TextBox txtSmtpPortNumber;
        private TextBox txtSmtpServer;
        private TextBox txtSmtpServerPassword;
        private TextBox txtSmtpServerPassword2;
        private TextBox txtSmtpServerUserName;
        private YesNoRadioButtonList ynrblSmtpEnableSsl;

        protected override void AttachChildControls()
        {
            this.txtEmailThrottle = (TextBox) this.FindControl("txtEmailThrottle");
            this.ynrblSmtpEnableSsl = (YesNoRadioButtonList) this.FindControl("ynrblSmtpEnableSsl");
            this.txtSmtpServer = (TextBox) this.FindControl("txtSmtpServer");
            this.txtSmtpServerUserName = (TextBox) this.FindControl("txtSmtpServerUserName");
            this.txtSmtpServerPassword = (TextBox) this.FindControl("txtSmtpServerPassword");
            this.txtSmtpServerPassword2 = (TextBox) this.FindControl("txtSmtpServerPassword2");
            this.txtSmtpPortNumber = (TextBox) this.FindControl("txtSmtpPortNumber");
            this.txtAdminEmailAddress = (TextBox) this.FindControl("txtAdminEmailAddress");
            this.btnChangeEmailSettings = ButtonManager.Create(this.FindControl("btnChangeEmailSettings"));
            this.btnTestEmailSettings = ButtonManager.Create(this.FindControl("btnTestEmailSettings"));
            this.InitializeChildControls();
            this.txtSmtpServer.Focus();
            // Only on first load, because on postback the boxes already hold the posted values and
            // reloading here would overwrite the user's edits before the click handler reads them.
            if (!this.Page.IsPostBack)
            {
                this.GetEmailSettings();
            }
        }

        /// <summary>
        /// The non-password fields are written into the live SiteSettings object before the
        /// password comparison, so on a mismatch they change in memory but Save is not called.
        /// </summary>
        private void btnChangeEmailSettings_Click(object sender, EventArgs e)
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            siteSettings.EmailThrottle = Globals.SafeInt(this.txtEmailThrottle.Text.Trim(), 0);
            siteSettings.SmtpServer = this.txtSmtpServer.Text.Trim();
            siteSettings.SmtpEnableSsl = this.ynrblSmtpEnableSsl.SelectedValue;
            siteSettings.SmtpServerUserName = this.txtSmtpServerUserName.Text.Trim();
            siteSettings.SmtpPortNumber = Globals.SafeInt(this.txtSmtpPortNumber.Text.Trim(), 25);
            // Both boxes are compared untrimmed, so a trailing space in only one of them counts as
            // a mismatch.
            if (this.txtSmtpServerPassword.Text != this.txtSmtpServerPassword2.Text)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EmailSettings", "IDS_Invalid_SmtpServerPassword_NotComp"), false);
            }
            else
            {
                // The boxes match here, so an empty confirmation means both are empty; the stored
                // encrypted password is then left unchanged, letting the form be saved without
                // retyping it.
                if (!string.IsNullOrEmpty(this.txtSmtpServerPassword2.Text))
                {
                    using (HiCryptographer cryptographer = new HiCryptographer(false, true))
                    {
                        siteSettings.SmtpServerPassword = cryptographer.Encrypt(this.txtSmtpServerPassword2.Text);
                    }
                }
                siteSettings.AdminEmailAddress = this.txtAdminEmailAddress.Text.Trim();
                SiteSettingsManager.Save(siteSettings);
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EmailSettings", "IDS_btnChangeEmailSettings_Click_Msg_OK"), true);
                // Reloads the form from the settings just saved, so the boxes show the stored
                // values and the password boxes are cleared.
                this.GetEmailSettings();
            }
        }

        /// <summary>
        /// Tests the form's current, possibly unsaved values, so settings can be tried before they
        /// are stored.
        /// </summary>
        private void btnTestEmailSettings_Click(object sender, EventArgs e)
        {
            string email = HiContext.Current.User.Email;
            if (string.IsNullOrEmpty(email))
            {
                this.ShowMsg(string.Format("您好{0}，您的用户邮件不存在请填写好后再测试", HiContext.Current.User.Username), false);
            }
            else
            {
                // The sender is the admin address box and the recipient is the signed-in user's
                // own email.
                MailMessage message = new MailMessage(this.txtAdminEmailAddress.Text.Trim(), email, "This is a test email", "Success");
                string smtpPassword = this.txtSmtpServerPassword.Text.Trim();
                string storedPassword = HiContext.Current.SiteSettings.SmtpServerPassword;
                // A blank password box with a stored password means the stored one is used,
                // decrypted because the settings keep it only in encrypted form.
                if (string.IsNullOrEmpty(smtpPassword) && !string.IsNullOrEmpty(storedPassword))
                {
                    using (HiCryptographer cryptographer = new HiCryptographer(true, false))
                    {
                        smtpPassword = cryptographer.Decrypt(storedPassword);
                    }
                }
                // The port is parsed with Convert.ToInt32 rather than SafeInt as in the save path,
                // so the box must hold a number here.
                if (Emails.SendTestEmail(message, this.txtSmtpServer.Text.Trim(), Convert.ToInt32(this.txtSmtpPortNumber.Text.Trim()), this.txtSmtpServerUserName.Text.Trim(), smtpPassword, this.ynrblSmtpEnableSsl.SelectedValue))
                {
                    this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("EmailSettings", "IDM_btnTestEmailSettings_Click_Msg_OK"), email), true);
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EmailSettings", "IDM_btnTestEmailSettings_Click_Msg_NO"), false);
                }
                // Setting the value attribute makes both password boxes render the typed password
                // again after this postback, with the confirmation matching it so a following save
                // passes the comparison.
                this.txtSmtpServerPassword.Attributes.Add("value", this.txtSmtpServerPassword.Text.Trim());
                this.txtSmtpServerPassword2.Attributes.Add("value", this.txtSmtpServerPassword.Text.Trim());
            }
        }

        /// <summary>
        /// Passwords are not loaded, so their boxes stay empty and a later test falls back to the
        /// stored value.
        /// </summary>
        public void GetEmailSettings()
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // Invariant culture keeps the numbers free of culture-specific formatting when they
            // are parsed back on save.
            this.txtEmailThrottle.Text = siteSettings.EmailThrottle.ToString(CultureInfo.InvariantCulture);
            this.txtSmtpServer.Text = siteSettings.SmtpServer;
            this.ynrblSmtpEnableSsl.SelectedValue = siteSettings.SmtpEnableSsl;
            this.txtSmtpServerUserName.Text = siteSettings.SmtpServerUserName;
            this.txtSmtpPortNumber.Text = siteSettings.SmtpPortNumber.ToString(CultureInfo.InvariantCulture);
            this.txtAdminEmailAddress.Text = siteSettings.AdminEmailAddress;
        }

        /// <summary>
        /// Each button is checked for null separately, so a template may omit one and the other is
        /// still wired.
        /// </summary>
        public void InitializeChildControls()
        {
            if (this.btnChangeEmailSettings != null)
            {
                this.btnChangeEmailSettings.Click += new EventHandler(this.btnChangeEmailSettings_Click);
            }
            if (this.btnTestEmailSettings != null)
            {
                this.btnTestEmailSettings.Click += new EventHandler(this.btnTestEmailSettings_Click);
            }
        }
    }
}
