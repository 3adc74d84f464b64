/*
 * Runs an admin form for one payment mode. AttachChildControls binds the template's controls and,
 * on the first request, fills the gateway list and shows the rows for its selection. A gateway
 * change on postback runs DisplayControls again. On the first request, a mode passed to the Item
 * setter is copied into the fields in OnPreRender. IsValid checks the fields against the rows
 * DisplayControls last showed, and the Item getter builds a fresh PaymentModeInfo from them, with
 * AllowRecharge carried in view state from load to save.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using kindeditor.Net;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// The payment mode form shared by AddPaymentMode and EditPaymentMode: the gateway chosen in
    /// dropPayInterface decides which key, password and partner rows are shown and required.
    /// </summary>
    [ParseChildren(true)]
    public class PaymentModeView : AdminTemplatedWebControl
    {
        /// <summary>
        /// These rows are shown or hidden by DisplayControls from the chosen gateway's attributes,
        /// and IsValid requires a field only while its row is visible.
        /// </summary>
        private HtmlTableRow tblrImage;
        private HtmlTableRow tblrSecretKey;
        private HtmlTableRow tblrSecondKey;
        private HtmlTableRow tblrPassword;
        private HtmlTableRow tblrPartner;
        private HtmlTableRow tblrMerchantCode;
        private HyperLink hlinkImage;
        private Label lblimage;
        private PayInterfaceDropDownList dropPayInterface;
        private TextBox txtName;
        private TextBox txtMerchantCode;
        private TextBox txtEmailAddress;
        private TextBox txtSecretKey;
        private TextBox txtSecondKey;
        private TextBox txtPassword;
        private TextBox txtPartner;
        private TextBox txtCharge;
        private TextBox txtDisplaySequence;
        private CheckBox chkIsPercent;
        private KindeditorControl fcContent;
        /// <summary>
        /// Set only through the Item setter and read only in OnPreRender on the first request; null
        /// for a new mode.
        /// </summary>
        private PaymentModeInfo item;
        /// <summary>
        /// Cleared at the start of every IsValid read, so it never holds messages from an earlier
        /// check.
        /// </summary>
        private string errorMessage = string.Empty;

        protected override void AttachChildControls()
        {
            // Each control must exist in the template with this ID and type: a wrong type throws
            // InvalidCastException here, and a missing one leaves a null field that fails when
            // first used.
            this.tblrImage = (HtmlTableRow)this.FindControl("tblrImage");
            this.tblrSecretKey = (HtmlTableRow)this.FindControl("tblrSecretKey");
            this.tblrSecondKey = (HtmlTableRow)this.FindControl("tblrSecondKey");
            this.tblrPassword = (HtmlTableRow)this.FindControl("tblrPassword");
            this.tblrPartner = (HtmlTableRow)this.FindControl("tblrPartner");
            this.tblrMerchantCode = (HtmlTableRow)this.FindControl("tblrMerchantCode");
            this.hlinkImage = (HyperLink)this.FindControl("hlinkImage");
            this.lblimage = (Label)this.FindControl("lblimage");
            this.dropPayInterface = (PayInterfaceDropDownList)this.FindControl("dropPayInterface");
            this.txtName = (TextBox)this.FindControl("txtName");
            this.txtMerchantCode = (TextBox)this.FindControl("txtMerchantCode");
            this.txtEmailAddress = (TextBox)this.FindControl("txtEmailAddress");
            this.txtSecretKey = (TextBox)this.FindControl("txtSecretKey");
            this.txtSecondKey = (TextBox)this.FindControl("txtSecondKey");
            this.txtPassword = (TextBox)this.FindControl("txtPassword");
            this.txtPartner = (TextBox)this.FindControl("txtPartner");
            this.txtCharge = (TextBox)this.FindControl("txtCharge");
            this.txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            this.chkIsPercent = (CheckBox)this.FindControl("chkIsPercent");
            this.fcContent = (KindeditorControl)this.FindControl("fcContent");
            // Attached on every request, postbacks included, so a changed gateway selection
            // reaches DisplayControls.
            this.dropPayInterface.SelectedIndexChanged += new EventHandler(this.dropPayInterface_SelectedIndexChanged);
            if (!this.Page.IsPostBack)
            {
                // Bound only on the first request; on postback the list keeps its items from its
                // own state. With no selection, DisplayControls hides every gateway row.
                this.dropPayInterface.DataBind();
                this.DisplayControls();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // EditPaymentMode sets Item after the children are attached, so the saved mode is
            // shown here, once, on the first request.
            if (!this.Page.IsPostBack && this.item != null)
            {
                // Makes sure the fields were bound before they are written.
                this.EnsureChildControls();
                // The gateway is selected before DisplayControls so the rows shown match the saved
                // mode. A Gateway value that is not among the list items makes this setter throw
                // ArgumentOutOfRangeException.
                this.dropPayInterface.SelectedValue = this.item.Gateway;
                this.DisplayControls();
                // Name, email and partner are decoded because the Item getter HTML-encodes them on
                // save; the other fields are shown as stored.
                this.txtName.Text = Globals.HtmlDecode(this.item.Name);
                this.txtMerchantCode.Text = this.item.MerchantCode;
                this.fcContent.Text = this.item.Description;
                this.txtEmailAddress.Text = string.IsNullOrEmpty(this.item.EmailAddress) ? string.Empty : Globals.HtmlDecode(this.item.EmailAddress);
                // Invariant culture keeps the text independent of the server locale, e.g. a charge
                // of 5 shows as "5.00" and a sequence of 3 as "3".
                this.txtDisplaySequence.Text = this.item.DisplaySequence.ToString(CultureInfo.InvariantCulture);
                this.txtSecretKey.Text = this.item.SecretKey;
                this.txtSecondKey.Text = this.item.SecondKey;
                this.txtCharge.Text = this.item.Charge.ToString("F2", CultureInfo.InvariantCulture);
                this.chkIsPercent.Checked = this.item.IsPercent;
                this.txtPassword.Text = this.item.Password;
                this.txtPartner.Text = string.IsNullOrEmpty(this.item.Partner) ? string.Empty : Globals.HtmlDecode(this.item.Partner);
                // Kept in view state so the Item getter can return it on the save postback, when
                // item is no longer set.
                this.ViewState["AllowRecharge"] = this.item.AllowRecharge;
            }
            base.OnPreRender(e);
        }

        /// <summary>
        /// Only re-applies row visibility; values already typed in hidden rows stay in their text
        /// boxes.
        /// </summary>
        private void dropPayInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DisplayControls();
        }

        /// <summary>
        /// The messages of the last IsValid check.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.errorMessage; }
        }

        /// <summary>
        /// A gateway must be chosen; the name is required (at most 200 characters); a shown
        /// merchant code, key or password row must be filled; the charge must be a number of 0 or more.
        /// </summary>
        public bool IsValid
        {
            get
            {
                this.EnsureChildControls();
                this.errorMessage = string.Empty;
                // An empty gateway stops the check at once, so this is then the only message.
                if (string.IsNullOrEmpty(this.dropPayInterface.SelectedValue))
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_SelectPayInterface"));
                    return false;
                }
                bool valid = true;
                string name = this.txtName.Text.Trim();
                // The name is trimmed first, so a name of only spaces counts as empty, and the 200
                // limit applies to the trimmed length.
                if (name.Length == 0)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentModeName_NotInput"));
                    valid = false;
                }
                if (name.Length > 200)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentModeName_OutLength"));
                    valid = false;
                }
                // Email and partner are never required, even when their rows are shown.
                if (this.tblrMerchantCode.Visible && this.txtMerchantCode.Text.Trim().Length == 0)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_MerchantCode_NotInput"));
                    valid = false;
                }
                if (this.tblrSecretKey.Visible && this.txtSecretKey.Text.Trim().Length == 0)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_SecretKey_NotInput"));
                    valid = false;
                }
                if (this.tblrSecondKey.Visible && this.txtSecondKey.Text.Trim().Length == 0)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_SecondKey_NotInput"));
                    valid = false;
                }
                if (this.tblrPassword.Visible && this.txtPassword.Text.Trim().Length == 0)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_Password_NotInput"));
                    valid = false;
                }
                if (Globals.SafeDecimal(this.txtCharge.Text.Trim(), -1) <= -1)
                {
                    this.errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentMode_Charge_Error"));
                    valid = false;
                }
                return valid;
            }
        }

        /// <summary>
        /// Read: a new mode built from the form (ModeId from the modeId query value, -1 without
        /// one). Set: the mode the form shows on the first request.
        /// </summary>
        public PaymentModeInfo Item
        {
            get
            {
                // Lets the getter run even if child controls were not created yet in this request.
                this.EnsureChildControls();
                PaymentModeInfo info = new PaymentModeInfo();
                info.ModeId = Globals.SafeInt(this.Page.Request.QueryString["modeId"], -1);
                // Only name, email and partner are HTML-encoded; keys, password and merchant code
                // are saved trimmed but otherwise as typed.
                info.Name = Globals.HtmlEncode(this.txtName.Text.Trim());
                info.Gateway = this.dropPayInterface.SelectedValue;
                info.Description = this.fcContent.Text.Trim();
                info.MerchantCode = this.txtMerchantCode.Text.Trim();
                info.EmailAddress = Globals.HtmlEncode(this.txtEmailAddress.Text.Trim());
                info.SecretKey = this.txtSecretKey.Text.Trim();
                info.SecondKey = this.txtSecondKey.Text.Trim();
                info.Password = this.txtPassword.Text.Trim();
                info.Partner = Globals.HtmlEncode(this.txtPartner.Text.Trim());
                info.DisplaySequence = Globals.SafeInt(this.txtDisplaySequence.Text.Trim(), -1);
                info.Charge = Globals.SafeDecimal(this.txtCharge.Text.Trim(), 0);
                info.IsPercent = this.chkIsPercent.Checked;
                // The form has no field for it, so an edited mode keeps what it had.
                info.AllowRecharge = this.ViewState["AllowRecharge"] != null && (bool)this.ViewState["AllowRecharge"];
                return info;
            }
            set
            {
                this.item = value;
            }
        }

        /// <summary>
        /// Shows the rows the chosen gateway asks for (its emailAddress, primaryKey, secondKey,
        /// password, partner and sellerAccount attributes set to "true") and its logo link.
        /// </summary>
        private void DisplayControls()
        {
            // Stays null when nothing is selected, when the configuration has no provider of that
            // name, or when it is not a GatewayProvider; every row is then hidden.
            GatewayProvider provider = null;
            if (!string.IsNullOrEmpty(this.dropPayInterface.SelectedValue))
            {
                provider = PayConfiguration.GetConfig().Providers[this.dropPayInterface.SelectedValue] as GatewayProvider;
            }
            // The image row follows the gateway's emailAddress attribute, not its logo.
            this.tblrImage.Visible = provider != null && IsOn(provider, "emailAddress");
            this.tblrSecretKey.Visible = provider != null && IsOn(provider, "primaryKey");
            this.tblrSecondKey.Visible = provider != null && IsOn(provider, "secondKey");
            this.tblrPassword.Visible = provider != null && IsOn(provider, "password");
            this.tblrPartner.Visible = provider != null && IsOn(provider, "partner");
            this.tblrMerchantCode.Visible = provider != null && IsOn(provider, "sellerAccount");
            // The label is cleared first so a gateway without both url and logo does not keep the
            // previous gateway's logo.
            this.lblimage.Visible = false;
            this.lblimage.Text = string.Empty;
            if (provider != null && !string.IsNullOrEmpty(provider.Attributes["url"]) && !string.IsNullOrEmpty(provider.Attributes["logo"]))
            {
                // The configured url stores & as ^.
                this.hlinkImage.NavigateUrl = provider.Attributes["url"].Replace("^", "&");
                // The page must define a ResizeImage script function; it receives the image
                // element and the numbers 300 and 500.
                this.lblimage.Text = string.Format(CultureInfo.InvariantCulture, "<img src=\"{0}\" border=\"0\" onload=\"ResizeImage(this, {1}, {2})\" />", provider.Attributes["logo"], 300, 500);
                this.lblimage.Visible = true;
            }
        }

        private static bool IsOn(GatewayProvider provider, string attribute)
        {
            // Case-insensitive, so "True" and "TRUE" also count; a missing attribute compares
            // unequal and its row stays hidden.
            return string.Compare(provider.Attributes[attribute], "true", true, CultureInfo.InvariantCulture) == 0;
        }
    }
}
