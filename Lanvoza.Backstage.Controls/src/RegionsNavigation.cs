/*
 * Builds a breadcrumb of links for a shipping region. With Regions set, it walks the region's Path
 * plus its own id, one level per Depth, and adds one Label per level. The first label also carries
 * the "All" link to the region management page, and ">>" separates levels. Without Regions, only
 * the "All" link is shown.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class RegionsNavigation : WebControl
    {
        /// <summary>
        /// Set by the caller before child controls are created; null selects the "All"-only
        /// breadcrumb.
        /// </summary>
        private RegionsInfo regions;
        public RegionsInfo Regions
        {
            get { return regions; }
            set { regions = value; }
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            if (this.Regions != null)
            {
                StringBuilder linkText = new StringBuilder();
                // Example: Path "0,3,", RegionId 8 and Depth 2 give "0,3,8,", which splits into
                // ["0","3","8",""]. i=1 loads region 3 and i=2 loads region 8, so index 0 is never
                // used.
                string path = regions.Path + regions.RegionId + ",";
                for (int i = 1; i <= regions.Depth; i++)
                {

                    // The "All" link and its separator are prepended only to the first level's
                    // label.
                    if (i == 1)
                    {
                        // Link to the shipping-region management page, with text from the
                        // "Regions" resource IDS_Label_All.
                        linkText.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageShippingRegion"));
                        linkText.Append("/>");
                        linkText.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
                        linkText.Append("</a>");
                        linkText.Append(">>");
                    }
                    string[] paths = path.Split(',');
                    // One Sales.GetRegionsInfo lookup per level; int.Parse throws if that path
                    // segment is not an integer.
                    Lanvoza.Common.RegionsInfo region = Sales.GetRegionsInfo(int.Parse(paths[i].ToString()));
                    Label label = new Label();

                    linkText.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_Regions", region.RegionId));
                    linkText.Append("/>");
                    linkText.Append(region.RegionName);
                    linkText.Append("</a>");
                    // ">>" goes between levels but not after the last one.
                    if (i != regions.Depth)
                    {
                        linkText.Append(">>");
                    }
                    label.Text = linkText.ToString();

                    this.Controls.Add(label);
                    // Emptying the builder makes each label hold only its own level's markup.
                    linkText.Remove(0, linkText.Length);
                }
            }
            else
            {
                StringBuilder linkText = new StringBuilder();
                Label label = new Label();

                linkText.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageShippingRegion"));
                linkText.Append("/>");
                linkText.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
                linkText.Append("</a>");

                label.Text = linkText.ToString();

                this.Controls.Add(label);
            }
        }

        /// <summary>
        /// Renders only the children, with no outer tag from WebControl.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.HasControls())
            {
                foreach (Control control in this.Controls)
                {
                    control.RenderControl(writer);
                }
            }
        }
    }
}
