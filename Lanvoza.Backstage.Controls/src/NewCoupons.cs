/*
 * Manages new coupons: a paged, sortable grid with delete for a single row or for all checked
 * rows. BindCoupons loads one page from SalesManager.GetNewCoupons and syncs the pager and page
 * indicator. It runs on the first request, when the grid or pager asks for a rebind, and after
 * deletes. Access requires the coupons-management privilege rather than the promotion one used by
 * the other pages here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.CouponsManagement)]
    [ParseChildren(true)]
    public class NewCoupons : AdminFramedTemplatedWebControl
    {

        /// <summary>
        /// 引用控件
        /// </summary>
        private CustomGridView grdCoupons;
        private LinkButton lbtnDeleteCheck;
        private CurrentPage currentPage;
        private Pager pager;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Promote/Skin-NewCoupons.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        #region OnLoad
        protected override void AttachChildControls()
        {
            this.grdCoupons = (CustomGridView)this.FindControl("grdCoupons");
            this.lbtnDeleteCheck = (LinkButton)this.FindControl("lbtnDeleteCheck");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");

            this.lbtnDeleteCheck.Click += new EventHandler(lbtnDeleteCheck_Click);
            this.grdCoupons.RowDeleting += new GridViewDeleteEventHandler(grdCoupons_RowDeleting);
            this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(grdCoupons_ReBindData);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

            // Later requests rebind only through the handlers wired above.
            if (!Page.IsPostBack)
            {
                BindCoupons();
            }
        }
        #endregion

        void grdCoupons_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key is unboxed straight to int. The grid is rebound only when the delete reports
            // success; otherwise the rows stay and the error message is shown.
            int couponId = (int)this.grdCoupons.DataKeys[e.RowIndex].Value;
            if (SalesManager.DeleteCoupon(couponId))
            {
                BindCoupons();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Wrong"), false);
            }
        }

        void grdCoupons_ReBindData(object sender)
        {
            BindCoupons();
        }

        /// <summary>
        /// Collects the keys of checked rows into one comma-separated string and deletes them all
        /// with a single call. For example, checked rows with keys 5 and 9 give "5,9".
        /// </summary>
        private void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox chk;
            StringBuilder couponIds = new StringBuilder();
            int i = 0;
            foreach (GridViewRow row in grdCoupons.Rows)
            {
                chk = (CheckBox)row.FindControl("checkboxCol");
                if (chk.Checked)
                {
                    // i counts the ids appended so far, so only the first one goes in without a
                    // leading comma.
                    if (i == 0)
                    {
                        couponIds.Append(grdCoupons.DataKeys[row.RowIndex].Value.ToString());
                    }
                    else
                    {
                        couponIds.Append("," + grdCoupons.DataKeys[row.RowIndex].Value.ToString());
                    }
                    i++;
                }
            }

            // An empty builder means no row was checked, so nothing is deleted and a notice is
            // shown instead.
            if (couponIds.Length == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_UnCheck"), false, true);
            }
            else
            {
                // After the batch call the grid is rebound, and the success message follows
                // whenever at least one row was checked.
                SalesManager.DeleteCoupons(couponIds.ToString());
                BindCoupons();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Success"), true);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindCoupons();
        }

        /// <summary>
        /// Same paging flow as the other lists: the page size comes from the query's default, the
        /// index comes from the pager and the sort from the grid. The returned total feeds both
        /// paging controls before the page count is worked out.
        /// </summary>
        private void BindCoupons()
        {
            CouponsQuery query = new CouponsQuery();
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdCoupons.SortOrderBy;
            query.Page.SortOrder = grdCoupons.SortOrder;
            int total = 0;
            this.grdCoupons.DataSource = SalesManager.GetNewCoupons(query, out total);
            this.grdCoupons.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = total;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            // Registers the check-box client script again after each bind, because the batch
            // delete reads the checkboxCol box in each row.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
