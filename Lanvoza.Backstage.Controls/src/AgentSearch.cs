/*
 * Builds the agent search panel from an external skin and turns its inputs into an AgentQuery.
 * OnInit picks the skin path. AttachChildControls then looks up the skin's child controls by ID
 * and wires the search button. On the first request only, it fills those controls with AgentQuery
 * defaults and an optional rankId from the query string. Clicking search only raises ReSearch; a
 * subscriber can then read Item, which builds a fresh AgentQuery from whichever controls the skin
 * supplied.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
	public class AgentSearch : AdminTemplatedWebControl
	{
		/// <summary>
		/// Raised through OnReSearch when the search button is clicked; with no subscribers a click
		/// has no effect.
		/// </summary>
		public event AgentSearch.ReSearchEventHandler ReSearch;

		private TextBox txtSearchText;

		private TextBox txtMaxBalance;

		private TextBox txtMinBalance;

		private ASPNET.WebControls.YesNoRadioButtonList radlSearchUsername;

		private ASPNET.WebControls.YesNoRadioButtonList radlSearchEmail;

		private Lanvoza.Web.Controls.PageSizeDropDownList dropPageSize;

		private Lanvoza.Web.Controls.AccountStatusDropDownList dropAccountStatus;

		private Lanvoza.Web.Controls.IButton btnSearchButton;

		private AgentialRankDropDownList dropAgentRank;

		public AgentSearch()
		{
		}

		/// <summary>
		/// FindControl returns null when the skin lacks an ID, which is why InitializeControls and
		/// Item check each control before use. The button is wired on every request, so its click
		/// is also handled on postbacks.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
			this.dropPageSize = (Lanvoza.Web.Controls.PageSizeDropDownList)this.FindControl("dropPageSize");
			this.dropAccountStatus = (Lanvoza.Web.Controls.AccountStatusDropDownList)this.FindControl("dropUserStateList");
			this.radlSearchUsername = (ASPNET.WebControls.YesNoRadioButtonList)this.FindControl("radlSearchUsername");
			this.radlSearchEmail = (ASPNET.WebControls.YesNoRadioButtonList)this.FindControl("radlSearchEmail");
			this.btnSearchButton = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnSearchButton"));
			this.dropAgentRank = (AgentialRankDropDownList)this.FindControl("drpAgentRankList");
			this.txtMaxBalance = (TextBox)this.FindControl("txtMaxBalance");
			this.txtMinBalance = (TextBox)this.FindControl("txtMinBalance");
			this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
			// Defaults are only written on the first load; on postback the controls keep the
			// values the user posted.
			if (!this.Page.IsPostBack)
			{
				this.InitializeControls();
			}
		}

		private void btnSearchButton_Click(object sender, EventArgs e)
		{
			this.OnReSearch(sender, e);
		}

		protected void InitializeControls()
		{
			// A fresh AgentQuery supplies the default username and email flags and the page size
			// shown in the form.
			AgentQuery agentQuery = new AgentQuery();
			if (this.radlSearchUsername != null)
			{
				this.radlSearchUsername.SelectedValue = agentQuery.SearchUsername;
			}
			if (this.radlSearchEmail != null)
			{
				this.radlSearchEmail.SelectedValue = agentQuery.SearchEmail;
			}
			if (this.dropAccountStatus != null)
			{
				this.dropAccountStatus.DataBind();
			}
			if (this.dropPageSize != null)
			{
				this.dropPageSize.SelectedValue = agentQuery.PageSize;
			}
			if (this.dropAgentRank != null)
			{
				this.dropAgentRank.DataBind();
			}
			// This runs after the rank list is data bound, so the preselection applies to its
			// items. For example ?rankId=3 selects 3, while a missing or non-numeric value leaves
			// the bound default selected.
			int rankId = 0;
			if (this.Page.Request.QueryString["rankId"] != null && int.TryParse(this.Page.Request.QueryString["rankId"], out rankId))
			{
				this.dropAgentRank.SelectedValue = new int?(rankId);
			}
		}

		public void OnReSearch(object sender, EventArgs e)
		{
			if (this.ReSearch != null)
			{
				this.ReSearch(sender, e);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Membership/Skin-AgentSearch.ascx";
			}
			else
			{
				base.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// Each get builds a new query, and any field whose control is absent keeps AgentQuery's
		/// default. Search text is trimmed, so "  bob " becomes "bob". The rank is copied only when
		/// the drop-down has a selected value.
		/// </summary>
		public AgentQuery Item
		{
			get
			{
				AgentQuery agentQuery = new AgentQuery();
				if (this.txtSearchText != null)
				{
					agentQuery.SearchText = this.txtSearchText.Text.Trim();
				}
				if (this.radlSearchUsername != null)
				{
					agentQuery.SearchUsername = this.radlSearchUsername.SelectedValue;
				}
				if (this.radlSearchEmail != null)
				{
					agentQuery.SearchEmail = this.radlSearchEmail.SelectedValue;
				}
				if (this.dropAccountStatus != null)
				{
					agentQuery.Status = this.dropAccountStatus.SelectedValue;
				}
				if (this.dropAgentRank != null && this.dropAgentRank.SelectedValue.HasValue)
				{
					agentQuery.AgentialRankId = this.dropAgentRank.SelectedValue.Value;
				}
				if (this.dropPageSize != null)
				{
					agentQuery.PageSize = this.dropPageSize.SelectedValue;
				}
				return agentQuery;
			}
		}

		/// <summary>
		/// Returns the parsed value of text, or the given fallback when parsing fails; ("12.5", 0)
		/// gives 12.5 and ("abc", 7) gives 7.
		/// </summary>
		private decimal SafeDecimal(string text, decimal result)
		{
			decimal parsed = 0m;
			if (decimal.TryParse(text, out parsed))
			{
				result = parsed;
			}
			return result;
		}

		public delegate void ReSearchEventHandler(object sender, EventArgs e);
	}
}
