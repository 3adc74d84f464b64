/*
 * Loads the shopping-cart summary skin, which is Tags/Skin-ShoppingCartSummary.ascx unless
 * SkinName is given. It attaches nothing to the template's controls, so the template renders as
 * written.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class ShoppingCartSummary : TemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Tags/Skin-ShoppingCartSummary.ascx";
            else
                ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
        }

    }
}
