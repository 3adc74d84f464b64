/*
 * Builds a breadcrumb of links for the region hierarchy: when Regions is set, each level from
 * depth 1 down to the region itself becomes a link, preceded by a link back to all regions; with
 * no region only the link to all regions is shown.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using RegionInfo = Lanvoza.SalesManagement.Components.RegionInfo;

namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 地区快速导航栏
	/// </summary>
    public class RegionsNavigation : WebControl
    {
        private RegionInfo regions;

        public RegionInfo Regions
        {
            get { return regions; }
            set { regions = value; }
        }


        protected override void CreateChildControls()
        {
            this.Controls.Clear();
			if (this.Regions != null)
			{
				
				StringBuilder sb = new StringBuilder();
				// The region's own id is appended to its ancestor path so that splitting on commas
				// yields one id per level; if Path were ",3," with RegionId 7 and Depth 2, the
				// split is ["", "3", "7", ""] and levels 1 and 2 look up regions 3 and 7.
				string path = regions.Path + regions.RegionId + ",";
				for (int i = 1; i <= regions.Depth; i++)
				{
					if (i == 1)
					{
						sb.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageShippingRegion"));
						sb.Append("/>");
						sb.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
						sb.Append("</a>");
						sb.Append(">>");
					}
					string[] pathId = path.Split(',');
					RegionInfo info = Lanvoza.SalesManagement.Components.Sales.GetRegion(int.Parse(pathId[i].ToString()));
					Label lbl = new Label();
					sb.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_Regions", info.RegionId));
					sb.Append("/>");
					sb.Append(info.RegionName);
					sb.Append("</a>");
					// ">>" separates levels, so the last level gets none.
					if (i != regions.Depth)
					{
						sb.Append(">>");
					}
					lbl.Text = sb.ToString();
					this.Controls.Add(lbl);
					// Each level becomes its own Label, so the builder is emptied before the next
					// level is written.
					sb.Remove(0, sb.Length);
				}
			}
			else
			{
				StringBuilder sb = new StringBuilder();
				Label lbl = new Label();
				sb.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageShippingRegion"));
				sb.Append("/>");
				sb.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
				sb.Append("</a>");
				lbl.Text = sb.ToString();
				this.Controls.Add(lbl);
			}
        }


        protected override void Render(HtmlTextWriter writer)
        {
            // Only the child labels are written, with no surrounding tag of this control's own.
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
