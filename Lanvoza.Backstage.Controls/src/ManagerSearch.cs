/*
 * Provides a search bar for the manager list, made of a search text box, a role dropdown, a
 * page-size dropdown and a search button. It runs no query itself. A button click raises ReSearch,
 * and the hosting control reads Item to get a ManagerQuery built from the current inputs. The text
 * box and both dropdowns are each optional and null-checked, and each read of Item builds a fresh
 * query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
namespace Lanvoza.Backstage.Controls
{
	[System.Web.UI.ParseChildren(true)]
	public class ManagerSearch : AdminTemplatedWebControl
	{
		/// <summary>
		/// Backing delegate for the ReSearch event; the explicit add/remove accessors combine and
		/// remove handlers on it.
		/// </summary>
		private ManagerSearch.ReSearchEventHandler reSearchHandler;
		private System.Web.UI.WebControls.TextBox txtSearchText;
		private Lanvoza.Web.Controls.PageSizeDropDownList dropPageSize;
		private Lanvoza.Web.Controls.IButton btnSearchButton;
		private RoleDropDownList dropRolesList;

		public delegate void ReSearchEventHandler(object sender, System.EventArgs e);

		public event ManagerSearch.ReSearchEventHandler ReSearch
		{
			// Synchronized on an instance accessor locks on this instance, so concurrent subscribe
			// and unsubscribe calls do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.reSearchHandler = (ManagerSearch.ReSearchEventHandler)System.Delegate.Combine(this.reSearchHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.reSearchHandler = (ManagerSearch.ReSearchEventHandler)System.Delegate.Remove(this.reSearchHandler, value);
			}
		}

		/// <summary>
		/// Does nothing when no handler is attached; public, so the host can also trigger a search
		/// directly.
		/// </summary>
		public void OnReSearch(object sender, System.EventArgs e)
		{
			if (this.reSearchHandler != null)
			{
				this.reSearchHandler(sender, e);
			}
		}

		protected override void OnInit(System.EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Shop/Skin-ManagerSearch.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		public ManagerSearch()
		{
		}

		protected override void AttachChildControls()
		{
			this.txtSearchText = (System.Web.UI.WebControls.TextBox)this.FindControl("txtSearchText");
			this.dropPageSize = (Lanvoza.Web.Controls.PageSizeDropDownList)this.FindControl("dropPageSize");
			this.btnSearchButton = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnSearchButton"));
			this.dropRolesList = (RoleDropDownList)this.FindControl("dropRolesList");
			this.btnSearchButton.Click += new System.EventHandler(this.btnSearchButton_Click);
			// A fresh query's default PageSize is used to preselect the page-size dropdown.
			Lanvoza.Common.ManagerQuery managerQuery = new Lanvoza.Common.ManagerQuery();
			if (this.dropPageSize != null)
			{
				this.dropPageSize.SelectedValue = managerQuery.PageSize;
			}
			if (this.dropRolesList != null)
			{
				this.dropRolesList.DataBind();
			}
		}

		private void btnSearchButton_Click(object sender, System.EventArgs e)
		{
			this.OnReSearch(sender, e);
		}

		public Lanvoza.Common.ManagerQuery Item
		{
			get
			{
				// Controls that are absent leave the query's defaults untouched.
				Lanvoza.Common.ManagerQuery managerQuery = new Lanvoza.Common.ManagerQuery();
				if (this.txtSearchText != null)
				{
					managerQuery.SearchText = this.txtSearchText.Text.Trim();
				}
				// An empty role selection leaves RoleId at the query's default instead of
				// assigning an empty value.
				if (this.dropRolesList != null && this.dropRolesList.SelectedValue.ToString().Length > 0)
				{
					managerQuery.RoleId = this.dropRolesList.SelectedValue;
				}
				if (this.dropPageSize != null)
				{
					managerQuery.PageSize = this.dropPageSize.SelectedValue;
				}
				return managerQuery;
			}
		}

	}
}
