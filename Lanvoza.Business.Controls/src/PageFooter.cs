using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表商城的底部
    /// </summary>
    [ParseChildren(true)]
    public class PageFooter : TemplatedWebControl
    {
        private Literal lblFooter;
        private Literal lblCopyright;

        protected override void OnInit(System.EventArgs e)
        {
            // Only a null SkinName selects the default template; any other value is used as given.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-PageFooter.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Both Literals must exist in the skin, because the first request writes to them
            // without a null check.
            this.lblFooter = (Literal)this.FindControl("lblFooter");
            this.lblCopyright = (Literal)this.FindControl("lblCopyright");
            if (!Page.IsPostBack)
            {
                // Both texts come from site settings and are written unencoded as Literal HTML.
                // They are set on the first request only; on postback the Literals keep them from
                // view state.
                lblFooter.Text = HiContext.Current.SiteSettings.Footer;
                lblCopyright.Text = CopyrightLicenser.CheckCopyright() ? HiContext.Current.SiteSettings.Copyright : "<p align=\"center\" style=\"font-size:12px;font-family:Calibri,Microsoft Sans Serif\">Powered by <a href=\"http://www.storefront-product.example\" target=\"_blank\"><font color=\"#0033CC\">Lanvoza</font> <font color=\"#FF6633\">5.1 Beta</font></a> &copy; 2002 - 2008 <a href=\"http://www.software-vendor.example\" target=\"_blank\">Vendorsoft</a> Inc.</p>";
            }
        }
    }
}
