/*
 * Admin control that lists online service contact items in a grid and edits them through one form
 * above it, either adding a new item or saving changes to the selected one. The grid's
 * SelectedIndex is the shared mode flag: below zero means create mode, RowEditing sets it and
 * Cancel clears it, so IsCreateNew, DisplayControls and btnSubmit_Click all read the same state.
 * RowEditing also keeps the edited item's id in ViewState for the later submit. Each change goes
 * through SalesManager and is followed by a rebind from GetOnlineServiceItemList, and grid rows
 * carry the service id as their data key.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class OnlineService : AdminFramedTemplatedWebControl
    {
        private IButton btnCancel;
        private IButton btnSubmit;
        private OnlineServiceTypeDropDownList dropShopType;
        private CustomGridView grdOnlineServiceItem;
        private IButton lkbtnDeleteCheck;
        private YesNoRadioButtonList radioShowLinks;
        private Literal lblUserGroupTitle;
        private DefaultButtonTextBox txtaddDisplaySequence;
        private TextBox txtServiceAccount;
        private TextBox txtServiceName;

        /// <summary>
        /// Reloads the whole list on each call, so RowDataBound runs again for every row; handlers
        /// call it after a change so the grid shows the stored values and order.
        /// </summary>
        private void BindOnlineServiceItem()
        {
            this.grdOnlineServiceItem.DataSource = SalesManager.GetOnlineServiceItemList();
            this.grdOnlineServiceItem.DataBind();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clearing the selection puts the control back in create mode, so DisplayControls
            // hides Cancel and restores the add title and button text.
            this.grdOnlineServiceItem.SelectedIndex = -1;
            this.reset();
            this.DisplayControls();
            this.BindOnlineServiceItem();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Account and name are HTML-encoded before storing; RowEditing decodes them when
            // loading the form, so the editor sees the text as it was typed.
            OnlineServiceInfo info = new OnlineServiceInfo();
            info.ServiceAccount = Globals.HtmlEncode(this.txtServiceAccount.Text);
            info.ServiceType = this.dropShopType.SelectedValue;
            info.IsShowItem = this.radioShowLinks.SelectedValue;
            info.DisplaySequence = Globals.SafeInt(this.txtaddDisplaySequence.Text, 1);
            info.ServiceName = Globals.HtmlEncode(this.txtServiceName.Text);
            // Enterprise Library validation runs the rules declared for OnlineServiceInfo; every
            // failure message is formatted and joined into one string, and nothing is saved if any
            // rule fails.
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<OnlineServiceInfo>(info);
            string error = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    error = error + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(error, false);
                return;
            }
            if (this.IsCreateNew)
            {
                // A return of 0 counts as success here, as in both delete handlers; only then is
                // the form cleared for the next entry.
                if (SalesManager.AddOnlineServiceItem(info) == 0)
                {
                    this.reset();
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_Success"), true);
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_AddOnlineServiceItem_NoSuccess"), false);
                }
            }
            else
            {
                // The id comes from ViewState, where RowEditing put it; in edit mode it must be
                // present, because unboxing a null to long throws.
                info.ServiceId = (long) this.ViewState["ServiceId"];
                if (SalesManager.UpdateOnlineServiceItem(info) > 0)
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_PostOnlineServiceItem_NoSuccess"), false);
                }
            }
            // Saving does not leave edit mode: SelectedIndex is unchanged, so the form keeps the
            // edited item and the Save text until Cancel is pressed.
            this.DisplayControls();
            this.BindOnlineServiceItem();
        }

        protected override void AttachChildControls()
        {
            // Controls are found in the skin by id; lblUserGroupTitle may be absent, which
            // DisplayControls allows for, while the others are used without a null check.
            this.grdOnlineServiceItem = (CustomGridView) this.FindControl("grdOnlineServiceItem");
            this.lblUserGroupTitle = (Literal)this.FindControl("lblUserGroupTitle");
            this.dropShopType = (OnlineServiceTypeDropDownList) this.FindControl("dropShopType");
            this.txtServiceAccount = (TextBox) this.FindControl("txtServiceAccount");
            this.radioShowLinks = (YesNoRadioButtonList) this.FindControl("radioShowLinks");
            this.txtaddDisplaySequence = (DefaultButtonTextBox) this.FindControl("txtaddDisplaySequence");
            this.btnSubmit = ButtonManager.Create(this.FindControl("btnSubmit"));
            this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.txtServiceName = (TextBox)this.FindControl("txtServiceName");
            this.grdOnlineServiceItem.RowDataBound += new GridViewRowEventHandler(this.grdOnlineServiceItem_RowDataBound);
            // Runs on every request, after btnSubmit and btnCancel have been found, so the labels
            // match the mode restored with the grid's selection.
            this.DisplayControls();
            this.grdOnlineServiceItem.RowCommand += new GridViewCommandEventHandler(this.grdOnlineServiceItem_RowCommand);
            this.grdOnlineServiceItem.RowEditing += new GridViewEditEventHandler(this.grdOnlineServiceItem_RowEditing);
            this.grdOnlineServiceItem.RowDeleting += new GridViewDeleteEventHandler(this.grdOnlineServiceItem_RowDeleting);
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            // Binding only on the first load lets postbacks keep the grid rows restored from view
            // state, which the checked-row delete reads before any rebind.
            if (!base.Page.IsPostBack)
            {
                this.BindOnlineServiceItem();
            }
            // Passes the form's client id so client-side handling for the checkbox column can be
            // registered on the page.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void DisplayControls()
        {
            // Cancel is only useful while editing, so it is visible only outside create mode.
            this.btnCancel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                if (this.lblUserGroupTitle != null)
                {
                    this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_AddOnlineServiceItem");
                }
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                if (this.lblUserGroupTitle != null)
                {
                    this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Literal_PostOnlineServiceItem");
                }
                this.btnSubmit.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }

        private void grdOnlineServiceItem_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The control that raised the command sits inside a GridViewRow, and that row's
            // RowIndex selects the data key that holds the service id.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            long serviceId = (long)this.grdOnlineServiceItem.DataKeys[rowIndex].Value;
            if (e.CommandName == "SetYesOrNo")
            {
                // The toggle reads the stored item rather than the row, flips IsShowItem and
                // writes the whole item back.
                OnlineServiceInfo onlineServiceItemById = SalesManager.GetOnlineServiceItemById(serviceId);
                if (onlineServiceItemById.IsShowItem)
                {
                    onlineServiceItemById.IsShowItem = false;
                }
                else
                {
                    onlineServiceItemById.IsShowItem = true;
                }
                SalesManager.UpdateOnlineServiceItem(onlineServiceItemById);
                this.BindOnlineServiceItem();
            }
            else if ((e.CommandName == "Fall") && (rowIndex != this.grdOnlineServiceItem.Rows.Count))
            {
                // Fall and Rise each pass the id to SalesManager, which changes the stored display
                // sequence, and then rebind so the new order shows; Rise on row 0 does nothing.
                SalesManager.DESCOnlineServiceItemDisplaySequence(serviceId);
                this.BindOnlineServiceItem();
            }
            else if ((e.CommandName == "Rise") && (rowIndex != 0))
            {
                SalesManager.ASCOnlineServiceItemDisplaySequence(serviceId);
                this.BindOnlineServiceItem();
            }
        }

        private void grdOnlineServiceItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data key, so only data rows are handled.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                long serviceId = Convert.ToInt64(this.grdOnlineServiceItem.DataKeys[e.Row.RowIndex].Value);
                // Each data row fetches its item again by id to read ServiceType, which costs one
                // SalesManager lookup per row; a type other than QQ, MSN or WangWang leaves
                // litShopType unchanged.
                OnlineServiceInfo onlineServiceItemById = SalesManager.GetOnlineServiceItemById(serviceId);
                Literal literal = (Literal) e.Row.FindControl("litShopType");
                if (onlineServiceItemById.ServiceType == OnlineServiceItemType.QQ)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_QQ");
                }
                else if (onlineServiceItemById.ServiceType == OnlineServiceItemType.MSN)
                {
                    literal.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_MSN");
                }
                else if (onlineServiceItemById.ServiceType == OnlineServiceItemType.WangWang)
                {
                    literal.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "Utilty_OnlineServiceType_WangWang");
                }
            }
        }

        private void grdOnlineServiceItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Only ServiceId is set for the delete, and a non-zero result is reported as failure.
            OnlineServiceInfo onlineServiceItem = new OnlineServiceInfo();
            onlineServiceItem.ServiceId = (long) this.grdOnlineServiceItem.DataKeys[e.RowIndex].Value;
            if (SalesManager.DeleteOnlineServiceItem(onlineServiceItem) != 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_Success"), true);
            }
            this.BindOnlineServiceItem();
        }

        private void grdOnlineServiceItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Editing happens in the form rather than inline: the item is loaded into the inputs
            // and EditIndex is never set, so the row does not switch to its edit templates.
            OnlineServiceInfo onlineServiceItemById = SalesManager.GetOnlineServiceItemById((long) this.grdOnlineServiceItem.DataKeys[e.NewEditIndex].Value);
            this.dropShopType.SelectedValue = onlineServiceItemById.ServiceType;
            this.txtServiceAccount.Text = HttpUtility.HtmlDecode(onlineServiceItemById.ServiceAccount);
            this.radioShowLinks.SelectedValue = onlineServiceItemById.IsShowItem;
            this.txtaddDisplaySequence.Text = onlineServiceItemById.DisplaySequence.ToString();
            this.txtServiceName.Text = HttpUtility.HtmlDecode(onlineServiceItemById.ServiceName);
            // The id is kept for the postback to btnSubmit_Click, and setting SelectedIndex turns
            // IsCreateNew false before DisplayControls updates the labels.
            this.ViewState["ServiceId"] = onlineServiceItemById.ServiceId;
            this.grdOnlineServiceItem.SelectedIndex = e.NewEditIndex;
            this.BindOnlineServiceItem();
            this.DisplayControls();
        }

        protected override void OnInit(EventArgs e)
        {
            // A skin named by the page replaces the default skin path; either way the path is set
            // before base.OnInit is called.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-OnlineService.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void reset()
        {
            // Puts the form back to its defaults: shown, QQ type and sequence 1. It does not touch
            // the grid selection, so the caller decides the mode.
            this.txtServiceName.Text = string.Empty;
            this.txtServiceAccount.Text = string.Empty;
            this.radioShowLinks.SelectedValue = true;
            this.dropShopType.SelectedValue = OnlineServiceItemType.QQ;
            this.txtaddDisplaySequence.Text = "1";
        }

        /// <summary>
        /// checkedCount counts checked rows and deletedCount counts deletes that returned 0. If
        /// nothing is checked or nothing is deleted, a warning is shown. Otherwise success is reported even if only
        /// some rows were deleted. Only that last branch rebinds the grid.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkedCount = 0;
            int deletedCount = 0;
            foreach (GridViewRow row in this.grdOnlineServiceItem.Rows)
            {
                // Each row's checkbox is its checkboxCol control; the rows are those restored on
                // postback, because the grid is not rebound before this loop runs.
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    checkedCount++;
                    long serviceId = Convert.ToInt64(this.grdOnlineServiceItem.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    OnlineServiceInfo item = new OnlineServiceInfo();
                    item.ServiceId = serviceId;
                    // A zero return counts as a deletion, the same rule RowDeleting uses.
                    if (SalesManager.DeleteOnlineServiceItem(item) == 0)
                    {
                        deletedCount++;
                    }
                }
            }
            if (checkedCount == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_ErrorMessage_DeleteOnlineServiceItem_NoChoise"), false, true);
            }
            else if (deletedCount == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteOnlineServiceItem_NoSuccess"), false, true);
            }
            else
            {
                this.DisplayControls();
                this.BindOnlineServiceItem();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OnlineServiceItem", "IDS_Message_DeleteChoiseOnlineServiceItem_Success"), true);
            }
        }

        private bool IsCreateNew
        {
            get
            {
                // True when no row is selected; RowEditing sets the selection and Cancel resets it
                // to -1.
                return (this.grdOnlineServiceItem.SelectedIndex < 0);
            }
        }
    }
}
