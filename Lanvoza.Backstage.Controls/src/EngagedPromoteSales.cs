/*
 * Lists the engaged promotions of all types in a paged, sortable grid. Each row can be deleted on
 * its own, and checked rows can be deleted in a batch. BindPromoteSales runs on the first request,
 * after grid or pager rebind events, and after any delete that succeeds. As each row is bound, its
 * numeric promote type picks a display name and the edit-page link. For three of the five known
 * types it also reveals a second link for managing the items attached to the offer.
 */
using System;
using System.Data;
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
using System.Globalization;


namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.DiscountPromotionManagement)]
    public class EngagedPromoteSales : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// 引用控件
        /// </summary>
        private CustomGridView grdPromoteSales;
        private CurrentPage currentPage;
        private Pager pager;
        private LinkButton lbtnDeleteCheck;

        #region 重写 OnInit 方法

        /// <summary>
        /// 引发 System.Web.UI.Control.Init 事件
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs 对象</param>
        /// <exception cref="AppException"></exception>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Promote/Skin-EngagedPromoteSales.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        #endregion

        #region OnLoad
        protected override void AttachChildControls()
        {
            this.grdPromoteSales = (CustomGridView)this.FindControl("grdPromoteSales");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.lbtnDeleteCheck = (LinkButton)this.FindControl("lbtnDeleteCheck");

            this.grdPromoteSales.RowDataBound += new GridViewRowEventHandler(grdPromoteSales_RowDataBound);
            this.lbtnDeleteCheck.Click += new EventHandler(lbtnDeleteCheck_Click);
            this.grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(grdPromoteSales_RowDeleting);
            this.grdPromoteSales.ReBindData += new CustomGridView.ReBindDataEventHandler(grdPromoteSales_ReBindData);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

            // Later requests rebind only through the handlers wired above.
            if (!Page.IsPostBack)
            {
                BindPromoteSales();
            }
        }
        #endregion

        /// <summary>
        /// The query takes the page index from the pager and the sort from the grid, and pushes its
        /// default page size to the pager. The returned total sets both paging controls, and the
        /// page count is worked out after TotalRecords is set.
        /// </summary>
        private void BindPromoteSales()
        {
            PromoteSalesQuery query = new PromoteSalesQuery();
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdPromoteSales.SortOrderBy;
            query.Page.SortOrder = grdPromoteSales.SortOrder;
            int total = 0;
            this.grdPromoteSales.DataSource = SalesManager.GetEngatedPromotes(query, out total);
            this.grdPromoteSales.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = total;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Runs for every bound row, but only data rows get a type name and links; header and
        /// footer rows are left alone.
        /// </summary>
        void grdPromoteSales_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's key becomes the activity id put into every generated link. A key that
                // SafeInt cannot parse becomes 0.
                int activity = Globals.SafeInt(this.grdPromoteSales.DataKeys[e.Row.RowIndex].Value.ToString(), 0);
                Label lblPromoteType = (Label)e.Row.FindControl("lblPromoteType");
                Label lblPromoteTypeName = (Label)e.Row.FindControl("lblPromoteTypeName");
                HyperLink lnkEdit = (HyperLink)e.Row.FindControl("lnkEdit");
                HyperLink lnkAddEditProduct = (HyperLink)e.Row.FindControl("lnkAddEditProduct");

                // The type code is read from the text of a label in the row. Each of the five
                // checks is a separate if. A code that matches none of them leaves the type name
                // and both links as the template rendered them.
                if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Discount)//折扣
                {
                    lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Discount");
                    lnkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editdiscount", activity);
                }
                // FeeFree and Discount rows get only a name and an edit link; the extra link stays
                // as the template set it.
                if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == (int)PromoteType.FeeFree)//满就免运费
                {
                    lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Fee");
                    lnkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editfeefree", activity);
                }
                // This type and the two below make the second link visible, each with its own text
                // and target page. For example, a Present row links to the gifts page and to
                // admin_editpresent.
                if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == (int)PromoteType.BuyGiveProduct)//满就送商品
                {
                    lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Give");
                    lnkAddEditProduct.Visible = true;
                    lnkAddEditProduct.Text = (string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_LinkButton_PromoteSales_SendProduct");
                    lnkAddEditProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_PromoteSales_Product", activity);
                    lnkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editbuytosend", activity);
                }

                if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Present)//满就送礼品
                {
                    lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Present");
                    lnkAddEditProduct.Visible = true;
                    lnkAddEditProduct.Text = (string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_LinkButton_AddEditGift");
                    lnkAddEditProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_PromoteSales_Gifts", activity);
                    lnkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editpresent", activity);
                }
                if (int.Parse(lblPromoteType.Text, CultureInfo.InvariantCulture) == (int)PromoteType.QuantityDiscount)//购物车满任意件优惠促销
                {
                    lblPromoteTypeName.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_QuantityDiscount");
                    lnkAddEditProduct.Visible = true;
                    lnkAddEditProduct.Text = (string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_LinkButton_PromoteSales_QuantityDiscountProduct");
                    lnkAddEditProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_QuantityDiscount_Product", activity);
                    lnkEdit.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editquantitydiscount", activity);
                }
            }
        }

        void grdPromoteSales_ReBindData(object sender)
        {
            BindPromoteSales();
        }

        void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key is unboxed straight to int, so this handler expects integer data keys. A
            // failed delete leaves the grid unbound and shows the error message.
            int activityId = (int)grdPromoteSales.DataKeys[e.RowIndex].Value;
            if (SalesManager.DeletePromote(activityId))
            {
                BindPromoteSales();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Error"), false);
            }
        }
        /// <summary>
        /// Deletes each checked row with its own call and counts attempts and successes. No checked
        /// rows shows the "uncheck" notice. All deletes failing shows the error. Any success
        /// rebinds and reports success: for example, 3 checked with 2 deleted gives total 3,
        /// successed 2 and the success message.
        /// </summary>
        void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox chk;
            int total = 0;
            int successed = 0;
            foreach (GridViewRow row in grdPromoteSales.Rows)
            {
                chk = (CheckBox)row.FindControl("checkboxCol");
                if (chk.Checked)
                {
                    total++;
                    // The key goes through its string form and is parsed with the invariant
                    // culture, unlike the direct unboxing in RowDeleting.
                    if (SalesManager.DeletePromote(int.Parse(grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture)))
                        successed++;
                }
            }
            if (total == 0)
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_UnCheck"), false, true);
            else
            {
                if (successed == 0)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Error"), false);
                }
                else
                {
                    BindPromoteSales();
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Success"), true);
                }
            }
        }

        /// <summary>
        /// The pager keeps the new index, and BindPromoteSales reads it into the query.
        /// </summary>
        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindPromoteSales();
        }
    }
}
