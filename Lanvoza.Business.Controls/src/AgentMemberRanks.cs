/*
 * Lets an agent list, add, edit and delete member ranks. The grid's SelectedIndex is the edit
 * state: below 0 the form adds a new rank, otherwise it edits the rank of the selected row.
 * DisplayControl switches the title, button text and cancel button to match. Row edit loads a rank
 * into the form, and submit validates the form and the rank object before calling
 * AgentControlPanel. Row delete, bulk delete and the set-default command change ranks and then
 * rebind the grid from AgentControlPanel.GetMemberRanks.
 */
using ASPNET.WebControls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Business.Controls
{
    public class AgentMemberRanks : AgentTemplatedWebControl
    {
        private TextBox txtRankName;
        private TextBox txtRankDesc;
        private TextBox txtPoint;
        private TextBox txtOrderQuantity;
        private TextBox txtDiscountRate;
        private TextBox txtExpenditure;
        private YesNoRadioButtonList chkIsDefault;
        private IButton btnSubmitMemberRanks;
        private IButton btnCanel;
        private GridView grdMemberRankList;

        /// <summary>
        /// Heading over the form; DisplayControl sets it to the add or update title.
        /// </summary>
        private Literal lblMemberRankTitle;
        private IButton lkbtnDeleteCheck;

        private Label lblCurrencyCode;

        protected override void OnInit(EventArgs e)
        {
            // A skin named on the control overrides the default agent skin, and the choice is made
            // before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentMemberRanks.ascx";

            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtRankName = (TextBox)this.FindControl("txtRankName");
            this.txtRankDesc = (TextBox)this.FindControl("txtRankDesc");
            this.txtPoint = (TextBox)this.FindControl("txtPoint");
            this.txtOrderQuantity = (TextBox)this.FindControl("txtOrderQuantity");
            this.grdMemberRankList = (GridView)this.FindControl("grdMemberRankList");
            this.txtDiscountRate = (TextBox)this.FindControl("txtDiscountRate");
            this.txtExpenditure = (TextBox)this.FindControl("txtExpenditure");
            this.chkIsDefault = (YesNoRadioButtonList)this.FindControl("chkIsDefault");
            this.lblMemberRankTitle = (Literal)this.FindControl("lblMemberRankTitle");
            this.btnSubmitMemberRanks = ButtonManager.Create(this.FindControl("btnSubmitMemberRanks"));
            this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.lblCurrencyCode = (Label)this.FindControl("lblCurrencyCode");
            // DefaultCurrency is the currency's ISO code (CNY), not a region name: its name comes from the shop's currencies.
            lblCurrencyCode.Text = CurrencyManager.GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency).Name;

            // Handlers are attached on every request so that postback events from the buttons and
            // the grid reach them.
            this.btnSubmitMemberRanks.Click += new EventHandler(btnSubmitMemberRanks_Click);
            this.btnCanel.Click += new EventHandler(btnCanel_Click);

            this.grdMemberRankList.RowDeleting += new GridViewDeleteEventHandler(grdMemberRankList_RowDeleting);
            this.grdMemberRankList.RowEditing += new GridViewEditEventHandler(grdMemberRankList_RowEditing);
            this.grdMemberRankList.RowCommand += new GridViewCommandEventHandler(grdMemberRankList_RowCommand);
            this.lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);

            // Sets the form labels from the current selection. Handlers that change the selection
            // call it again themselves.
            DisplayControl();
            if (!Page.IsPostBack)
            {
                // Only the first load checks that the user is an agent, and postbacks do not
                // repeat the check.
                if (!HiContext.Current.User.IsAgent)
                {
                    throw new AccessDeniedException();
                }
                BindMemberRanks();
            }

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Collects the data keys of every row whose "checkboxCol" box is checked and deletes them
        /// all in one AgentControlPanel call. With none checked, only an error message is shown.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {

            CheckBox cb;
            List<int> selectedIdList = new List<int>();
            int checkedCount = 0;
            foreach (GridViewRow row in this.grdMemberRankList.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    checkedCount++;
                    // Leaves edit mode and clears the form. It runs once per checked row, with the
                    // same result each time.
                    this.CanelEdit();
                    // DataKeys is indexed by row position, so the key read here belongs to the row
                    // holding the checked box.
                    int localMemberRankId = (int)this.grdMemberRankList.DataKeys[row.RowIndex].Value;
                    selectedIdList.Add(localMemberRankId);
                }
            }

            if (checkedCount > 0)
            {
                AgentControlPanel.DeleteMemberRanks(selectedIdList);
                // string.Format with no arguments returns the resource text with only escaped
                // braces changed.
                this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_Message_Delete_Success")), true);
                this.BindMemberRanks();
            }
            else
            {
                this.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_NoChoise")), false);
            }

        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        private void grdMemberRankList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The rank is re-read by the row's data key, so the form shows stored values rather
            // than the grid's cell text.
            MemberRankInfo memberRank = Member.GetMemberRank((int)this.grdMemberRankList.DataKeys[e.NewEditIndex].Value);
            // Reset runs first so that fields left unset below when null (points, order count,
            // expenditure) come out empty instead of keeping the previous rank's values.
            Reset();
            txtRankName.Text = Globals.HtmlDecode(memberRank.Name);
            txtRankDesc.Text = Globals.HtmlDecode(memberRank.Description);

            if (memberRank.Point != null)
            {
                txtPoint.Text = memberRank.Point.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (memberRank.OrderQuantity != null)
            {
                txtOrderQuantity.Text = memberRank.OrderQuantity.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // N1 with the invariant culture writes one decimal place, for example 9.5 as "9.5" and
            // 10 as "10.0".
            txtDiscountRate.Text = memberRank.DiscountRate.ToString("N1", System.Globalization.CultureInfo.InvariantCulture);
            if (memberRank.Expenditure != null)
            {
                // N2 also adds group separators, so 1234.5 is shown as "1,234.50".
                txtExpenditure.Text = memberRank.Expenditure.Value.ToString("N2", System.Globalization.CultureInfo.InvariantCulture);
            }

            chkIsDefault.SelectedValue = memberRank.IsDefault;
            if (memberRank.IsDefault)
            {
                // The default rank's flag cannot be switched off in the form; Reset enables the
                // control again.
                chkIsDefault.Enabled = false;
            }
            // The selection, not EditIndex, marks the row being edited, so the grid stays in
            // display mode while the form holds the values.
            grdMemberRankList.SelectedIndex = e.NewEditIndex;
            DisplayControl();
        }

        private void grdMemberRankList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Edit mode is left before deleting, so the selection does not keep pointing at a row
            // position after the list changes.
            CanelEdit();
            MemberRankActionStatus status = AgentControlPanel.DeleteMemberRank((int)this.grdMemberRankList.DataKeys[e.RowIndex].Value);
            // Only success rebinds the grid. A default rank, a rank that still has members and any
            // other status each leave the list as it was and show their own message.
            if (status == MemberRankActionStatus.Success)
            {
                BindMemberRanks();
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_Message_Delete_Success"), true);
            }
            else if (status == MemberRankActionStatus.IsDefault)
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_DeleteIsDefault"), false); ;
            }
            else if (status == MemberRankActionStatus.MembersExist)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_DeleteMemberRank"), false);
            }
            else
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        private void grdMemberRankList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row index comes from the naming container of the control that raised the
            // command, so the command must come from a control inside a grid row.
            int rowIndex = ((((Control)e.CommandSource).NamingContainer) as GridViewRow).RowIndex;
            if (e.CommandName == "SetYesOrNo")
            {
                MemberRankInfo memberRank = Member.GetMemberRank((int)this.grdMemberRankList.DataKeys[rowIndex].Value);
                // Setting a rank that is already the default does nothing and does not rebind.
                if (memberRank.IsDefault)
                {
                    return;
                }
                memberRank.IsDefault = true;
                AgentControlPanel.UpdateMemberRank(memberRank);
                
                this.BindMemberRanks();
            }
        }

        /// <summary>
        /// Builds a MemberRankInfo from the form and hands it to AddMemberRank or EditMemberRank,
        /// depending on IsCreateNew.
        /// </summary>
        private void btnSubmitMemberRanks_Click(object sender, EventArgs e)
        {
            string name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
            string description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
            // Points, order count and expenditure stay null when their boxes are empty, so an
            // empty box is passed as null rather than 0.
            int? point = null;
            int? ordersDay = null;
            decimal? discountRate;
            decimal? spent = null;
            if (!string.IsNullOrEmpty(this.txtPoint.Text.Trim()))
            {
                point = Globals.SafeInt(this.txtPoint.Text.Trim(), 0);
            }
            if (!string.IsNullOrEmpty(this.txtOrderQuantity.Text.Trim()))
            {
                ordersDay = Globals.SafeInt(this.txtOrderQuantity.Text.Trim(), 0);
            }
            // This test uses the untrimmed text, so a box holding only spaces is not treated as
            // empty and is passed to SafeDecimal.
            if (!string.IsNullOrEmpty(this.txtExpenditure.Text))
            {
                spent = Globals.SafeDecimal(this.txtExpenditure.Text.Trim(), 0);
            }
            // 10 is passed as the fallback, and the accepted range is 1 to 10 inclusive. For
            // example, 9.5 passes, while 0.5 and 12 show the rate message and nothing is saved.
            discountRate = Globals.SafeDecimal(this.txtDiscountRate.Text.Trim(), 10);
            if (discountRate > 10 || discountRate < 1)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_Rate"), false);
                return;
            }
            MemberRankInfo memberRank;
            if (IsCreateNew)
            {
                // New ranks are built with id 0. Edits take the id from the selected row's data
                // key, so SelectedIndex must still mark that row.
                memberRank = new MemberRankInfo(0, name, description, point, spent, ordersDay, discountRate.Value, true, HiContext.Current.User.UserId, this.chkIsDefault.SelectedValue);
                this.AddMemberRank(memberRank);
            }
            else
            {
                int memberRankId = (int)this.grdMemberRankList.DataKeys[this.grdMemberRankList.SelectedIndex].Value;
                memberRank = new MemberRankInfo(memberRankId, name, description, point, spent, ordersDay, discountRate.Value, true, HiContext.Current.User.UserId, this.chkIsDefault.SelectedValue);
                this.EditMemberRank(memberRank);
            }

        }

        /// <summary>
        /// Runs the Enterprise Library validators for MemberRankInfo and shows all their messages
        /// together, stopping before CreateMemberRank when any check fails.
        /// </summary>
        private void AddMemberRank(MemberRankInfo memberRank)
        {
            ValidationResults results = Validation.Validate<MemberRankInfo>(memberRank);
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMessage(msg, false);
                return;
            }
            MemberRankActionStatus status = AgentControlPanel.CreateMemberRank(memberRank);
            if (status == MemberRankActionStatus.Success)
            {
                // After a successful add the form is cleared and the list reloaded. The selection
                // is already below 0, so the form stays in add mode.
                Reset();
                BindMemberRanks();
                ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_Message_AddMemberRank_Success"), true);
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
            }

        }

        private void EditMemberRank(MemberRankInfo memberRank)
        {
            // Same validation as AddMemberRank, and no update is made when any check fails.
            ValidationResults results = Validation.Validate<MemberRankInfo>(memberRank);
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMessage(msg, false);
                return;
            }
            // After the update the grid is rebound and CanelEdit returns the form to add mode.
            AgentControlPanel.UpdateMemberRank(memberRank);
            BindMemberRanks();
            CanelEdit();
        }

        private void BindMemberRanks()
        {
            // Reloads the whole rank list; every change in this control ends here so the grid
            // shows stored data.
            this.grdMemberRankList.DataSource = AgentControlPanel.GetMemberRanks();
            this.grdMemberRankList.DataBind();
        }

        private void DisplayControl()
        {
            // Cancel is shown only while a rank is being edited.
            btnCanel.Visible = !IsCreateNew;
            if (IsCreateNew)
            {
                this.lblMemberRankTitle.Text = (string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_Label_AddMemberRankTitle");
                this.btnSubmitMemberRanks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                this.lblMemberRankTitle.Text = (string)HttpContext.GetGlobalResourceObject("AgentMemberRanks", "IDS_Label_UpdateMemberRankTitle");
                this.btnSubmitMemberRanks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }

        private void Reset()
        {
            this.txtRankName.Text = string.Empty;
            this.txtRankDesc.Text = string.Empty;
            this.txtPoint.Text = string.Empty;
            this.txtOrderQuantity.Text = string.Empty;
            this.txtExpenditure.Text = string.Empty;
            // Discount rate resets to 10, the upper end of the accepted 1 to 10 range.
            this.txtDiscountRate.Text = "10";
            this.chkIsDefault.Enabled = true;
        }

        private void CanelEdit()
        {
            // -1 clears the selection, which is what makes IsCreateNew true again.
            this.grdMemberRankList.SelectedIndex = -1;
            Reset();
            DisplayControl();
        }

        /// <summary>
        /// True when no grid row is selected. Each switch into and out of edit mode in this control
        /// goes through SelectedIndex.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return this.grdMemberRankList.SelectedIndex < 0;
            }
        }
    }
}
