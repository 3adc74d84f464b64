/*
 * Admin search panel for members: it fills its status, rank and page-size lists on the first load
 * and turns the current control values into a UserSearchQuery through Item. Clicking search raises
 * ReSearch, so a host subscribes to that event and reads Item in its handler to run the search.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Customers.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class MemberSearch : AdminTemplatedWebControl
	{
		/// <summary>
		/// Backing delegate for ReSearch; null while no handler is attached.
		/// </summary>
		private ReSearchEventHandler d;
		private TextBox txtSearchText;
		private PageSizeDropDownList dropPageSize;
		private AccountStatusDropDownList dropAccountStatus;
		private IButton btnSearchButton;
		private MemberRankDropDownList dropMemberRank;

		/// <summary>
		/// The explicit accessors combine handlers into d and remove them from it, so several
		/// subscribers can attach and each is called in the order added.
		/// </summary>
		public event ReSearchEventHandler ReSearch
		{
			add
			{
				this.d = (ReSearchEventHandler) Delegate.Combine(this.d, value);
			}
			remove
			{
				this.d = (ReSearchEventHandler) Delegate.Remove(this.d, value);
			}
		}

		/// <summary>
		/// Invokes every attached handler with the caller's sender and arguments; with none
		/// attached it does nothing.
		/// </summary>
		public void OnReSearch(object sender, EventArgs e)
		{
			if (this.d != null)
			{
				this.d(sender, e);
			}
        }

		protected override void AttachChildControls()
		{
			this.txtSearchText = (TextBox) this.FindControl("txtSearchText");
			this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
			this.dropAccountStatus = (AccountStatusDropDownList) this.FindControl("dropUserStateList");
			this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
			this.dropMemberRank = (MemberRankDropDownList)this.FindControl("rankList");
			this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
			// Lists are filled only on the first request; on postbacks view state keeps their
			// items and selections.
			if (!this.Page.IsPostBack)
			{
				this.InitializeControls();
			}
		}

		private void btnSearchButton_Click(object sender, EventArgs e)
		{
			this.OnReSearch(sender, e);
		}

		/// <summary>
		/// Each list is set up only if the template provides it. Page size starts at the value a
		/// new UserQuery carries, and a numeric rankId in the query string preselects that rank,
		/// e.g. ?rankId=3 selects rank 3; a non-numeric value is ignored.
		/// </summary>
		protected void InitializeControls()
		{
			UserQuery query = new UserQuery();
			if (this.dropAccountStatus != null)
			{
				this.dropAccountStatus.DataBind();
			}
			if (this.dropPageSize != null)
			{
				this.dropPageSize.SelectedValue = query.PageSize;
			}
			if (this.dropMemberRank != null)
			{
				this.dropMemberRank.DataBind();
			}
			int result = 0;
			if ((Page.Request.QueryString["rankId"] != null)&&(int.TryParse(Page.Request.QueryString["rankId"], out result)))
			{
				dropMemberRank.SelectedValue = new int?(result);
			}
			
        }

		/// <summary>
		/// Built fresh on every read from the current control values; a control the template lacks
		/// leaves its field at the UserSearchQuery default, and RankId is set only when a rank is
		/// selected.
		/// </summary>
		public UserSearchQuery Item
		{
			get
			{
				UserSearchQuery query = new UserSearchQuery();
                if (this.txtSearchText != null)
                {
                    query.UserName =this.txtSearchText.Text.Trim();
                }
				if (this.dropAccountStatus != null)
				{
					query.Status = this.dropAccountStatus.SelectedValue;
				}
				if (this.dropPageSize != null)
				{
					query.PageSize = this.dropPageSize.SelectedValue;
				}
				if (this.dropMemberRank != null)
				{
					if (this.dropMemberRank.SelectedValue.HasValue)
					{
						query.RankId= new int?(this.dropMemberRank.SelectedValue.Value);
					}
				}
				return query;
			}
		}

		public delegate void ReSearchEventHandler(object sender, EventArgs e);
	}
}
