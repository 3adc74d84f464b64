/*
 * Admin page for agent ranks, where a grid lists them and one form both adds a new rank and edits
 * the selected one. The mode comes from the grid's SelectedIndex: a negative index means add,
 * RowEditing selects a row to switch to edit, and CanelEdit clears the selection. Saving validates
 * the rank object before calling MemberManager, and each successful change rebinds the grid from
 * MemberManager.GetAgentialRanks. Rows can be deleted one at a time through the grid or in bulk
 * through checked boxes.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Resource.Agent_AgentialRank_List)]
    public class AgentialRanks : AdminFramedTemplatedWebControl
    {
        private IButton btnCanel;
        private IButton btnSubmitAgentialRanks;
        private CustomGridView grdAgentialRanks;
        private IButton lkbtnDeleteCheck;
        private Literal lblAgentRankTitle;
        private TextBox txtDiscountRate;
        private TextBox txtRankDesc;
        private TextBox txtRankName;
        private TextBox txtNumberOfMemberRanks;
        private TextBox txtNumberOfPriceTemplets;

        private void btnCanel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        /// <summary>
        /// The discount rate must parse and lie between 1 and 10 inclusive; text that does not
        /// parse becomes 0 and is rejected. For example, "10" passes, while "0.5" and "abc" fail
        /// and nothing is saved.
        /// </summary>
        private void btnSubmitAgentialRanks_Click(object sender, EventArgs e)
        {
            decimal num = Globals.SafeDecimal(this.txtDiscountRate.Text.Trim(), 0M);
            if ((num > 10M) || (num < 1M))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_RankRate"), false);
            }
            else if (this.IsCreateNew)
            {
                AgentialRankInfo agentRank = new AgentialRankInfo();
                agentRank.Name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
                agentRank.Description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
                agentRank.DiscountRate = num;
                // Non-numeric counts become 0 rather than failing.
                agentRank.NumberOfMemberRanks = Globals.SafeInt(this.txtNumberOfMemberRanks.Text.Trim(), 0);
                agentRank.NumberOfPriceTemplets = Globals.SafeInt(this.txtNumberOfPriceTemplets.Text.Trim(), 0);
                this.AddAgentRanks(agentRank);
            }
            else
            {
                // In edit mode the rank id is read from the grid's data key at the selected row,
                // so the grid must still hold the same rows as when editing began.
                int num2 = (int)this.grdAgentialRanks.DataKeys[this.grdAgentialRanks.SelectedIndex].Value;
                AgentialRankInfo info2 = new AgentialRankInfo();
                info2.RankId = num2;
                info2.Name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
                info2.Description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
                info2.DiscountRate = num;
                info2.NumberOfMemberRanks = Globals.SafeInt(this.txtNumberOfMemberRanks.Text.Trim(), 0);
                info2.NumberOfPriceTemplets = Globals.SafeInt(this.txtNumberOfPriceTemplets.Text.Trim(),0);
                this.EditAgentRanks(info2);
            }
        }

        /// <summary>
        /// Messages from the rank's validation rules are joined into one message, and only a valid
        /// rank reaches CreateAgentialRank. On success the grid is rebound and the form cleared,
        /// staying in add mode.
        /// </summary>
        private void AddAgentRanks(AgentialRankInfo agentRank)
        {
            ValidationResults results = Validation.Validate<AgentialRankInfo>(agentRank);
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                AgentialRankActionStatus status = MemberManager.CreateAgentialRank(agentRank);
                if (status == AgentialRankActionStatus.Success)
                {
                    this.BindAgentialRanks();
                    this.Reset();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_AddAgentialRankSuccess"), true);
                }
                else
                {
                    // Any status other than Success gives the generic error, and the form keeps
                    // its values.
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_AgentialRank_UnknowError"), false);
                }
            }
        }

        protected override void AttachChildControls()
        {
            this.grdAgentialRanks = (CustomGridView) this.FindControl("grdAgentialRanks");
            this.txtRankName = (TextBox) this.FindControl("txtRankName");
            this.txtRankDesc = (TextBox) this.FindControl("txtRankDesc");
            this.txtDiscountRate = (TextBox) this.FindControl("txtDiscountRate");
            this.txtNumberOfMemberRanks = (TextBox)this.FindControl("txtNumberOfMemberRanks");
            this.txtNumberOfPriceTemplets = (TextBox)this.FindControl("txtNumberOfPriceTemplets");
            this.btnSubmitAgentialRanks = ButtonManager.Create(this.FindControl("btnSubmitAgentialRanks"));
            this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.lblAgentRankTitle = (Literal) this.FindControl("lblAgentRankTitle");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            // DisplayControl runs on every request so the button text and title match the mode
            // held in the grid's selection.
            this.DisplayControl();
            this.btnSubmitAgentialRanks.Click += new EventHandler(this.btnSubmitAgentialRanks_Click);
            this.btnCanel.Click += new EventHandler(this.btnCanel_Click);
            this.grdAgentialRanks.RowDeleting += new GridViewDeleteEventHandler(this.grdAgentialRanks_RowDeleting);
            this.grdAgentialRanks.RowEditing += new GridViewEditEventHandler(this.grdAgentialRanks_RowEditing);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            // The grid is bound only on the first request; after that it is rebound after each
            // change.
            if (!base.Page.IsPostBack)
            {
                this.BindAgentialRanks();
            }
            // Registered on every request, postbacks included.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        /// <summary>
        /// Leaves edit mode: clearing the selection makes IsCreateNew true, then the form is
        /// emptied and the labels switched back to add.
        /// </summary>
        private void CanelEdit()
        {
            this.grdAgentialRanks.SelectedIndex = -1;
            this.Reset();
            this.DisplayControl();
        }

        private void DisplayControl()
        {
            // Cancel is shown only while editing.
            this.btnCanel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.btnSubmitAgentialRanks.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
                this.lblAgentRankTitle.Text = (string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Button_AddAgentialRanks");
            }
            else
            {
                this.btnCanel.Visible = true;
                this.btnSubmitAgentialRanks.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
                this.lblAgentRankTitle.Text = (string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Button_EditAgentialRanks");
            }
        }

        /// <summary>
        /// Applies the same validation as AddAgentRanks. After a valid update the grid is rebound
        /// and the form returns to add mode, with no message shown.
        /// </summary>
        private void EditAgentRanks(AgentialRankInfo agentRank)
        {
            ValidationResults results = Validation.Validate<AgentialRankInfo>(agentRank);
            string message = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                MemberManager.UpdateAgentialRank(agentRank);
                this.BindAgentialRanks();
                this.CanelEdit();
            }
        }

        private void grdAgentialRanks_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Editing is cancelled first so a later save cannot use a selected index that, after
            // the rebind, may belong to a different rank.
            this.CanelEdit();
            // Success rebinds and reports. A DeniedForReferenced result shows a denial message
            // with the extra flag, and anything else shows the generic error.
            if (MemberManager.DeleteAgentialRank((int) this.grdAgentialRanks.DataKeys[e.RowIndex].Value) == AgentialRankActionStatus.Success)
            {
                this.BindAgentialRanks();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_Delete_Success"), true);
            }
            else if (MemberManager.DeleteAgentialRank((int) this.grdAgentialRanks.DataKeys[e.RowIndex].Value) == AgentialRankActionStatus.DeniedForReferenced)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_DeleteDenied"), false, true);
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_AgentialRank_UnknowError"), false);
            }
        }


        /// <summary>
        /// Gathers the data keys of checked rows; for example, checking rows 0 and 2 sends those
        /// two rank ids in one DeleteAgentialRanks call. num2 counts the checked rows.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox control;
            int rankId; 
            List<int> idList = new List<int>();
            int num2 = 0;
            foreach (GridViewRow row in this.grdAgentialRanks.Rows)
            {
                control = (CheckBox)row.FindControl("checkboxCol");
                if (control.Checked)
                {
                    num2++;
                    rankId = (int)this.grdAgentialRanks.DataKeys[row.RowIndex].Value;
                    idList.Add(rankId);
                }
            }
            // With no row checked nothing is deleted and a warning is shown.
            if (num2 == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_ErrorMessage_NoCheck"), false, true);
            }
            else
            {
                this.CanelEdit();
                // The message shows the count returned by the delete, not the number of rows
                // checked.
                int num = MemberManager.DeleteAgentialRanks(idList);
                this.BindAgentialRanks();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("AgentialRanks", "IDS_Message_Delete_SuccessNum"), new object[] { num }), true);
            }
        }

        private void grdAgentialRanks_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Loads the rank by the row's data key and copies it into the form; setting
            // SelectedIndex afterwards puts the page in edit mode.
            AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank((int) this.grdAgentialRanks.DataKeys[e.NewEditIndex].Value);
            this.txtRankName.Text = agentialRank.Name;
            this.txtRankDesc.Text = agentialRank.Description;
            // Formats with two decimals in the invariant culture, so 8.5 becomes "8.50" with a
            // period as the decimal separator.
            this.txtDiscountRate.Text = agentialRank.DiscountRate.ToString("N2", CultureInfo.InvariantCulture);
            this.txtNumberOfMemberRanks.Text = agentialRank.NumberOfMemberRanks.ToString(CultureInfo.InvariantCulture);
            this.txtNumberOfPriceTemplets.Text = agentialRank.NumberOfPriceTemplets.ToString(CultureInfo.InvariantCulture);
            this.grdAgentialRanks.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the default skin path; any other value is used as
            // given.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Membership/Skin-AgentialRanks.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Clears all five inputs but does not change the mode.
        /// </summary>
        private void Reset()
        {
            this.txtRankName.Text = string.Empty;
            this.txtRankDesc.Text = string.Empty;
            this.txtDiscountRate.Text = string.Empty;
            this.txtNumberOfMemberRanks.Text = string.Empty;
            this.txtNumberOfPriceTemplets.Text = string.Empty;
        }

        private void BindAgentialRanks()
        {
            this.grdAgentialRanks.DataSource = MemberManager.GetAgentialRanks();
            this.grdAgentialRanks.DataBind();
        }

        /// <summary>
        /// True when no grid row is selected, which is the add mode.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return (this.grdAgentialRanks.SelectedIndex < 0);
            }
        }
    }
}
