/*
 * Manages agent rank tiers through one grid and an add form. AttachChildControls looks up the
 * template's controls, wires every handler on each request and fills the grid only on the first
 * load. Grid edit, cancel, update and delete events, the bulk delete button and the add button
 * each call AgentManager and then refill the grid through BindAgentialRanks. Add and update both
 * build a UserRankInfo with trimmed, HTML-encoded name and description and check it against the
 * "ValAgent" rules. The grid's EditIndex is the only state carried between these handlers, and it
 * picks which row renders with edit boxes.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.Components.Validation;
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Admin page to list, add, edit and delete agent rank tiers.
    /// </summary>
    [PrivilegeCheck(Privilege.ManageRanks), ParseChildren(true)]
    public class AgentialRanks : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// These control references are filled by AttachChildControls, and every handler below
        /// relies on them being set before it runs.
        /// </summary>
        private IButton btnSubmitAgentialRanks;
        private Literal lblAgentRankTitle;
        private IButton lkbtnDeleteCheck;
        private CustomGridView grdAgentialRanks;
        private PriceOperationsDownList dropPriceOperateions;
        private PriceTypeDropDownList dropPriceType;
        private TextBox txtNumberOfMemberRanks;
        private TextBox txtRankDesc;
        private TextBox txtRankName;
        private TextBox txtValue;

        /// <summary>
        /// Handlers must be attached before postback events are raised, so this wiring runs on
        /// every request, not only the first.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.grdAgentialRanks = (CustomGridView) this.FindControl("grdAgentialRanks");
            this.txtRankName = (TextBox) this.FindControl("txtRankName");
            this.txtRankDesc = (TextBox) this.FindControl("txtRankDesc");
            this.dropPriceType = (PriceTypeDropDownList) this.FindControl("dropPriceType");
            this.dropPriceOperateions = (PriceOperationsDownList) this.FindControl("dropPriceOperateions");
            this.txtValue = (TextBox) this.FindControl("txtValue");
            this.txtNumberOfMemberRanks = (TextBox) this.FindControl("txtNumberOfMemberRanks");
            this.btnSubmitAgentialRanks = ButtonManager.Create(this.FindControl("btnSubmitAgentialRanks"));
            this.lblAgentRankTitle = (Literal) this.FindControl("lblAgentRankTitle");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.btnSubmitAgentialRanks.Click += new EventHandler(this.btnSubmitAgentialRanks_Click);
            this.grdAgentialRanks.RowDeleting += new GridViewDeleteEventHandler(this.grdAgentialRanks_RowDeleting);
            this.grdAgentialRanks.RowEditing += new GridViewEditEventHandler(this.grdAgentialRanks_RowEditing);
            this.grdAgentialRanks.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAgentialRanks_RowCancelingEdit);
            this.grdAgentialRanks.RowUpdating += new GridViewUpdateEventHandler(this.grdAgentialRanks_RowUpdating);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            // Filling the grid only on the first load lets postbacks rebuild the rows from view
            // state, so the checked boxes and row events still match the posted rows.
            if (!this.Page.IsPostBack)
            {
                this.BindAgentialRanks();
            }
            // Registered on every request, postbacks included, so the client check-all script is
            // always present.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Any pending text in the edited row is discarded, because nothing is saved here.
        /// </summary>
        private void grdAgentialRanks_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // EditIndex -1 leaves edit mode; the grid must be rebound to redraw read-only rows.
            this.grdAgentialRanks.EditIndex = -1;
            this.BindAgentialRanks();
        }

        /// <summary>
        /// A failed delete leaves the grid as it was and shows the generic error message.
        /// </summary>
        private void grdAgentialRanks_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid's data key for a row holds the rank id, as an int.
            if (AgentManager.DeleteAgentialRank((int) this.grdAgentialRanks.DataKeys[e.RowIndex].Value))
            {
                // Rebinding before the message removes the deleted row from the page.
                this.BindAgentialRanks();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_AgentialRank_UnknowError"), false);
            }
        }

        /// <summary>
        /// For example, clicking edit on the third row gives NewEditIndex 2, and after the rebind
        /// that row shows text boxes.
        /// </summary>
        private void grdAgentialRanks_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdAgentialRanks.EditIndex = e.NewEditIndex;
            this.BindAgentialRanks();
        }

        private void grdAgentialRanks_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The same data key is reused as the entity's RankId, so the update targets the row
            // being edited.
            int rankId = (int) this.grdAgentialRanks.DataKeys[e.RowIndex].Value;
            // Name and member-rank count are read by cell position, so the grid's column order
            // must stay name in cell 1, count in cell 2.
            TextBox nameBox = this.grdAgentialRanks.Rows[e.RowIndex].Cells[1].Controls[0] as TextBox;
            TextBox countBox = this.grdAgentialRanks.Rows[e.RowIndex].Cells[2].Controls[0] as TextBox;
            // Unlike name and count, the description box is found by its ID, so its position in
            // the row does not matter.
            TextBox descriptionBox = this.grdAgentialRanks.Rows[e.RowIndex].FindControl("txtDescription") as TextBox;
            UserRankInfo entity = new UserRankInfo();
            // Editing touches only name, description and count; price fields are not set on this
            // entity.
            entity.IsMemberCreated = false;
            entity.RankId = rankId;
            // Name and description are trimmed and then passed through Globals.HtmlEncode before
            // being stored or validated.
            entity.Name = Globals.HtmlEncode(nameBox.Text.Trim());
            entity.Description = Globals.HtmlEncode(descriptionBox.Text.Trim());
            int result = 0;
            // A count that does not parse leaves NumberOfMemberRanks unset, for the "ValAgent"
            // rules to judge.
            if (int.TryParse(countBox.Text.Trim(), out result))
            {
                entity.NumberOfMemberRanks = new int?(result);
            }
            // The "ValAgent" rule set is the same one used when adding a rank.
            ValidationResults results = Lanvoza.Components.Validation.Validation.Validate<UserRankInfo>(entity, new string[] { "ValAgent" });
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (Lanvoza.Components.Validation.ValidationResult validationResult in results)
                {
                    // Every failure is appended, so two broken rules produce one message with both
                    // formatted texts.
                    message = message + Formatter.FormatErrorMessage(validationResult.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                // Edit mode is left only after a valid save; on invalid input the row stays
                // editable.
                AgentManager.UpdateAgentialRankInfo(entity);
                this.grdAgentialRanks.EditIndex = -1;
                this.BindAgentialRanks();
            }
        }

        /// <summary>
        /// Collects the ids of every checked row and sends them to AgentManager in one call.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            // Always equals ranksId.Count and is used only to detect that nothing was checked.
            int count = 0;
            List<int> ranksId = new List<int>();
            foreach (GridViewRow row in this.grdAgentialRanks.Rows)
            {
                // A direct cast, so every data row must contain a "checkboxCol" check box.
                CheckBox box = (CheckBox) row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    count++;
                    // DataKeys is indexed by RowIndex, which matches the row's position in the
                    // current grid page.
                    int rankId = (int) this.grdAgentialRanks.DataKeys[row.RowIndex].Value;
                    ranksId.Add(rankId);
                }
            }
            // With no row checked, AgentManager is not called at all.
            if (count != 0)
            {
                // Returns how many ranks were deleted; 0 means none could be removed.
                int deletedCount = AgentManager.DeleteAgentialRanks(ranksId);
                if (deletedCount == 0)
                {
                    this.ShowMsg(string.Format((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_DeleteDenied"), new object[0]), false);
                }
                else
                {
                    // For example, when 3 ranks are removed, deletedCount 3 fills the message's
                    // placeholder, formatted with the invariant culture.
                    this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_Delete_SuccessNum"), new object[] { deletedCount }), true);
                }
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_NoCheck"), false, true);
            }
            // Rebound in every case so the grid reflects any deletions and clears checkboxes.
            this.BindAgentialRanks();
        }

        /// <summary>
        /// Builds a new rank from the form. Checks run in order: the ValAgent rules, then the
        /// zero-divisor case, then creation through AgentManager.
        /// </summary>
        private void btnSubmitAgentialRanks_Click(object sender, EventArgs e)
        {
            UserRankInfo entity = new UserRankInfo();
            entity.Name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
            entity.Description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
            int result = 0;
            // As with editing, a count that does not parse leaves NumberOfMemberRanks unset for
            // the validator.
            if (int.TryParse(this.txtNumberOfMemberRanks.Text.Trim(), out result))
            {
                entity.NumberOfMemberRanks = new int?(result);
            }
            // Both price fields take the drop-down's selected value as a string. The "/" operation
            // is compared against this string below.
            entity.PriceType = this.dropPriceType.SelectedValue;
            entity.PriceOperations = this.dropPriceOperateions.SelectedValue;
            // Price value falls back to 1 when the text does not parse as a decimal.
            entity.PriceValue = Globals.SafeDecimal(this.txtValue.Text, 1M);
            // Because validation comes first, a division by zero is reported only once the
            // ValAgent rules pass.
            ValidationResults results = Lanvoza.Components.Validation.Validation.Validate<UserRankInfo>(entity, new string[] { "ValAgent" });
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (Lanvoza.Components.Validation.ValidationResult validationResult in results)
                {
                    message = message + Formatter.FormatErrorMessage(validationResult.Message);
                }
                this.ShowMsg(message, false);
            }
            else if ((entity.PriceOperations == "/") && (entity.PriceValue == 0M))
            {
                // Reuses the message from the member ranks resources.
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_0Error"), false);
            }
            else if (AgentManager.CreateAgentialRank(entity))
            {
                // The grid is rebound before the form is cleared, so the new rank is listed in the
                // same response.
                this.BindAgentialRanks();
                // Price type, operation and value fields keep their values for the next entry.
                this.Reset();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_AddAgentialRankSuccess"), true);
            }
            else
            {
                // Reached when CreateAgentialRank returns false; the form keeps the entered values
                // so they can be corrected.
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_AgentialRank_UnknowError"), false);
            }
        }

        /// <summary>
        /// Loads every rank from AgentManager on each call. DataBind applies the current EditIndex,
        /// so handlers set EditIndex first and then call this.
        /// </summary>
        private void BindAgentialRanks()
        {
            this.grdAgentialRanks.DataSource = AgentManager.GetAgentialRanks();
            this.grdAgentialRanks.DataBind();
        }

        /// <summary>
        /// Clears only the name, description and count boxes.
        /// </summary>
        private void Reset()
        {
            this.txtRankName.Text = string.Empty;
            this.txtRankDesc.Text = string.Empty;
            this.txtNumberOfMemberRanks.Text = string.Empty;
        }
    }
}
