/*
 * Lists the signed-in user's point records page by page in a skin template, along with the site
 * name and the user's current point balance. AttachChildControls finds the skin controls, wires
 * the pager, and on first load fills the labels and binds the first page. Later pages rebind
 * through the pager's IndexChanged event.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class UserPoints : TemplatedWebControl
    {
        private Common_MyPoint_PointList dsPoints;
        private HiContext hiContext = HiContext.Current;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        private Common_MyPoint_ValidPoint lbluserPoint;
        private Label lblSettingsName;

        /// <summary>
        /// SkinName overrides the default "User/Skin-UserPoints.ascx" path; the path is assigned
        /// before base.OnInit is called.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserPoints.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dsPoints = (Common_MyPoint_PointList) this.FindControl("list_Common_MyPoint_PointList");
            this.currentPage = (CurrentPage) this.FindControl("currentPage");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.lblSettingsName = (Label) this.FindControl("lblSettingsName");
            this.lbluserPoint = (Common_MyPoint_ValidPoint) this.FindControl("lit_Common_MyPoint_ValidPoint");
            Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("UserPoints", "IDS_PageTitle"), HiContext.Current.Context);
            // The pager handler is attached on every request so that page changes raised on
            // post-back reach BindPoint.
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                // The site-name and balance labels are null-checked, so a skin may leave them out.
                // The list, pager and page display are used without checks and must exist.
                if (this.lblSettingsName != null)
                {
                    this.lblSettingsName.Text = HiContext.Current.SiteSettings.SiteName;
                }
                if (this.lbluserPoint != null)
                {
                    this.lbluserPoint.Text = UserControlPanel.GetUserPoint().ToString();
                }
                this.BindPoint();
            }
        }

        private void BindPoint()
        {
            // The query carries no filter other than the page. Its default page size is pushed
            // into the pager, and the pager's index is copied into the query.
            UserPointsQuery query = new UserPointsQuery();
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int totalRecords = 0;
            DataSet userPoints = UserControlPanel.GetUserPoints(query, out totalRecords);
            this.dsPoints.DataSource = userPoints;
            this.dsPoints.DataBind();
            // The total record count goes to the pager before CalculateTotalPages runs; the
            // CurrentPage display then takes the page total along with the page index.
            this.pager.TotalRecords = this.currentPage.TotalRecords = totalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindPoint();
        }
    }
}
