/*
 * Hosts the product review page. OnInit picks the skin file, defaulting to the review skin under
 * User/ unless SkinName is set, and AttachChildControls only adds the page title, taken from the
 * ProductReviewRefer resources, together with the site name.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Globals = Lanvoza.SystemServices.Globals;
namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class ProductReviewRefer : UserTemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-ProductReviewRefer.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // The title text comes from the ProductReviewRefer resource file, key IDS_PageTitle.
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_PageTitle") as string, HiContext.Current.Context);
        }
    }
}
