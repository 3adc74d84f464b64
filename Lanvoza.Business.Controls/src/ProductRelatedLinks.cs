/*
 * Loads the related-links skin template and attaches nothing to its controls, so the template
 * renders as written.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;

namespace Lanvoza.Business.Controls
{
    public class ProductRelatedLinks : TemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the tag replaces the default template path.
            if (SkinName == null)

                ExternalSkinFileName = "Tags/Skin-ProductRelatedLinks.ascx";
            else
                ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
        }
    }
}
