/*
 * Admin control for member ranks: it lists ranks in a grid and lets an operator add one from the
 * form, edit a row's name, points and description in place, delete one row or a checked batch, and
 * mark a rank as default. Each handler writes through MemberManager and then calls
 * BindMemberRanks, which reloads the whole list from MemberManager.GetMemberRanks, so the grid
 * shows stored state after a change. The grid's EditIndex is the state carried between the edit,
 * cancel and update postbacks. The list is bound on the first load, and on later postbacks only by
 * the handlers.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Components.Validation;
	using Lanvoza.Customers.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web;
	using ASPNET.WebControls;
	using Lanvoza.Web.Controls;
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Privilege.EditMemberRanks2)]
	public class MemberRanks : AdminFramedTemplatedWebControl
	{
		private TextBox txtRankName;
		private TextBox txtRankDesc;
		private TextBox txtPoint;
		private PriceTypeDropDownList dropPriceType;
		private PriceOperationsDownList dropPriceOperateions;
		private TextBox txtValue;
		private YesNoRadioButtonList chkIsDefault;
		private IButton btnSubmitMemberRanks;
		private GridView grdMemberRankList;
		private Literal lblMemberRankTitle;
        private IButton lkbtnDeleteCheck;
        private Label lblCurrencyCode;

		/// <summary>
		/// Looks up each template control by ID and wires its events; a cast throws if a control
		/// with that ID has another type, and a missing grid makes the event wiring below throw.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.txtRankName = (TextBox) this.FindControl("txtRankName");
			this.txtRankDesc = (TextBox) this.FindControl("txtRankDesc");
			this.txtPoint = (TextBox) this.FindControl("txtPoint");
			this.dropPriceType = (PriceTypeDropDownList)this.FindControl("dropPriceType");
			this.dropPriceOperateions = (PriceOperationsDownList)this.FindControl("dropPriceOperateions");
			this.txtValue = (TextBox)this.FindControl("txtValue");
			this.grdMemberRankList = (GridView)this.FindControl("grdMemberRankList");
			this.chkIsDefault = (YesNoRadioButtonList) this.FindControl("chkIsDefault");
		    this.lblMemberRankTitle = (Literal) this.FindControl("lblMemberRankTitle");
		    this.btnSubmitMemberRanks = ButtonManager.Create(this.FindControl("btnSubmitMemberRanks"));
		    this.lkbtnDeleteCheck=ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.lblCurrencyCode = (Label)this.FindControl("lblCurrencyCode");
			this.btnSubmitMemberRanks.Click += new System.EventHandler(this.btnSubmitMemberRanks_Click);
			// Handlers are attached on every request, not only the first, so the grid's postback
			// events find them.
			this.grdMemberRankList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberRankList_RowDeleting);
			this.grdMemberRankList.RowEditing += new GridViewEditEventHandler(this.grdMemberRankList_RowEditing);
			this.grdMemberRankList.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdMemberRankList_RowCancelingEdit);
			this.grdMemberRankList.RowCommand += new GridViewCommandEventHandler(this.grdMemberRankList_RowCommand);
			this.grdMemberRankList.RowUpdating += new GridViewUpdateEventHandler(this.grdMemberRankList_RowUpdating);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
			// Binding only on the first load lets view state keep the rows across postbacks; the
			// handlers rebind after they change data.
			if (!this.Page.IsPostBack)
			{
				this.BindMemberRanks();             
			}
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

        /// <summary>
        /// Collects the data key of every row whose checkboxCol box is ticked and deletes them in
        /// one MemberManager call, e.g. ticking rows with keys 5 and 9 sends [5, 9]. A return of 0
        /// shows the delete error, any other count shows success, and the grid is rebound in both
        /// cases.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            List<int> selectedValues = new List<int>();
            int checkedCount = 0;
            foreach (GridViewRow row in this.grdMemberRankList.Rows)
            {
                // Each row needs a CheckBox with ID checkboxCol; if the cast fails or the control
                // is absent, this line or the Checked read throws.
                var cbSelect = (System.Web.UI.WebControls.CheckBox)row.FindControl("checkboxCol");
                if (cbSelect.Checked)
                {
                    checkedCount++;
                    // DataKeys is indexed by RowIndex and unboxed to int, so the grid's data key
                    // must be the int rank ID.
                    int rankId = (int)this.grdMemberRankList.DataKeys[row.RowIndex].Value;
                    selectedValues.Add(rankId);
                }
            }
            if (checkedCount > 0)
            {
                int deletnumber = MemberManager.DeleteMemberRanks(selectedValues);
                if (deletnumber == 0)
                {
                    this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_MemberRankDelete"), new object[0]), false);
                }
                else {
                    this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), new object[0]), true);
                }
              this.BindMemberRanks();
            }
            else
            {
                // Reached when no box is ticked; no delete call is made and the grid is not
                // rebound.
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_NoChoise"), new object[0]), false, true);
            }

        }

		/// <summary>
		/// Setting EditIndex alone doesn't switch the row on screen; the rebind renders that row
		/// with its edit template.
		/// </summary>
		private void grdMemberRankList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			this.grdMemberRankList.EditIndex = e.NewEditIndex;
			this.BindMemberRanks();
		}

		private void grdMemberRankList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
		{
			// -1 means no row is in edit mode.
			this.grdMemberRankList.EditIndex = -1;
			this.BindMemberRanks();
		}

		/// <summary>
		/// Builds a UserRankInfo from the edited row and saves it only after it passes the
		/// ValMember validation and the HasSamePointsRank check; on either failure a message is
		/// shown and the row stays in edit mode. Only name, points and description are read from
		/// the row; price fields and the default flag are not set here.
		/// </summary>
		private void grdMemberRankList_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			int rankId = (int) this.grdMemberRankList.DataKeys[e.RowIndex].Value;
			UserRankInfo rankInfo = new UserRankInfo();
			rankInfo.IsMemberCreated=false;
			rankInfo.RankId = rankId;
			// Depends on column layout: cell 1 must hold the name TextBox and cell 3 the points
			// TextBox as their first control, so reordering grid columns breaks these lookups.
			rankInfo.Name = (this.grdMemberRankList.Rows[e.RowIndex].Cells[1].Controls[0] as TextBox).Text;
			TextBox pointBox = this.grdMemberRankList.Rows[e.RowIndex].Cells[3].Controls[0] as TextBox;
			int result = 0;
			// Blank or non-numeric points, e.g. "12a", leave Point unset.
			if (int.TryParse(pointBox.Text.Trim(), out result))
			{
				rankInfo.Point = new int?(result);
			}
			TextBox descriptionBox = this.grdMemberRankList.Rows[e.RowIndex].FindControl("txtDescription") as TextBox;
			rankInfo.Description = descriptionBox.Text;
			// Every failed rule's message goes through Formatter.FormatErrorMessage and is
			// appended, so all errors are shown together in one message.
			ValidationResults results = Lanvoza.Components.Validation.Validation.Validate<UserRankInfo>(rankInfo, new string[] { "ValMember" });
			string msg = string.Empty;
			if (!results.IsValid)
			{
				foreach (ValidationResult validationResult in results)
				{
					msg = msg + Formatter.FormatErrorMessage(validationResult.Message);
				}
				this.ShowMsg(msg, false);
			}
			else if (MemberManager.HasSamePointsRank(rankInfo.RankId, rankInfo.Point.Value))
			{
				// Reached only when HasSamePointsRank returns true for this rank ID and point
				// value; clearing EditIndex before the rebind returns the row to read mode.
				MemberManager.UpdateMemberRankInfo(rankInfo);
				this.grdMemberRankList.EditIndex = -1;
				this.BindMemberRanks();
			}
			else
			{
				// Shown when HasSamePointsRank returns false; nothing is saved and the row stays
				// in edit mode.
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_Point02"), false);
			}
		}

		/// <summary>
		/// Deletes one rank by its data key and maps the returned status to a message: success
		/// rebinds and confirms, the default rank and the IsNotNull status each get their own
		/// refusal text, and any other status gets the unknown-error text. The grid is rebound only
		/// on success.
		/// </summary>
		private void grdMemberRankList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			MemberRankActionStatus status = MemberManager.DeleteMemberRank((int) this.grdMemberRankList.DataKeys[e.RowIndex].Value);
			if (status == MemberRankActionStatus.Sucesses)
			{
				this.BindMemberRanks();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), true);
			}
			else if (status == MemberRankActionStatus.CanNotDeleteIsDefault)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteIsDefault"), false);
			}
			else if (status == MemberRankActionStatus.IsNotNull)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteMemberRank"), false);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}

		/// <summary>
		/// Handles only the SetYesOrNo command; the row index comes from the naming container of
		/// the control that raised it, so that control must have a GridViewRow as its naming
		/// container or the cast throws.
		/// </summary>
		private void grdMemberRankList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			int index = ((GridViewRow) ((Control) e.CommandSource).NamingContainer).RowIndex;
			if (e.CommandName == "SetYesOrNo")
			{
				UserRankInfo memberRank = MemberManager.GetMemberRank((int) this.grdMemberRankList.DataKeys[index].Value);
				// A rank already marked default is left alone; otherwise the record just read is
				// flagged and passed whole to UpdateDefaultMemberRank, then the grid is rebound.
				if (!memberRank.IsDefault)
				{
					memberRank.IsDefault = true;
					MemberManager.UpdateDefaultMemberRank(memberRank);
					this.BindMemberRanks();
				}
			}
		}

		/// <summary>
		/// Creates a rank from the form after checks in this order, each ending the handler with a
		/// message on failure: ValMember validation, no "/" with a zero value, HasSamePointsRank,
		/// then the create call itself. Name and description are trimmed and HTML-encoded before
		/// they are stored.
		/// </summary>
		private void btnSubmitMemberRanks_Click(object sender, System.EventArgs e)
		{
			string name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
			string description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
			UserRankInfo rankInfo = new UserRankInfo();
			rankInfo.Name = name;
			rankInfo.Description = description;
			int result = 0;
			if (int.TryParse(this.txtPoint.Text.Trim(), out result))
			{
				rankInfo.Point = new int?(result);
			}
			rankInfo.IsDefault = this.chkIsDefault.SelectedValue;
			rankInfo.PriceType=this.dropPriceType.SelectedValue;
			rankInfo.PriceOperations=this.dropPriceOperateions.SelectedValue;
			// 1.00 is the fallback passed to SafeDecimal for value text it cannot read.
			rankInfo.PriceValue = Globals.SafeDecimal(this.txtValue.Text,(decimal)1.00);
			ValidationResults results = Lanvoza.Components.Validation.Validation.Validate<UserRankInfo>(rankInfo, new string[] { "ValMember" });
			string msg = string.Empty;
            if (!results.IsValid)
			{
				foreach (ValidationResult validationResult in results)
				{
					msg += Formatter.FormatErrorMessage(validationResult.Message);
				}
				this.ShowMsg(msg, false);
                return;
			}
            // A "/" price operation with a value of 0 is refused before anything is written, so no
            // stored rank divides by zero.
            if (rankInfo.PriceOperations == "/" && rankInfo.PriceValue == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_0Error"), false); 
                return;
            }
            // RankId is never set on a new rank, so the check runs with the value UserRankInfo
            // starts with; creation goes on only when HasSamePointsRank returns true.
            if (!MemberManager.HasSamePointsRank(rankInfo.RankId, rankInfo.Point.Value))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_Point02"), false);
                return;
            }
			// The form fields are not cleared here in either case; a false return gives the
			// unknown-error text.
			if (MemberManager.CreateMemberRank(rankInfo))
			{
				this.BindMemberRanks();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_AddMemberRank_Success"), true);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}

		/// <summary>
		/// Reloads every rank and binds it; the grid's current EditIndex takes effect at this bind,
		/// which is why the edit, cancel and update handlers call it after changing EditIndex.
		/// </summary>
		private void BindMemberRanks()
		{
			this.grdMemberRankList.DataSource = MemberManager.GetMemberRanks();
			this.grdMemberRankList.DataBind();
		}

		private void Reset()
		{
			this.txtRankName.Text = string.Empty;
			this.txtRankDesc.Text = string.Empty;
			this.txtPoint.Text = string.Empty;
			this.chkIsDefault.Enabled = true;
		}
	}
}
