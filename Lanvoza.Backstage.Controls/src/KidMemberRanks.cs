/*
 * Lets an administrator edit the member ranks that belong to one agent, identified by the userId
 * query string. OnInit picks the skin, and AttachChildControls finds the skin's controls, wires
 * their events and, on first load, shows the agent's name and rank and binds the grid. Editing
 * depends on the grid's SelectedIndex: RowEditing copies a rank into the form and selects its row,
 * the submit button saves to the selected row's rank id, and CanelEdit clears the selection and
 * resets the form. Successful deletes, default changes and saves rebind the grid through
 * BindMemberRanks so it shows stored data.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.SystemServices;
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Microsoft.Practices.EnterpriseLibrary.Validation;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// The PrivilegeCheck attribute ties access to the AgentMemberRanks resource, and
	/// ParseChildren(true) makes inner markup parse as properties rather than child controls.
	/// </summary>
	[ParseChildren(true), PrivilegeCheck(Resource.AgentMemberRanks)]
	public class KidMemberRanks : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// 初始化组件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// A null SkinName falls back to the default membership skin path; any other value is
			// used as the skin file as given.
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Membership/Skin-KidMemberRanks.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// 加载子控件
		/// </summary>
		protected override void AttachChildControls()
		{
			// Each lookup is cast directly, so a control of another type throws
			// InvalidCastException here, and a missing one leaves the field null until it is first
			// used.
			this.litAgent = (Label)this.FindControl("litAgent");
			this.txtRankName = (TextBox)this.FindControl("txtRankName");
			this.txtRankDesc = (TextBox)this.FindControl("txtRankDesc");
			this.txtPoint = (TextBox)this.FindControl("txtPoint");
			this.txtOrderQuantity = (TextBox)this.FindControl("txtOrderQuantity");
			this.grdKidMemberRankList = (GridView)this.FindControl("grdKidMemberRankList");
			this.txtDiscountRate = (TextBox)this.FindControl("txtDiscountRate");
			this.txtExpenditure = (TextBox)this.FindControl("txtExpenditure");
			this.chkIsDefault = (YesNoRadioButtonList)this.FindControl("chkIsDefault");
			this.lblMemberRankTitle = (Literal)this.FindControl("lblMemberRankTitle");
			this.btnSubmitMemberRanks = ButtonManager.Create(this.FindControl("btnSubmitMemberRanks"));
			this.btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));
			this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
			this.lblCurrencyCode = (Label)this.FindControl("lblCurrencyCode");
			// DefaultCurrency is the currency's ISO code (CNY), not a region name: its name comes from the shop's currencies.
			this.lblCurrencyCode.Text = CurrencyManager.GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency).Name;

			// Handlers are attached on every request, postbacks included, so that the events
			// raised by the posted form reach them.
			this.btnSubmitMemberRanks.Click += new EventHandler(btnSubmitMemberRanks_Click);
			this.btnCanel.Click += new EventHandler(btnCanel_Click);
			this.grdKidMemberRankList.RowDeleting += new GridViewDeleteEventHandler(grdKidMemberRankList_RowDeleting);
			this.grdKidMemberRankList.RowEditing += new GridViewEditEventHandler(grdKidMemberRankList_RowEditing);
			this.grdKidMemberRankList.RowCommand += new GridViewCommandEventHandler(grdKidMemberRankList_RowCommand);
			this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
			if (!base.Page.IsPostBack)
			{
				// SafeInt turns a missing or non-numeric userId into 0, so such requests are sent
				// back to the agent list instead of loading ranks.
				if (this.AgentialId <= 0)
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgents"));
				}
				else
				{
					UserAgent userAgent = Users.GetUserAgent(this.AgentialId, false);
					AgentialRankInfo agentialRank = Member.GetAgentialRank(userAgent.AgentRank.Value);
					// Decoding before encoding keeps a name that is already stored encoded from
					// being encoded twice, e.g. "&amp;" stays "&amp;" instead of becoming
					// "&amp;amp;".
					this.litAgent.Text = Globals.HtmlEncode(Globals.HtmlDecode(Users.GetUser(this.AgentialId, false).Username)) + "(" + agentialRank.Name + ")";
					this.BindMemberRanks();
				}
			}
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			// Collects the data keys of all checked rows and deletes them in one call. With no row
			// checked, nothing is deleted and a no-selection message is shown.
			List<int> lst = new List<int>();
			int count = 0;
			foreach (GridViewRow gridRow in this.grdKidMemberRankList.Rows)
			{
				CheckBox chk = (CheckBox)gridRow.FindControl("checkboxCol");
				if (chk.Checked)
				{
					count++;
					// Clearing the selection means a pending edit cannot later be submitted
					// against a row that is being deleted.
					this.CanelEdit();
					int rankId = (int)this.grdKidMemberRankList.DataKeys[gridRow.RowIndex].Value;
					lst.Add(rankId);
				}
			}
			if (count > 0)
			{
				MemberManager.DeleteMemberRanks(lst);
				this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), new object[0]), true);
				this.BindMemberRanks();
			}
			else
			{
				this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_NoChoise"), new object[0]), false, true);
			}
		}

		private void btnCanel_Click(object sender, EventArgs e)
		{
			this.CanelEdit();
		}

		private void grdKidMemberRankList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			// The row is marked through SelectedIndex at the end, not the grid's EditIndex,
			// because the submit handler reads SelectedIndex to find the rank id.
			MemberRankInfo memberRank = Member.GetMemberRank((int)this.grdKidMemberRankList.DataKeys[e.NewEditIndex].Value);
			this.txtRankName.Text = Globals.HtmlDecode(memberRank.Name);
			this.txtRankDesc.Text = Globals.HtmlDecode(memberRank.Description);
			// Point, OrderQuantity and Expenditure are nullable and are written to their boxes
			// only when they hold a value.
			if (memberRank.Point.HasValue)
			{
				this.txtPoint.Text = memberRank.Point.Value.ToString(CultureInfo.InvariantCulture);
			}
			if (memberRank.OrderQuantity.HasValue)
			{
				this.txtOrderQuantity.Text = memberRank.OrderQuantity.Value.ToString(CultureInfo.InvariantCulture);
			}
			// Invariant formats give one decimal for the rate and two for expenditure, e.g. 8
			// becomes "8.0" and 1234.5 becomes "1,234.50".
			this.txtDiscountRate.Text = memberRank.DiscountRate.ToString("N1", CultureInfo.InvariantCulture);
			if (memberRank.Expenditure.HasValue)
			{
				this.txtExpenditure.Text = memberRank.Expenditure.Value.ToString("N2", CultureInfo.InvariantCulture);
			}
			this.chkIsDefault.SelectedValue = memberRank.IsDefault;
			// The current default rank cannot be switched off here; Reset enables the radio list
			// again.
			if (memberRank.IsDefault)
			{
				this.chkIsDefault.Enabled = false;
			}
			this.grdKidMemberRankList.SelectedIndex = e.NewEditIndex;
		}

		private void grdKidMemberRankList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			this.CanelEdit();
			// Each delete status maps to its own message, and the grid is rebound only on Success.
			MemberRankActionStatus status = MemberManager.DeleteMemberRank((int)this.grdKidMemberRankList.DataKeys[e.RowIndex].Value);
			if (status == MemberRankActionStatus.Success)
			{
				this.BindMemberRanks();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_Message_Delete_Success"), true);
			}
			else if (status == MemberRankActionStatus.CannotDeleteIsDefault)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteIsDefault"), false);
			}
			else if (status == MemberRankActionStatus.Used)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_DeleteMemberRank"), false);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_UnKnowError"), false);
			}
		}

		private void grdKidMemberRankList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The row is found from the naming container of the control that raised the command;
			// the ToString and Parse round trip gives back the same index.
			int rowIndex = int.Parse(((GridViewRow) ((Control) e.CommandSource).NamingContainer).RowIndex.ToString(CultureInfo.InvariantCulture));
			if (e.CommandName == "SetYesOrNo")
			{
				MemberRankInfo memberRank = Member.GetMemberRank((int)this.grdKidMemberRankList.DataKeys[rowIndex].Value);
				// A rank that is already the default is left alone. Otherwise it is set as
				// default, saved and the grid rebound.
				if (memberRank.IsDefault)
				{
					return;
				}
				memberRank.IsDefault = true;
				MemberManager.UpdateMemberRank(memberRank);
				this.BindMemberRanks();
			}
		}

		private void btnSubmitMemberRanks_Click(object sender, EventArgs e)
		{
			// The agent's own rank supplies the lowest discount rate allowed for its member ranks.
			UserAgent userAgent = Users.GetUserAgent(this.AgentialId, false);
			AgentialRankInfo agentialRank = Member.GetAgentialRank(userAgent.AgentRank.Value);
			string name = Globals.HtmlEncode(this.txtRankName.Text.Trim());
			string description = Globals.HtmlEncode(this.txtRankDesc.Text.Trim());
			int? point = null;
			int? orderquantity = null;
			decimal? expenditure = null;
			// Empty boxes give null. Non-numeric text becomes 0 through SafeInt or SafeDecimal
			// rather than failing.
			if (!string.IsNullOrEmpty(this.txtPoint.Text.Trim()))
			{
				point = new int?(Globals.SafeInt(this.txtPoint.Text.Trim(), 0));
			}
			if (!string.IsNullOrEmpty(this.txtOrderQuantity.Text.Trim()))
			{
				orderquantity = new int?(Globals.SafeInt(this.txtOrderQuantity.Text.Trim(), 0));
			}
			if (!string.IsNullOrEmpty(this.txtExpenditure.Text))
			{
				expenditure = new decimal?(Globals.SafeDecimal(this.txtExpenditure.Text.Trim(), 0M));
			}
			// An empty or unparsable rate falls back to 10, the highest value allowed.
			decimal discountRate = Globals.SafeDecimal(this.txtDiscountRate.Text.Trim(), 10M);
			// The rate must lie between the agent rank's rate and 10 inclusive. With an agent rate
			// of 8.5, 9.0 is accepted, while 8.0 and 10.5 are rejected with a message showing
			// "8.5".
			if ((discountRate > 10M) || (discountRate < agentialRank.DiscountRate))
			{
				this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("KidMemberRanks", "IDS_ErrorAgentialMessage_Rate"), new object[] { agentialRank.DiscountRate.ToString("N1", CultureInfo.InvariantCulture) }), false);
			}
			else if (this.grdKidMemberRankList.SelectedIndex < 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("MemberRanks", "IDS_ErrorMessage_NoChoise"), false);
			}
			else
			{
				int rankId = (int)this.grdKidMemberRankList.DataKeys[this.grdKidMemberRankList.SelectedIndex].Value;
				MemberRankInfo newMember = new MemberRankInfo(rankId, name, description, point, expenditure, orderquantity, discountRate, false, this.chkIsDefault.SelectedValue);
				// Enterprise Library validation checks the new rank, and all failure messages are
				// joined into one message.
				ValidationResults results = Validation.Validate<MemberRankInfo>(newMember);
				string msg = string.Empty;
				if (!results.IsValid)
				{
					foreach (ValidationResult result in results)
					{
						msg = msg + Formatter.FormatErrorMessage(result.Message);
					}
					this.ShowMsg(msg, false);
				}
				else
				{
					// After a save the grid is rebound and the selection and form are cleared, so
					// the next submit needs a new row edit.
					MemberManager.UpdateMemberRank(newMember);
					this.BindMemberRanks();
					this.CanelEdit();
				}
			}
		}

		private void BindMemberRanks()
		{
			this.grdKidMemberRankList.DataSource = Member.GetMemberRanks(true, this.AgentialId);
			this.grdKidMemberRankList.DataBind();
		}

		private void Reset()
		{
			this.txtRankName.Text = string.Empty;
			this.txtRankDesc.Text = string.Empty;
			this.txtPoint.Text = string.Empty;
			this.txtOrderQuantity.Text = string.Empty;
			this.txtExpenditure.Text = string.Empty;
			// The rate resets to "10", which matches both the parse fallback and the upper bound
			// checked on submit.
			this.txtDiscountRate.Text = "10";
			this.chkIsDefault.Enabled = true;
		}

		private void CanelEdit()
		{
			// A SelectedIndex of -1 is what the submit handler treats as no row chosen.
			this.grdKidMemberRankList.SelectedIndex = -1;
			this.Reset();
		}

		protected int AgentialId
		{
			get
			{
				// Read from the query string on each access; a missing or invalid value gives 0.
				return Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
			}
		}

		private Literal lblMemberRankTitle;

		private GridView grdKidMemberRankList;

		private Label litAgent;

		private TextBox txtRankName;

		private TextBox txtRankDesc;

		private TextBox txtPoint;

		private TextBox txtOrderQuantity;

		private TextBox txtDiscountRate;

		private TextBox txtExpenditure;

		private YesNoRadioButtonList chkIsDefault;

		private IButton btnSubmitMemberRanks;

		private IButton btnCanel;
		private IButton lkbtnDeleteCheck;
		private Label lblCurrencyCode;


	}
}
