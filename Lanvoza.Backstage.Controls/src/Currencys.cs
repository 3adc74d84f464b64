/*
 * Lets an administrator list, add, edit and delete currencies. A grid is bound from
 * CurrencyManager.GetCurrencies. One form serves both for adding and for editing; it holds a code
 * drop-down, name, symbol and exchange rate. The grid's SelectedIndex is the shared state that
 * picks the mode: below zero means add, otherwise the selected row is being edited. DisplayControl
 * brings the drop-down, button text, title and cancel button in line with that mode. Every
 * successful create, update or delete clears the currency cache through
 * CurrencyManager.RemoveCurrenciesCache before rebinding, so the grid shows fresh data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.CoreService;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;


namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheck(Resource.SpecificCugToUser)]
	[ParseChildren(true)]
    public class Currencys : AdminFramedTemplatedWebControl
    {
        private GridView grdCurrencyList;

        /// <summary>
        /// Supplies the currency code. Its selection also fills the name and symbol boxes on the
        /// first request and whenever it changes.
        /// </summary>
        private SupportedCurrencyDropDownList dropCurrency; 

        private TextBox txtCurrencyName;
        private TextBox txtCurrencySymbol;
        private TextBox txtExchangeRate;
        private IButton btnSubmitCurrencys;
        private IButton btnCanel;
        private IButton lkbtnDeleteCheck;
        private Literal lblCurrencyTitle;

        protected override void OnInit(EventArgs e)
        {
            // A configured SkinName replaces the default skin file.
            if(this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-Currencys.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Child controls are looked up by ID in the skin, and every handler below assumes
            // these lookups succeeded.
            this.grdCurrencyList = (this.FindControl("grdCurrencyList") as GridView);
            this.dropCurrency = (FindControl("dropCurrency") as SupportedCurrencyDropDownList);

            this.txtCurrencyName = (this.FindControl("txtCurrencyName") as TextBox);
            this.txtCurrencySymbol = (this.FindControl("txtCurrencySymbol") as TextBox);
            this.txtExchangeRate = (this.FindControl("txtExchangeRate") as TextBox);
            this.btnSubmitCurrencys = ButtonManager.Create(this.FindControl("btnSubmitCurrencys"));
            this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.lblCurrencyTitle = (this.FindControl("lblCurrencyTitle") as Literal);
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));

            // DisplayControl runs here on every request, before any postback event handler. The
            // form therefore starts in the mode given by the grid's restored SelectedIndex, and
            // the handlers call it again whenever they change that index.
            this.DisplayControl();

            this.btnSubmitCurrencys.Click += new EventHandler(this.btnSubmitCurrencys_Click);
            this.grdCurrencyList.RowDeleting += new GridViewDeleteEventHandler(this.grdCurrencyList_RowDeleting);
            this.grdCurrencyList.RowEditing += new GridViewEditEventHandler(this.grdCurrencyList_RowEditing);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.btnCanel.Click += new EventHandler(this.btnCanel_Click);
            this.dropCurrency.SelectedIndexChanged += new EventHandler(this.dropCurrency_SelectedIndexChanged);
            
            // On the first request only, the name and symbol boxes take the drop-down's initially
            // selected currency and the grid is bound. On postbacks the grid is rebound only by
            // the handlers below.
            if (!base.Page.IsPostBack)
            {
                this.txtCurrencyName.Text = this.dropCurrency.SelectedItem.Text;
                this.txtCurrencySymbol.Text = this.dropCurrency.SelectedCurrencySymbol;
                this.BindCurrencys();
                
            }
            // The client-side checkbox script is registered on every request, postbacks included,
            // and is keyed to the page form's client ID.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
            
        }

        /// <summary>
        /// Deletes, in one call, every currency whose row checkbox is ticked. Codes come from the
        /// grid's DataKeys at each ticked row's index, so the grid needs a string key. Any ticked
        /// row also cancels an edit in progress, returning the form to add mode. With nothing
        /// ticked, the empty list is still passed on. A returned count of zero or less shows the
        /// unknown-error message; for example, three ticked rows and a count of 3 give the success
        /// message formatted with 3.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox ch;
            IList<string> currencies = new List<string>();
            string _code;
            foreach (GridViewRow row in grdCurrencyList.Rows)
            {
                ch = row.FindControl("checkboxCol") as CheckBox;
                if (ch.Checked)
                {
                    CanelEdit();
                    _code = (string)grdCurrencyList.DataKeys[row.RowIndex].Value;
                    currencies.Add(_code);
                }
            }
            int deleteCount = CurrencyManager.DeleteCurrency(currencies);
            if (deleteCount > 0)
            {
                CurrencyManager.RemoveCurrenciesCache();
                this.BindCurrencys();
                this.ShowMsg(string.Format(HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_Delete_SuccessNum") as string, deleteCount), true);
            }
            else
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError") as string, false);
            }
        }
        /// <summary>
        /// The edit is cancelled first, so the form is not left pointing at a row that may
        /// disappear. The currency to delete is built from its code alone. Only Success clears the
        /// cache and rebinds. The default currency gets its own message, with an extra true
        /// argument to ShowMsg, and any other status gets the unknown-error message.
        /// </summary>
        private void grdCurrencyList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            CanelEdit();
            CurrencyInfo currency = new CurrencyInfo((string)grdCurrencyList.DataKeys[e.RowIndex].Value);
            CurrencyActionStatus deleteStatus = CurrencyManager.DeleteCurrency(currency);
            if (deleteStatus == CurrencyActionStatus.Success)
            {
                CurrencyManager.RemoveCurrenciesCache();
                this.BindCurrencys();
                this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_Delete_Success") as string, true);
            }
            else if (deleteStatus == CurrencyActionStatus.CanNotDeleteDefaultCurrency)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_Delete_defaultCurrency") as string, false, true);
            }
            else
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError") as string, false);
            }
        }

        /// <summary>
        /// Overwrites whatever was typed in the name and symbol boxes with the newly chosen
        /// currency's display text and symbol. The exchange rate box is left as it is.
        /// </summary>
        private void dropCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtCurrencyName.Text = this.dropCurrency.SelectedItem.Text;
            this.txtCurrencySymbol.Text = this.dropCurrency.SelectedCurrencySymbol;
        }

        /// <summary>
        /// Edit mode is marked by the grid's SelectedIndex, not its EditIndex, which makes
        /// IsCreateNew false. DisplayControl then disables the drop-down, so the code cannot change
        /// while editing. The rate is written with "N4" in the invariant culture, and the submit
        /// handler reads it back with an invariant NumberStyles.Number parse: 1234.5 becomes
        /// "1,234.5000" and parses back to 1234.5.
        /// </summary>
        private void grdCurrencyList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            CurrencyInfo currency = CurrencyManager.GetCurrency((string)grdCurrencyList.DataKeys[e.NewEditIndex].Value);
            this.dropCurrency.SelectedValue = currency.Code;
            this.txtCurrencyName.Text = currency.Name;
            this.txtCurrencySymbol.Text = currency.Symbol;
            this.txtExchangeRate.Text = currency.ExchangeRate.ToString("N4", CultureInfo.InvariantCulture);
            grdCurrencyList.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }
        /// <summary>
        /// Builds one CurrencyInfo from the form and sends it to CreateCurrency or UpdateCurrency,
        /// depending on IsCreateNew.
        /// </summary>
        private void btnSubmitCurrencys_Click(object sender, EventArgs e)
        {

            string currencyCode = this.dropCurrency.SelectedValue;
            // The name is HTML-encoded before it is stored; the symbol is only trimmed.
            string name = Globals.HtmlEncode(this.txtCurrencyName.Text.Trim());
            string symbol =this.txtCurrencySymbol.Text.Trim();
            Decimal exchangeRate=0;
            // A rate that does not parse as an invariant-culture number stops here with an error,
            // and nothing is saved.
            if (!Decimal.TryParse(this.txtExchangeRate.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out exchangeRate))
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_ExchangeRateError") as string, false);
                return;
            }
            CurrencyInfo currency = new CurrencyInfo(currencyCode, name, symbol, exchangeRate);

            if (this.IsCreateNew)
            {
                // Only a successful create clears the form. A duplicate code gets its own message,
                // and the typed values stay so they can be corrected.
                CurrencyActionStatus actionStatus = CurrencyManager.CreateCurrency(currency);
                if (actionStatus == CurrencyActionStatus.Success)
                {
                    CurrencyManager.RemoveCurrenciesCache();
                    this.BindCurrencys();
                    this.Reset();
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_AddCurrency_Success") as string, true);
                }
                else if (actionStatus == CurrencyActionStatus.DuplicateCurrency)
                {
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_DupLicateCurrency") as string, false);
                }
                else
                {
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError") as string, false);
                }
            }
            else
            {
                // A successful update clears the selection and returns the form to add mode but
                // leaves the text boxes filled. Any failure shows only the unknown-error message.
                CurrencyActionStatus actionStatus = CurrencyManager.UpdateCurrency(currency);
                if (actionStatus == CurrencyActionStatus.Success)
                {
                    CurrencyManager.RemoveCurrenciesCache();
                    this.BindCurrencys();
                    this.grdCurrencyList.SelectedIndex = -1;
                    this.DisplayControl();
                }
                else
                {
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError") as string, false);
                }
            }
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        private void BindCurrencys()
        {
            this.grdCurrencyList.DataSource = CurrencyManager.GetCurrencies();
            this.grdCurrencyList.DataBind();
        }

        /// <summary>
        /// Used by cancel and by both delete paths. SelectedIndex must be reset before
        /// DisplayControl runs, because DisplayControl reads IsCreateNew to pick the labels and
        /// buttons.
        /// </summary>
        private void CanelEdit()
        {
            this.grdCurrencyList.SelectedIndex = -1;
            this.Reset();
            this.DisplayControl();
        }

        /// <summary>
        /// True when no grid row is selected. SelectedIndex is -1 after CanelEdit or after a
        /// successful update.
        /// </summary>
        private bool IsCreateNew
        {
            get { return (this.grdCurrencyList.SelectedIndex < 0); }
        }

        /// <summary>
        /// Clears only the three text boxes; the drop-down keeps its selection.
        /// </summary>
        private void Reset()
        {
            this.txtCurrencyName.Text = string.Empty;
            this.txtCurrencySymbol.Text = String.Empty;
            this.txtExchangeRate.Text = string.Empty;
        }

        /// <summary>
        /// In add mode the drop-down is enabled, cancel is hidden, and the add button and title
        /// texts are used. In edit mode the drop-down is locked, cancel is shown, and the save
        /// texts are used.
        /// </summary>
        private void DisplayControl()
        {
            this.btnCanel.Visible = (!this.IsCreateNew);

            if (this.IsCreateNew)
            {
                this.dropCurrency.Enabled = true;
                this.btnSubmitCurrencys.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add") as string;
                this.lblCurrencyTitle.Text = HttpContext.GetGlobalResourceObject("Currencys", "IDS_Title_AddCurrencys") as string;
            }
            else
            {
                this.dropCurrency.Enabled = false;
                this.btnSubmitCurrencys.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save") as string;
                this.lblCurrencyTitle.Text = HttpContext.GetGlobalResourceObject("Currencys", "IDS_Title_EditCurrencys") as string;
            }
        }

    }
}
