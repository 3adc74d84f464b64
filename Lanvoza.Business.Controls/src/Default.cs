/*
 * Sets the page title to the site name and site description joined by " - " after choosing the
 * skin file; for example, "Shop" and "Gifts" give "Shop - Gifts".
 */
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using System;

namespace Lanvoza.Business.Controls
{
     [ParseChildren(true)]
	public class Default : TemplatedWebControl
	{
		protected override void OnInit(System.EventArgs e)
		{
			if (SkinName == null)
				this.ExternalSkinFileName = "Skin-Default.ascx";
			else
				this.ExternalSkinFileName = SkinName;

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{           
            HiContext context = HiContext.Current;
            PageTitle.AddTitle(context.SiteSettings.SiteName + " - " + context.SiteSettings.SiteDescription, HiContext.Current.Context);
		}

	}

}
