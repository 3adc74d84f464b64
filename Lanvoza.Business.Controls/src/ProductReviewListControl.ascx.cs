/*
 * Chooses a skin file, Skin-ProductReviewListControl.ascx unless SkinName overrides it, and wires
 * no child controls.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductReviewListControl : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviewListControl.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{


		}
	}
}
