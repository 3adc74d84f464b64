/*
 * Admin page that shows sales target indicators in five grids. All five are filled on first load
 * from a single Sales.SaleTargetAnalyseStatistics call, and postbacks do not rebind them.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.FenXiZhiBiao)]
    public class SaleTargetAnalyse : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdOrderAvPrice;
        private CustomGridView grdOrderTranslatePercentage;
        private CustomGridView grdUserOrderAvNumb;
        private CustomGridView grdVisitOrderAvPrice;
        private CustomGridView grdUserOrderPercentage;

        protected override void AttachChildControls()
        {
            this.grdOrderAvPrice = (CustomGridView)this.FindControl("grdOrderAvPrice");
            this.grdOrderTranslatePercentage = (CustomGridView)this.FindControl("grdOrderTranslatePercentage");
            this.grdUserOrderAvNumb = (CustomGridView)this.FindControl("grdUserOrderAvNumb");
            this.grdVisitOrderAvPrice = (CustomGridView)this.FindControl("grdVisitOrderAvPrice");
            this.grdUserOrderPercentage = (CustomGridView)this.FindControl("grdUserOrderPercentage");

            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        private void BindList()
        {
            // All five grids share this one result, so they show the same rows from the same
            // moment; which figures each grid displays depends on that grid's column setup in the
            // template.
            DbQueryResult result = Sales.SaleTargetAnalyseStatistics();

            this.grdOrderAvPrice.DataSource = result.Data;
            this.grdOrderAvPrice.DataBind();

            this.grdOrderTranslatePercentage.DataSource = result.Data;
            this.grdOrderTranslatePercentage.DataBind();

            this.grdUserOrderAvNumb.DataSource = result.Data;
            this.grdUserOrderAvNumb.DataBind();

            this.grdVisitOrderAvPrice.DataSource = result.Data;
            this.grdVisitOrderAvPrice.DataBind();

            this.grdUserOrderPercentage.DataSource = result.Data;
            this.grdUserOrderPercentage.DataBind();
        }
    }
}
