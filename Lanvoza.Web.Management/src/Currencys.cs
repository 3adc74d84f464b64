/*
 * An admin page control that lists currencies in a grid and uses one form both to add a currency
 * and to edit the currency picked in the grid. The grid's SelectedIndex is the shared state that
 * picks the mode. A negative value means add and any other value means edit. DisplayControl reads
 * it to set the button text, the title, whether the cancel button shows and whether the currency
 * dropdown can change. AttachChildControls must run first, because it looks up the template
 * controls and wires the events. Each successful add, update or delete rebinds the grid from
 * Sales.GetCurrencies.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.Currencys), ParseChildren(true)]
    public class Currencys : AdminFramedTemplatedWebControl
    {
        private IButton btnCanel;
        private IButton btnSubmitCurrencys;
        private SupportedCurrencyDropDownList dropCurrency;
        private GridView grdCurrencyList;
        private IButton lkbtnDeleteCheck;
        private Literal lblCurrencyTitle;
        private TextBox txtCurrencyName;
        private TextBox txtCurrencySymbol;
        private TextBox txtExchangeRate;

        protected override void AttachChildControls()
        {
            this.grdCurrencyList = (GridView)this.FindControl("grdCurrencyList");
            this.dropCurrency = (SupportedCurrencyDropDownList)this.FindControl("dropCurrency");
            this.txtCurrencyName = (TextBox)this.FindControl("txtCurrencyName");
            this.txtCurrencySymbol = (TextBox)this.FindControl("txtCurrencySymbol");
            this.txtExchangeRate = (TextBox)this.FindControl("txtExchangeRate");
            this.btnSubmitCurrencys = ButtonManager.Create(this.FindControl("btnSubmitCurrencys"));
            this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.lblCurrencyTitle = (Literal)this.FindControl("lblCurrencyTitle");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            // Sets the mode-dependent labels from the grid's current SelectedIndex before any
            // event handler runs, so the page shows the right mode even when no event changes it.
            this.DisplayControl();
            this.btnSubmitCurrencys.Click += new EventHandler(this.btnSubmitCurrencys_Click);
            this.grdCurrencyList.RowDeleting += new GridViewDeleteEventHandler(this.grdCurrencyList_RowDeleting);
            this.grdCurrencyList.RowEditing += new GridViewEditEventHandler(this.grdCurrencyList_RowEditing);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.btnCanel.Click += new EventHandler(this.btnCanel_Click);
            this.dropCurrency.SelectedIndexChanged += new EventHandler(this.dropCurrency_SelectedIndexChanged);
            // Only the first load copies the dropdown's default currency into the name and symbol
            // boxes and binds the grid. On postbacks the boxes keep what was posted.
            if (!base.Page.IsPostBack)
            {
                this.txtCurrencyName.Text = this.dropCurrency.SelectedItem.Text;
                this.txtCurrencySymbol.Text = this.dropCurrency.SelectedCurrencySymbol;
                this.BindCurrencys();
            }
            // Runs on every request, postbacks included, unlike the first-load binding above.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Handles bulk delete: gathers the currency codes of rows whose "checkboxCol" box is
        /// checked and deletes them in one call. An empty selection shows a message and returns
        /// without calling Sales.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            IList<string> targetItems = new List<string>();  //定义一个泛型的数组

            foreach (GridViewRow row in grdCurrencyList.Rows)
            {
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");

                if (box.Checked)
                {
                    // Leaves edit mode whenever a row is marked, so a row that was selected for
                    // editing is not still selected after the delete. Calling it once for each
                    // checked row has the same effect as calling it once.
                    CanelEdit();
                    // The grid's data key holds the currency code, and the cast needs that key to
                    // be a string.
                    string code = (string)grdCurrencyList.DataKeys[row.RowIndex].Value;

                    targetItems.Add(code);
                }
            }

            if (targetItems.Count == 0)
            {
                ShowMsg("请选择需要删除的币种", false, true);
                return;
            }

            // deletedCount is the count of currencies removed; 0 is shown as an unknown error rather than a
            // partial success.
            int deletedCount = Sales.DeleteCurrency(targetItems);
            if (deletedCount > 0)
            {
                BindCurrencys();
                ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_Delete_SuccessNum"), deletedCount), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Deletes a single row and maps the result status to a message. A default currency is
        /// refused with its own message, and any other failure shows the generic error.
        /// </summary>
        private void grdCurrencyList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Leaves edit mode first, whatever the outcome of the delete.
            CanelEdit();

            // Only Code is filled in on the CurrencyInfo passed to the delete call.
            var currency = new CurrencyInfo
            {
                Code = (string)grdCurrencyList.DataKeys[e.RowIndex].Value
            };

            CurrencyActionStatus status = Sales.DeleteCurrency(currency);
            if (status == CurrencyActionStatus.Success)
            {
                this.BindCurrencys();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_Delete_Success"), true);
                return;
            }
            if (status == CurrencyActionStatus.DefaultCurrencyCannotDeleteOrDisable)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_Delete_defaultCurrency"), false, true);
                return;
            }
            ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError"), false);
        }

        /// <summary>
        /// Overwrites any typed name and symbol with the chosen currency's values. The exchange
        /// rate box is left as it is.
        /// </summary>
        private void dropCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtCurrencyName.Text = this.dropCurrency.SelectedItem.Text;
            this.txtCurrencySymbol.Text = this.dropCurrency.SelectedCurrencySymbol;
        }

        /// <summary>
        /// Does not put the grid into inline edit. It loads the row's currency into the form and
        /// sets SelectedIndex instead, which switches the form to edit mode.
        /// </summary>
        private void grdCurrencyList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            CurrencyInfo currency = Sales.GetCurrency((string)this.grdCurrencyList.DataKeys[e.NewEditIndex].Value);
            this.dropCurrency.SelectedValue = currency.Code;
            // Names are stored HTML-encoded by the submit handler, so they are decoded for display
            // here.
            this.txtCurrencyName.Text = Globals.HtmlDecode(currency.Name);
            this.txtCurrencySymbol.Text = currency.Symbol;
            // Formats to four decimals with invariant separators, for example 1234.5 becomes
            // "1,234.5000". The submit handler parses with NumberStyles.Number and the invariant
            // culture, which accepts that separator, so the value round-trips.
            this.txtExchangeRate.Text = currency.ExchangeRate.ToString("N4", CultureInfo.InvariantCulture);
            this.grdCurrencyList.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }
        
        private void btnSubmitCurrencys_Click(object sender, EventArgs e)
        {
            // In edit mode DisplayControl disables the dropdown, so the user cannot change the
            // code that identifies the currency being saved.
            string selectedValue = this.dropCurrency.SelectedValue;
            string name = Globals.HtmlEncode(this.txtCurrencyName.Text.Trim());
            string symbol = this.txtCurrencySymbol.Text.Trim();
            decimal result = 0.0M;
            // A rate that does not parse, for example "abc" or an empty box, shows an error and
            // nothing is saved.
            if (!decimal.TryParse(this.txtExchangeRate.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_ExchangeRateError"), false);
            }
            else
            {
                CurrencyInfo currency = new CurrencyInfo();
                currency.Code = selectedValue;
                currency.Name = name;
                currency.Symbol = symbol;
                currency.ExchangeRate = result;
                if (this.IsCreateNew)
                {
                    switch (this.CreateCurrency(currency))
                    {
                        case CurrencyActionStatus.Success:
                            this.BindCurrencys();
                            // Clears the three text boxes after a successful add. The dropdown
                            // selection is kept.
                            this.Reset();
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_Message_AddCurrency_Success"), true);
                            break;

                        case CurrencyActionStatus.Duplicated:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_DupLicateCurrency"), false);
                            break;

                        default:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError"), false);
                            break;
                    }
                }
                else
                {
                    switch (this.UpdateCurrency(currency))
                    {
                        case CurrencyActionStatus.Success:
                            this.BindCurrencys();
                            // Clearing the selection before DisplayControl returns the form to add
                            // mode.
                            this.grdCurrencyList.SelectedIndex = -1;
                            this.DisplayControl();
                            break;

                        default:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_ErrorMessage_UnKnowError"), false);
                            break;
                    }
                }
            }
        }

        private CurrencyActionStatus CreateCurrency(CurrencyInfo currency)
        {
            return Sales.CreateCurrency(currency);
        }

        private CurrencyActionStatus UpdateCurrency(CurrencyInfo currency)
        {
            return Sales.UpdateCurrency(currency);
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        private void BindCurrencys()
        {
            this.grdCurrencyList.DataSource = Sales.GetCurrencies();
            this.grdCurrencyList.DataBind();
        }

        /// <summary>
        /// The order matters: SelectedIndex is cleared first so that DisplayControl sees add mode.
        /// </summary>
        private void CanelEdit()
        {
            this.grdCurrencyList.SelectedIndex = -1;
            this.Reset();
            this.DisplayControl();
        }

        /// <summary>
        /// True when no grid row is selected. CanelEdit and a successful update set the index to
        /// -1, and RowEditing sets it to the edited row.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return (this.grdCurrencyList.SelectedIndex < 0);
            }
        }

        private void Reset()
        {
            this.txtCurrencyName.Text = string.Empty;
            this.txtCurrencySymbol.Text = string.Empty;
            this.txtExchangeRate.Text = string.Empty;
        }

        private void DisplayControl()
        {
            this.btnCanel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.dropCurrency.Enabled = true;
                this.btnSubmitCurrencys.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
                this.lblCurrencyTitle.Text = (string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_Title_AddCurrencys");
            }
            else
            {
                // In edit mode the dropdown is disabled so the currency code, which is the record
                // key, cannot change.
                this.dropCurrency.Enabled = false;
                this.btnSubmitCurrencys.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
                this.lblCurrencyTitle.Text = (string)HttpContext.GetGlobalResourceObject("Currencys", "IDS_Title_EditCurrencys");
            }
        }
    }
}
