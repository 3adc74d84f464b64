/*
 * Admin page that lists the available email types in a grid, with data from
 * Lanvoza.Messages.Emails.GetEmailTypes. The grid is bound only on the first request; on postbacks
 * it is left to rebuild from its own view state.
 */
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web.UI;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
	public class EmailTemplets : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdEmailTemplets;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Shop/Skin-EmailTemplets.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdEmailTemplets = (CustomGridView)this.FindControl("grdEmailTemplets");
			if (!base.Page.IsPostBack)
			{
				this.GetEmailTemplets();
			}
		}

		public void GetEmailTemplets()
		{
			this.grdEmailTemplets.DataSource = Lanvoza.Messages.Emails.GetEmailTypes();
			this.grdEmailTemplets.DataBind();
		}
	}
}
