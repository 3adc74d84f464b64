/*
 * Manages member ranks with a grid and one form that serves both to add and to edit. The form's
 * mode is the grid's SelectedIndex: -1 means add, and any other value points to the row whose data
 * key is the rank being edited. RowEditing sets that index and CanelEdit clears it, and
 * DisplayControl switches the title and button text to match. Submitting HTML-encodes the text,
 * parses the optional numbers, checks the discount rate and runs Enterprise Library validation
 * before calling MemberManager. The grid also supports single and bulk delete and a "SetYesOrNo"
 * command that makes a rank the default.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
	[PrivilegeCheck(Resource.MemberRanks)]
	public class MemberRanks : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// Form inputs shared by the add and edit modes; RowEditing fills them and Reset clears
		/// them.
		/// </summary>
		private TextBox txtRankName;
		private TextBox txtRankDesc;
		private TextBox txtPoint;
		private TextBox txtOrderQuantity;
		private TextBox txtDiscountRate;
        private TextBox txtExpenditure;
		private YesNoRadioButtonList chkIsDefault;
		private IButton btnSubmitMemberRanks;
		private IButton btnCanel;
		/// <summary>
		/// Besides listing the ranks, its SelectedIndex holds the form's mode and the row being
		/// edited.
		/// </summary>
		private GridView grdMemberRankList;
		private Literal lblMemberRankTitle;
        private IButton lkbtnDeleteCheck;
        private Label lblCurrencyCode;

		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Membership/Skin-MemberRanks.ascx";
			}
			else
			{
				this.ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}
		protected override void AttachChildControls()
		{
			txtRankName = (TextBox)FindControl("txtRankName");
			txtRankDesc = (TextBox)FindControl("txtRankDesc");
			txtPoint = (TextBox)FindControl("txtPoint");
			txtOrderQuantity = (TextBox)FindControl("txtOrderQuantity");
			this.grdMemberRankList = (GridView)FindControl("grdMemberRankList");
			this.txtDiscountRate = (TextBox)this.FindControl("txtDiscountRate");
			this.txtExpenditure = (TextBox)this.FindControl("txtExpenditure");
			this.chkIsDefault = (YesNoRadioButtonList)this.FindControl("chkIsDefault");
			this.lblMemberRankTitle = (Literal)this.FindControl("lblMemberRankTitle");
			this.btnSubmitMemberRanks = ButtonManager.Create(this.FindControl("btnSubmitMemberRanks"));
			this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.lblCurrencyCode = (Label)this.FindControl("lblCurrencyCode");
			// Sets the title and button text for the current mode before any handler runs;
			// handlers that change the mode call it again.
			DisplayControl();
			this.btnSubmitMemberRanks.Click += new EventHandler(this.btnSubmitMemberRanks_Click);
			this.btnCanel.Click += new EventHandler(this.btnCanel_Click);
			this.grdMemberRankList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberRankList_RowDeleting);
			this.grdMemberRankList.RowEditing += new GridViewEditEventHandler(this.grdMemberRankList_RowEditing);
			this.grdMemberRankList.RowCommand += new GridViewCommandEventHandler(this.grdMemberRankList_RowCommand);
			this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
			if (!this.Page.IsPostBack)
			{
				BindMemberRanks();
			}
            CheckBoxColumn.RegisterClientCheckEvents(((System.Web.UI.Control)this).Page, ((System.Web.UI.Control)this).Page.Form.ClientID);
		}

		/// <summary>
		/// Collects the data keys of all checked rows and deletes them in one call. CanelEdit runs
		/// for each checked row, so the form leaves edit mode and no longer points at a rank that
		/// may be deleted. If nothing is checked, only the no-choice message is shown.
		/// </summary>
		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			CheckBox cBoxSelect;
            System.Collections.Generic.List<int> selectedRanks = new System.Collections.Generic.List<int>();
			int m = 0;
			int rankId;
			foreach (GridViewRow gridViewRow in grdMemberRankList.Rows)
			{
				cBoxSelect = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (cBoxSelect.Checked)
				{
					m++;
					CanelEdit();
					rankId = (int)grdMemberRankList.DataKeys[gridViewRow.RowIndex].Value;
					selectedRanks.Add(rankId);
				}
			}
			if (m > 0)
			{
				MemberManager.DeleteMemberRanks(selectedRanks);
				// string.Format with no arguments returns the resource text unchanged when it has
				// no placeholders.
				this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), new object[0]), true);
				BindMemberRanks();
				return;
			}
			this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_NoChoise"), new object[0]), false, true);
		}
		private void btnCanel_Click(object sender, EventArgs e)
		{
			CanelEdit();
		}
		/// <summary>
		/// Loads the rank by the data key of the clicked row and puts it in the form. Text is
		/// HTML-decoded because the submit handler stores it encoded. The row is marked through
		/// SelectedIndex, not EditIndex, so the grid itself does not switch to edit mode.
		/// </summary>
		private void grdMemberRankList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			MemberRankInfo memberRank = Member.GetMemberRank((int)grdMemberRankList.DataKeys[e.NewEditIndex].Value);
			txtRankName.Text = Globals.HtmlDecode(memberRank.Name);
			txtRankDesc.Text = Globals.HtmlDecode(memberRank.Description);
			// Null values leave their text boxes empty.
			txtPoint.Text = memberRank.Point.HasValue ? memberRank.Point.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
			txtOrderQuantity.Text = memberRank.OrderQuantity.HasValue ? memberRank.OrderQuantity.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            // "N2" with the invariant culture always shows two decimals; for example, 9.5 becomes
            // "9.50".
            this.txtDiscountRate.Text = memberRank.DiscountRate.ToString("N2", CultureInfo.InvariantCulture);
            txtExpenditure.Text = memberRank.Expenditure.HasValue ? memberRank.Expenditure.Value.ToString("N2", CultureInfo.InvariantCulture) : string.Empty;
			this.chkIsDefault.SelectedValue = memberRank.IsDefault;
			// The default rank's default flag cannot be switched off from the form; Reset enables
			// the control again.
			if (memberRank.IsDefault)
			{
			    this.chkIsDefault.Enabled = false;
			}
			grdMemberRankList.SelectedIndex = e.NewEditIndex;
			DisplayControl();
		}
		private void grdMemberRankList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// Leaves edit mode first, so the form does not keep pointing at a row whose index may
			// change.
			CanelEdit();
            MemberRankActionStatus status = MemberManager.DeleteMemberRank((int)grdMemberRankList.DataKeys[e.RowIndex].Value);
            if (status == MemberRankActionStatus.Success)
			{
				BindMemberRanks();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), true);
            }
            else if (status == MemberRankActionStatus.DefaultMemberRankCannotDelete)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteIsDefault"), false);
			}
            else if (status == MemberRankActionStatus.MemberRankUsed)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteMemberRank"), false);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}
		private void grdMemberRankList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
            // The row index comes from the naming container of the control that raised the
            // command, so this cast assumes the command came from inside a data row.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
			if (e.CommandName == "SetYesOrNo")
			{
			    MemberRankInfo model = Member.GetMemberRank((int)grdMemberRankList.DataKeys[rowIndex].Value);
				// A rank that is already the default is left unchanged and the grid is not
				// rebound.
				if (model.IsDefault)
				{
					return;
				}
				model.IsDefault = true;
				MemberManager.UpdateMemberRank(model);
				BindMemberRanks();
			}
		}
		/// <summary>
		/// Text fields are trimmed and HTML-encoded before they are stored. An empty point or order
		/// quantity stays null, while non-numeric text becomes 0 through SafeInt.
		/// </summary>
		private void btnSubmitMemberRanks_Click(object sender, EventArgs e)
		{
			string name = Globals.HtmlEncode(txtRankName.Text.Trim());
			string description = Globals.HtmlEncode(txtRankDesc.Text.Trim());
			int? point = null;
			int? orderQuantity = null;
            decimal? expenditure = null;
			if (!string.IsNullOrEmpty(txtPoint.Text.Trim()))
			{
				point = new int?(Globals.SafeInt(txtPoint.Text.Trim(), 0));
			}
			if (!string.IsNullOrEmpty(txtOrderQuantity.Text.Trim()))
			{
				orderQuantity = new int?(Globals.SafeInt(txtOrderQuantity.Text.Trim(), 0));
			}
            // This check uses the untrimmed text, so text made only of spaces counts as present
            // here and is then parsed after trimming.
            if (!string.IsNullOrEmpty(txtExpenditure.Text))
				{
                    expenditure = new decimal?(Globals.SafeDecimal(txtExpenditure.Text.Trim(), 0M));
				}

            // Text that fails to parse falls back to 10, and the accepted range is 1 to 10
            // inclusive. For example, "" gives 10 and is accepted, while "0.5" is rejected with
            // the rate message.
            decimal discountRate = Globals.SafeDecimal(txtDiscountRate.Text.Trim(), 10M);
            if (discountRate > 10M || discountRate < 1M)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_Rate"), false);
                return;
            }
            Lanvoza.Common.MemberRankInfo model;
			if (IsCreateNew)
			{
                model = new Lanvoza.Common.MemberRankInfo(name, description, point, expenditure, orderQuantity, discountRate, false, chkIsDefault.SelectedValue);

				AddMemberRank(model);
				return;
			}
			// In edit mode the rank id comes from the data key of the selected row.
			int rankId = (int)grdMemberRankList.DataKeys[grdMemberRankList.SelectedIndex].Value;
            model = new Lanvoza.Common.MemberRankInfo(rankId, name, description, point, expenditure, orderQuantity, discountRate, false, chkIsDefault.SelectedValue);

			EditMemberRank(model);
		}
		/// <summary>
		/// Validation.Validate runs the rules declared for MemberRankInfo, and all failure messages
		/// are joined into one message. After a successful create, the form is cleared for the next
		/// entry; the mode stays add because SelectedIndex is already -1.
		/// </summary>
		private void AddMemberRank(MemberRankInfo memberRank)
		{
            Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<Lanvoza.Common.MemberRankInfo>(memberRank);
			string message = string.Empty;
			if (!results.IsValid)
			{
				foreach (ValidationResult current in results)
				{
					message += Formatter.FormatErrorMessage(current.Message);
				}
				this.ShowMsg(message, false);
				return;
			}
			MemberRankActionStatus addstatus = MemberManager.CreateMemberRank(memberRank);
            if (addstatus == MemberRankActionStatus.Success)
			{
				Reset();
				BindMemberRanks();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_AddMemberRank_Success"), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}
		/// <summary>
		/// Uses the same validation as adding. After the update, the grid is rebound and the form
		/// returns to add mode, with no success message shown.
		/// </summary>
		private void EditMemberRank(MemberRankInfo memberRank)
		{
            Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<Lanvoza.Common.MemberRankInfo>(memberRank);
			string message = string.Empty;
			if (!results.IsValid)
			{
				foreach (ValidationResult current in results)
				{
					message += Formatter.FormatErrorMessage(current.Message);
				}
				this.ShowMsg(message, false);
				return;
			}
			MemberManager.UpdateMemberRank(memberRank);
			BindMemberRanks();
			CanelEdit();
		}
		private void BindMemberRanks()
		{
            this.grdMemberRankList.DataSource = Lanvoza.Common.Member.GetMemberRanks();			
			this.grdMemberRankList.DataBind();
		}
		private void DisplayControl()
		{
			// The cancel button appears only while a row is being edited.
			this.btnCanel.Visible = !IsCreateNew;
			if (this.IsCreateNew)
			{
				this.lblMemberRankTitle.Text = (string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Label_AddMemberRankTitle");
				this.btnSubmitMemberRanks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
				return;
			}
			this.lblMemberRankTitle.Text = (string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Label_UpdateMemberRankTitle");
			this.btnSubmitMemberRanks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
		}
		/// <summary>
		/// The discount rate is reset to "10", the same value the submit handler falls back to.
		/// chkIsDefault is enabled again because RowEditing disables it for the default rank.
		/// </summary>
		private void Reset()
		{
			this.txtRankName.Text = string.Empty;
			this.txtRankDesc.Text = string.Empty;
			this.txtPoint.Text = string.Empty;
			this.txtOrderQuantity.Text = string.Empty;
			this.txtExpenditure.Text = string.Empty;
			this.txtDiscountRate.Text = "10";
			this.chkIsDefault.Enabled = true;
		}
		private void CanelEdit()
		{
			// Clearing SelectedIndex before DisplayControl runs makes the title and button show
			// add mode.
			grdMemberRankList.SelectedIndex = -1;
			Reset();
			DisplayControl();
		}

		private bool IsCreateNew
		{
			get
			{
				// True when no row is selected; a SelectedIndex of -1 means the form adds a new
				// rank.
				return grdMemberRankList.SelectedIndex < 0;
			}
		}
	}
}
