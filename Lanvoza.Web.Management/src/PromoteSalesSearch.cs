/*
 * Collects promotion search filters and raises ReSearch when its search button is clicked.
 * Subscribers are kept in one multicast delegate through custom event accessors. Item turns the
 * current name, type and page-size inputs into a new PromoteSalesQuery.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Promotions.Components;
	using Lanvoza.Web.Controls;
	using System;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class PromoteSalesSearch : AdminTemplatedWebControl
	{
		private ReSearchEventHandler h;
		private TextBox txtPromoteSalesName;
		private PageSizeDropDownList dropPageSize;
		private PromoteTypeDropDownList dropPromoteType;
		private IButton btnSearchButton;

		public event ReSearchEventHandler ReSearch
		{
			add
			{
				this.h = (ReSearchEventHandler) Delegate.Combine(this.h, value);
			}
			remove
			{
				this.h = (ReSearchEventHandler) Delegate.Remove(this.h, value);
			}
		}

		protected override void AttachChildControls()
		{
			this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
			this.txtPromoteSalesName = (TextBox) this.FindControl("txtPromoteSalesName");
			this.dropPromoteType = (PromoteTypeDropDownList) this.FindControl("dropPromoteType");
			this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
			this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
		}

		private void btnSearchButton_Click(object sender, EventArgs e)
		{
			this.OnReSearch(sender, e);
		}

		/// <summary>
		/// Invokes every subscriber with the button's sender and arguments; with none attached,
		/// nothing happens.
		/// </summary>
		public void OnReSearch(object sender, EventArgs e)
		{
			if (this.h != null)
			{
				this.h(sender, e);
			}
		}

		public PromoteSalesQuery Item
		{
			get
			{
				PromoteSalesQuery query = new PromoteSalesQuery();
				// The null checks let Item be read before AttachChildControls has found the
				// controls, in which case the query keeps its defaults.
				if (this.txtPromoteSalesName != null)
				{
					// Trims the name and drops single quotes, so " O'Neil " becomes "ONeil".
					query.Name = this.txtPromoteSalesName.Text.Trim().Replace("'", "");
				}
				if (this.dropPromoteType != null)
				{
					query.PromoteSalesType = this.dropPromoteType.SelectedValue;
				}
				if (this.dropPageSize != null)
				{
					query.Page.PageSize = this.dropPageSize.SelectedValue;
				}
				return query;
			}
		}

		public delegate void ReSearchEventHandler(object sender, EventArgs e);
	}
}
