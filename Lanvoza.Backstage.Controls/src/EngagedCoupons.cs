/*
 * Shows the coupons that SalesManager reports as engaged, one page at a time, in a sortable grid
 * with a pager and a page indicator. The first request binds at once. After that, rebinding
 * happens only when the grid raises ReBindData or the pager changes page, and both go through
 * BindCoupons.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.DiscountPromotionManagement)]
    public class EngagedCoupons : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// 引用控件
        /// </summary>
        private CustomGridView grdCoupons;
        private CurrentPage currentPage;
        private Pager pager;

        #region 重写 OnInit 方法

        /// <summary>
        /// 引发 System.Web.UI.Control.Init 事件
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs 对象</param>
        /// <exception cref="AppException"></exception>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Admin/Promote/Skin-EngagedCoupons.ascx";
            else
                ExternalSkinFileName = SkinName;
            base.OnInit(e);
        }
        #endregion

        #region OnLoad
        protected override void AttachChildControls()
        {
            this.grdCoupons = (CustomGridView)this.FindControl("grdCoupons");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");

            this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(grdCoupons_ReBindData);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);            

            // Postbacks do not bind here; only the two handlers above cause a rebind.
            if (!Page.IsPostBack)
            {
                BindCoupons();
            }
        }
        #endregion

        void grdCoupons_ReBindData(object sender)
        {
            BindCoupons();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindCoupons();
        }

        /// <summary>
        /// Builds a query from the grid and pager state, binds one page, then syncs the pager and
        /// page indicator with the total the call returns.
        /// </summary>
        private void BindCoupons()
        {
            CouponsQuery query = new CouponsQuery();
            // The page size flows from the query's default into the pager, while the page index
            // and sort flow from the controls into the query.
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdCoupons.SortOrderBy;
            query.Page.SortOrder = grdCoupons.SortOrder;
            int total = 0;
            this.grdCoupons.DataSource = SalesManager.GetEngagedCoupons(query, out total);
            this.grdCoupons.DataBind();

            // Both controls get the same total. TotalRecords is set before CalculateTotalPages,
            // and that method's result feeds the page indicator.
            pager.TotalRecords = currentPage.TotalRecords = total;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            // Registers the client check-box script again after each bind, tied to the form's
            // client id.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
