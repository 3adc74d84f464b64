/*
 * Provides an admin form for creating or editing one payment mode, built from controls located in
 * an external skin file. When AttachChildControls runs on a first request, it binds the gateway
 * list and fills the fields from the entity passed in through the Item setter. DisplayControls
 * shows or hides the optional rows according to attributes in the selected gateway's
 * configuration, and rebuilds the currency checkboxes. IsValid checks only the rows that are
 * currently visible and collects messages into ErrorMessage. The Item getter builds a new entity
 * from whatever the controls hold at that moment.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Globalization;
using FredCK.FCKeditorV2;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Edits one payment mode. The private item field only seeds the form on a first request and is
    /// never returned by the Item getter.
    /// </summary>
    [ParseChildren(true)]
    public class PaymentModeView : AdminTemplatedWebControl
    {
        /// <summary>
        /// 初始化支付接口的皮肤文件
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the control falls back to the default skin path under
            // Admin/Logistics. The skin file name is assigned before base.OnInit is called.
            if (SkinName == null)
                ExternalSkinFileName = "Admin/Logistics/Skin-PaymentModeView.ascx";
            else
                ExternalSkinFileName = SkinName;
            base.OnInit(e);
        }

        #region 系统生成代码

        ////加载子控件
        protected override void AttachChildControls()
        {
            // Each FindControl result is cast directly. A control missing from the skin leaves its
            // field null, and a control of another type throws InvalidCastException.
            tblrImage = (HtmlTableRow)FindControl("tblrImage");
            tblrSecretKey = (HtmlTableRow)FindControl("tblrSecretKey");
            tblrSecondKey = (HtmlTableRow)FindControl("tblrSecondKey");
            tblrPassword = (HtmlTableRow)FindControl("tblrPassword");
            tblrPartner = (HtmlTableRow)FindControl("tblrPartner");
            tblrMerchantCode = (HtmlTableRow)FindControl("tblrMerchantCode");
            tblrCurrencys = (HtmlTableRow)FindControl("tblrCurrencys");
            hlinkImage = (HyperLink)FindControl("hlinkImage");
            lblimage = (Label)FindControl("lblimage");
            dropPayInterface = (PayInterfaceDropDownList)FindControl("dropPayInterface");
            chkCurrencysList = (CheckBoxList)FindControl("chkCurrencysList");
            txtName = (TextBox)FindControl("txtName");
            txtMerchantCode = (TextBox)FindControl("txtMerchantCode");
            fcContent = (FCKeditor)FindControl("fcContent");
            txtSecretKey = (TextBox)FindControl("txtSecretKey");
            txtSecondKey = (TextBox)FindControl("txtSecondKey");
            txtCharge = (TextBox)FindControl("txtCharge");
            chkIsPercent = (CheckBox)FindControl("chkIsPercent");
            txtPassword = (TextBox)FindControl("txtPassword");
            txtPartner = (TextBox)FindControl("txtPartner");
            txtEmailAddress = (TextBox)FindControl("txtEmailAddress");
            txtDisplaySequence = (TextBox)FindControl("txtDisplaySequence");
            // The handler is attached on every request so that changing the gateway on a postback
            // reruns DisplayControls.
            dropPayInterface.SelectedIndexChanged += new EventHandler(dropPayInterface_SelectedIndexChanged);
            // Fields are filled only on the first request. On postbacks the controls keep their
            // posted values, and refilling them would overwrite the user's edits.
            if (!(this.Page.IsPostBack))
            {
                // The gateway list is bound before any selection is made. The first
                // DisplayControls call matches the default selection, which is usually empty and
                // then hides every optional row.
                dropPayInterface.DataBind();
                DisplayControls();

                if (item != null)
                {
                    // ASP.NET throws if the stored gateway is not in the bound list. The second
                    // DisplayControls call shows the rows for that gateway and rebuilds the
                    // currency list the loop below relies on.
                    dropPayInterface.SelectedValue = item.Gateway;
                    DisplayControls();
                    //赋值各种控件

                    txtName.Text = Globals.HtmlDecode(item.Name);
                    txtMerchantCode.Text = item.MerchantCode;

                    fcContent.Value = item.Description;

                    if (!string.IsNullOrEmpty(item.EmailAddress))
                        txtEmailAddress.Text = Globals.HtmlDecode(item.EmailAddress);

                    txtDisplaySequence.Text = item.DisplaySequence.ToString(CultureInfo.InvariantCulture);

                    txtSecretKey.Text = item.SecretKey;
                    txtSecondKey.Text = item.SecondKey;
                    // Uses "N2" with the invariant culture, so a charge of 1234.5 is shown as
                    // "1,234.50".
                    txtCharge.Text = item.Charge.ToString("N2", CultureInfo.InvariantCulture);
                    chkIsPercent.Checked = item.IsPercent;

                    if (!string.IsNullOrEmpty(item.Password))
                        txtPassword.Text = item.Password;

                    if (!string.IsNullOrEmpty(item.Partner))
                        txtPartner.Text = Globals.HtmlDecode(item.Partner);

                    // A saved currency code is only ticked if it appears in the list that the call above
                    // rebuilt for item.Gateway, because FindByValue only searches the current items.
                    foreach (string code in item.SupportedCurrencys)
                    {
                        ListItem currencyItem = chkCurrencysList.Items.FindByValue(code);
                        if (currencyItem != null)
                            currencyItem.Selected = true;
                    }
                }

            }
            // Focus is requested on every request, not only the first.
            txtName.Focus();
        }

        /// <summary>
        /// Only IsValid writes this field, so ErrorMessage reflects the most recent IsValid read
        /// and stays empty until then.
        /// </summary>
        private string errorMessage = "";
        /// <summary>
        /// 获取错误信息
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        /// <summary>
        /// Rebuilding the currency list re-creates its items, so any ticks made before the gateway
        /// changed are lost.
        /// </summary>
        private void dropPayInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisplayControls();
        }
        /// <summary>
        /// 控件验证唯一实现
        /// </summary>
        public bool IsValid
        {
            // Each read clears errorMessage and reruns every check, appending one formatted
            // message per failure. A missing gateway returns at once, because the visibility of
            // the other rows depends on it.
            get
            {
                errorMessage = "";
                bool status = true;

                //验证支付方式名称
                if (string.IsNullOrEmpty(dropPayInterface.SelectedValue))
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_SelectPayInterface"));
                    return false;
                }

                // The name must be 1 to 200 characters after trimming. This is measured before
                // HTML encoding, so the encoded name that Item stores can be longer.
                if (txtName.Text.Trim().Length == 0)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentModeName_NotInput"));
                    status = false;
                }

                if (txtName.Text.Trim().Length > 200)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentModeName_OutLength"));
                    status = false;
                }
                // The required-field checks below apply only to rows that DisplayControls made
                // visible for the selected gateway.
                if (tblrMerchantCode.Visible && txtMerchantCode.Text.Trim().Length == 0)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_MerchantCode_NotInput"));
                    status = false;
                }
                if (tblrSecretKey.Visible && txtSecretKey.Text.Trim().Length == 0)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_SecretKey_NotInput"));
                    status = false;
                }

                if (tblrSecondKey.Visible && txtSecondKey.Text.Trim().Length == 0)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_SecondKey_NotInput"));
                    status = false;
                }
                if (tblrPassword.Visible && txtPassword.Text.Trim().Length == 0)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_Password_NotInput"));
                    status = false;
                }
                // SelectedIndex is -1 when no currency box is ticked.
                if (tblrCurrencys.Visible && chkCurrencysList.SelectedIndex == -1)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymnetMode_Currency_NotSelect"));
                    status = false;
                }

                // Values at or below -1 fail: for example "-1" fails and "0" passes. Text that
                // SafeDecimal resolves to its -1 fallback also fails.
                if (Globals.SafeDecimal(txtCharge.Text, -1) <= -1)
                {
                    errorMessage += Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("PaymentModeView", "IDS_PaymentMode_Charge_Error"));
                    status = false;
                }

                return status;
            }
        }

        /// <summary>
        /// Set through the Item setter and read only in AttachChildControls to seed the form.
        /// </summary>
        private PaymentModeInfo item;

        /// <summary>
        /// 获取或设置对象实体
        /// </summary>
        public PaymentModeInfo Item
        {
            get
            {
                // Builds a fresh entity from the current control values on every read. This local
                // variable shadows the field.
                PaymentModeInfo item = new PaymentModeInfo();

                // ModeId comes from the modeId query string value, with -1 passed as the fallback.
                item.ModeId = Globals.SafeInt(Page.Request.QueryString["modeId"], -1);
                item.MerchantCode = txtMerchantCode.Text.Trim();
                // The encoding here matches the HtmlDecode calls in AttachChildControls.
                item.EmailAddress = Globals.HtmlEncode(txtEmailAddress.Text.Trim());
                item.SecretKey = txtSecretKey.Text.Trim();
                item.SecondKey = txtSecondKey.Text.Trim();
                item.Password = txtPassword.Text.Trim();
                item.Partner = Globals.HtmlEncode(txtPartner.Text.Trim());
                item.Name = Globals.HtmlEncode(txtName.Text.Trim());
                item.Description = fcContent.Value.Trim();
                item.Gateway = dropPayInterface.SelectedValue;
                item.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text.Trim(), -1);
                // The fallback here is 0, while IsValid uses -1. Reading IsValid first is what
                // keeps a bad charge from being saved as 0.
                item.Charge = Globals.SafeDecimal(txtCharge.Text.Trim(), 0);
                item.IsPercent = chkIsPercent.Checked;

                // Only ticked currencies are added, in list order.
                foreach (ListItem li in chkCurrencysList.Items)
                {
                    if (li.Selected)
                        item.SupportedCurrencys.Add(li.Value);
                }

                return item;
            }
            set
            {
                this.item = value;
            }
        }

        /// <summary>
        /// 显示或隐藏控件
        /// </summary>
        private void DisplayControls()
        {
            // An empty selection means no gateway is chosen, so every optional row is hidden and
            // the currency list cleared.
            if (string.IsNullOrEmpty(dropPayInterface.SelectedValue))
            {
                HiddenAll();
                return;
            }

            PayConfiguration configuration = PayConfiguration.GetConfig();
            // The provider is looked up by the selected gateway value. Each flag attribute shows
            // its row only when its value lowercases to "true", so "True" also counts. The
            // emailAddress flag controls tblrImage.
            GatewayProvider provider = configuration.Providers[dropPayInterface.SelectedValue] as GatewayProvider;

            tblrImage.Visible = provider.Attributes["emailAddress"].ToLower() == "true";
            tblrSecretKey.Visible = provider.Attributes["primaryKey"].ToLower() == "true";
            tblrSecondKey.Visible = provider.Attributes["secondKey"].ToLower() == "true";
            tblrPassword.Visible = provider.Attributes["password"].ToLower() == "true";
            tblrPartner.Visible = provider.Attributes["partner"].ToLower() == "true";
            // The currency row is shown only when the provider lists at least one currency.
            tblrCurrencys.Visible = provider.SupportedCurrencys.Count>0;
            tblrMerchantCode.Visible = provider.Attributes["sellerAccount"].ToLower() == "true";

            // Clears and refills the list. Each label comes from the global resource "Resources"
            // under "Currency_" plus the code, so code USD reads key Currency_USD, and the item
            // value is the bare code.
            chkCurrencysList.Items.Clear();

            foreach (string code in provider.SupportedCurrencys)
            {
                chkCurrencysList.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Currency_" + code), code));
            }

            // The logo is shown only when both url and logo are non-blank.
            if (provider.Attributes["url"] != null && provider.Attributes["url"].Trim().Length > 0)
            {
                if (provider.Attributes["logo"] != null && provider.Attributes["logo"].Trim().Length > 0)
                {
                    // The "^" in the configured url is turned into "&", so "pay.aspx?a=1^b=2"
                    // becomes "pay.aspx?a=1&b=2".
                    hlinkImage.NavigateUrl = provider.Attributes["url"].Replace("^", "&");
                    // Renders an img tag whose onload calls the client script ResizeImage with 300
                    // and 500.
                    lblimage.Text = string.Format(CultureInfo.InvariantCulture,
                                                  "<img src=\"{0}\" border=\"0\" onload=\"ResizeImage(this, {1}, {2})\" />",
                                                  provider.Attributes["logo"], 300, 500);

                    lblimage.Visible = true;
                }
                else
                {
                    // With a url but no logo, the url is kept as the label text but the label
                    // stays hidden.
                    lblimage.Text = provider.Attributes["url"];
                    lblimage.Visible = false;
                }
            }
            else
            {
                lblimage.Visible = false;
            }
        }

        /// <summary>
        /// 隐藏相关控件
        /// </summary>
        private void HiddenAll()
        {
            // Used when no gateway is selected. It clears the currency items and logo markup and
            // hides each optional row.
            chkCurrencysList.Items.Clear();
            lblimage.Text = string.Empty;
            tblrImage.Visible = false;
            tblrPartner.Visible = false;
            tblrSecondKey.Visible = false;
            tblrSecretKey.Visible = false;
            tblrPassword.Visible = false;
            tblrMerchantCode.Visible = false;
            tblrCurrencys.Visible = false;
        }

        #region 声明属性

        /// <summary>
        /// These rows are toggled by DisplayControls and HiddenAll, and their Visible values decide
        /// which checks IsValid applies.
        /// </summary>
        private HtmlTableRow tblrImage;
        private HtmlTableRow tblrSecretKey;
        private HtmlTableRow tblrSecondKey;
        private HtmlTableRow tblrPassword;
        private HtmlTableRow tblrPartner;
        private HtmlTableRow tblrCurrencys;
        private HtmlTableRow tblrMerchantCode;

        private HyperLink hlinkImage;
        private Label lblimage;

        /// <summary>
        /// Its SelectedValue is the gateway key, used for the provider lookup, for validation and
        /// as the entity's Gateway.
        /// </summary>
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
        /// <summary>
        /// Its items are rebuilt from the provider's currency codes each time DisplayControls runs
        /// with a gateway selected.
        /// </summary>
        private CheckBoxList chkCurrencysList;

        private FCKeditor fcContent;

        #endregion

        #endregion

    }
}
