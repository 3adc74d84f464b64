/*
 * Lets an admin edit an existing buy-to-send promotion and the products it covers. The activity id
 * comes from the query string. On first load the promotion is fetched and pushed into two editor
 * views, and two grids are bound: the promotion's own products at 10 per page, and a product
 * picker inside a dialog at 8 per page. The picker refreshes through client callbacks, while add,
 * delete and save are ordinary postbacks that write through the Promotion component and rebind the
 * promotion grid. Saving reads both views' Item before checking validity and needs the promotion
 * grid to show at least one row.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Lanvoza.Commodities.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Access requires the promotion-sale privilege. The child controls come from a template and
    /// are found by id in AttachChildControls, so the ids used there must match the template.
    /// </summary>
    [PrivilegeCheck(Privilege.PromotionSale)]
    [ParseChildren(true)]
    public class EditBuyToSend : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Promotion being edited, with 0 passed as the fallback when the query string value is
        /// missing or not an integer. Every product record built here carries this id.
        /// </summary>
        private int activityId;
        private PromoteView editpromoteSales;
        private BuyToSendView editBuyToSend;
        private IButton btnEditBuyToSend;
        private DeleteImageLinkButton lbtnDeleteCheck;
        private System.Web.UI.WebControls.GridView grdPromoteSales;
        /// <summary>
        /// Pages grdPromoteSales. It is separate from pager, which pages the dialog's product grid.
        /// </summary>
        private Pager butToSendPager;
        private Dialog dialogProducts;
        private System.Web.UI.WebControls.TextBox txtSearchText;
        private ProductCategoriesDropDownList dropCategories;
        private ASPNET.WebControls.CallBack CB_Products;
        private ASPNET.WebControls.Grid grdProducts;
        private IButton btnAddProduct;
        private ASPNET.WebControls.CallBack CB_Pager;
        private Pager pager;

        protected override void AttachChildControls()
        {
            this.activityId = Globals.SafeInt(Page.Request.QueryString["activityId"], 0);
            this.editpromoteSales = (PromoteView)this.FindControl("editpromoteSales");
            this.editBuyToSend = (BuyToSendView)this.FindControl("editBuyToSend");
            this.btnEditBuyToSend = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnEditBuyToSend"));
            this.lbtnDeleteCheck = (DeleteImageLinkButton)this.FindControl("lbtnDeleteCheck");
            this.grdPromoteSales = (System.Web.UI.WebControls.GridView)this.FindControl("grdPromoteSales");
            this.butToSendPager = (Pager)this.FindControl("butToSendPager");
            this.dialogProducts = (Dialog)this.FindControl("dialogProducts");
            // txtSearchText, CB_Products and CB_Pager sit inside dialogProducts, and grdProducts
            // and pager sit inside their callbacks, so each is looked up through its container
            // rather than from this control.
            this.txtSearchText = (System.Web.UI.WebControls.TextBox)this.dialogProducts.FindControl("txtSearchText");
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.CB_Products = (CallBack)this.dialogProducts.FindControl("CB_Products");
            this.grdProducts = (Grid)this.CB_Products.FindControl("grdProducts");
            this.btnAddProduct = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddProduct"));
            this.CB_Pager = (CallBack)this.dialogProducts.FindControl("CB_Pager");
            this.pager = (Pager)this.CB_Pager.FindControl("pager");


            // Handlers are attached on every request, not only the first, because postback and
            // callback events are raised only if the handler is attached while the request is
            // processed.
            this.lbtnDeleteCheck.Click += new EventHandler(lbtnDeleteCheck_Click);
            this.butToSendPager.IndexChanged += new System.EventHandler(this.butToSendPager_IndexChanged);
            this.grdPromoteSales.RowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
            this.grdProducts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.grdProducts_CallBackReBindData);
            this.CB_Products.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Products_Callback);
            this.CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callback);
            this.btnAddProduct.Click += new System.EventHandler(this.btnAddProduct_Click);
            this.btnEditBuyToSend.Click += new System.EventHandler(this.btnEditBuyToSend_Click);
            // Data is loaded only on first display; on postbacks the views and grids keep their
            // posted state, which the click handlers then read.
            if (!Page.IsPostBack)
            {
                // The cast assumes the activity is a give-type promotion; the same object fills
                // both the buy-to-send fields and the general promotion fields.
                GiveInfo promote = (GiveInfo)Lanvoza.Promotions.Components.Promotion.GetPromote(activityId);
                this.editBuyToSend.Item = promote;
                this.editpromoteSales.Item = promote;
                // Categories are bound before BindProducts because it filters on the dropdown's
                // selected value.
                this.dropCategories.DataBind();
                this.BindProducts(null);
                this.BindPromoteProducts();
            }
        }

        /// <summary>
        /// Deletes every checked row of the promotion grid in one call, and rebinds that grid only
        /// when at least one box was checked.
        /// </summary>
        private void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox deletecheckbox;
            int Count = 0;
            int ProductId = 0;
            IList<PromoteSalesProductInfo> iltmp = new List<PromoteSalesProductInfo>();
            foreach (System.Web.UI.WebControls.GridViewRow Row in this.grdPromoteSales.Rows)
            {
                deletecheckbox = (CheckBox)Row.FindControl("checkboxCol");
                FormatedMoneyLabelForAdmin priceLabel = (FormatedMoneyLabelForAdmin)Row.FindControl("lblPrice");
                if (deletecheckbox.Checked)
                {
                    Count++;
                    // The grid's data key is the product id, and the row index maps the visible
                    // row to its key.
                    ProductId = (int)this.grdPromoteSales.DataKeys[Row.RowIndex].Value;
                    PromoteSalesProductInfo psproduct = new PromoteSalesProductInfo(this.activityId, ProductId, PromoteSalesProductType.OrdinaryProduct);
                    iltmp.Add(psproduct);
                }
            }
            Lanvoza.Promotions.Components.Promotion.DeletePromoteSalesProducts(iltmp);
            if (Count > 0)
            {
                this.BindPromoteProducts();
            }
        }

        private void butToSendPager_IndexChanged(object sender, System.EventArgs e)
        {
            this.BindPromoteProducts();
        }

        /// <summary>
        /// Deletes only the product of the row being deleted; the grid is rebound only when the
        /// component reports at least one record removed.
        /// </summary>
        private void grdPromoteSales_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            int productId = (int)this.grdPromoteSales.DataKeys[e.RowIndex].Value;
            PromoteSalesProductInfo psproduct = new PromoteSalesProductInfo(this.activityId, productId, PromoteSalesProductType.OrdinaryProduct);
            IList<PromoteSalesProductInfo> iltmp = new List<PromoteSalesProductInfo>();
            iltmp.Add(psproduct);
            int deletedCount = Lanvoza.Promotions.Components.Promotion.DeletePromoteSalesProducts(iltmp);
            if (deletedCount > 0)
            {
                this.BindPromoteProducts();
            }
        }

        /// <summary>
        /// Rebinds the picker at the pager's current page (null argument) and renders just the grid
        /// into the callback response.
        /// </summary>
        private void grdProducts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            this.BindProducts(null);
            this.grdProducts.RenderControl(e.Output);
        }

        /// <summary>
        /// A callback whose first parameter is "BindProducts" acts as a fresh search: the picker is
        /// rebound from page 1 with the current keyword and category, and the grid's markup is
        /// written to the callback output.
        /// </summary>
        private void CB_Products_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            this.grdProducts.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
            if (e.Parameters[0] == "BindProducts")
            {
                this.BindProducts(1);
                this.grdProducts.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Writes only the pager's markup back to the client, so the page links can refresh without
        /// a postback.
        /// </summary>
        private void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }

        /// <summary>
        /// Adds every checked product in the picker to this promotion. Ids come from
        /// CallBackDataKeys because the picker grid is bound through callbacks.
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            CheckBox addcheckbox;
            int Count = 0;
            IList<PromoteSalesProductInfo> iltmp = new List<PromoteSalesProductInfo>();
            foreach (System.Web.UI.WebControls.GridViewRow Row in this.grdProducts.Rows)
            {
                addcheckbox = (CheckBox)Row.FindControl("checkboxCol");
                if (addcheckbox.Checked)
                {
                    Count++;
                    PromoteSalesProductInfo psproduct = new PromoteSalesProductInfo(this.activityId, (int)this.grdProducts.CallBackDataKeys[Row.RowIndex], PromoteSalesProductType.OrdinaryProduct);
                    iltmp.Add(psproduct);
                }
            }
            Lanvoza.Promotions.Components.Promotion.CreatePromoteSalesProducts(iltmp);
            if (Count > 0)
            {
                this.BindPromoteProducts();
            }
        }
        /// <summary>
        /// Steps run in order: both views' Item values are read, the promotion view's validity is
        /// checked, and the promotion grid must hold rows. Only then is a new give record built
        /// from the activity id and the edited fields and passed to UpdatePromote.
        /// </summary>
        private void btnEditBuyToSend_Click(object sender, System.EventArgs e)
        {
            GiveInfo buy2send = this.editBuyToSend.Item;
            PromoteSalesInfo promoteSales = this.editpromoteSales.Item;
            if (!this.editpromoteSales.IsValid)
            {
                this.ShowMsg(this.editpromoteSales.CurrentErrors, false);
                return;
            }
            // Rows holds the rows bound on the current page, so this rejects a promotion whose
            // product list shows nothing.
            if (this.grdPromoteSales.Rows.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_Message_NullProducts"), false);
                return;
            }
            // The type is fixed to Buy2Send whatever the view holds; the buy and give quantities
            // come from the buy-to-send view.
            PromoteSalesInfo promote = new GiveInfo(activityId, promoteSales.Name, PromoteType.Buy2Send, promoteSales.Description, promoteSales.StartTime, promoteSales.ClosingTime, buy2send.BuyQuantity, buy2send.GiveQuantity);
            PromoteActionStatus status = Lanvoza.Promotions.Components.Promotion.UpdatePromote(promote);
            if (status == PromoteActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_Message_Success"), true);
                return;
            }
            // Each known status maps to its own resource message; any status other than the three
            // handled ones falls through to the generic error message at the end.
            if (status == PromoteActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_Message_DuplicateName"), false, true);
                return;
            }
            if (status == PromoteActionStatus.TheSameCondition)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_ErrorMessage_Error"), false);
        }

        /// <summary>
        /// Binds the product picker from the search box and category filter, 8 products per page.
        /// With a null pageIndex the query uses the pager's current page. With a value, that value
        /// is written to the pager, the grid and the query together, so BindProducts(1) moves all
        /// three to page 1.
        /// </summary>
        private void BindProducts(int? pageIndex)
        {
            ProductQuery pQuery = new ProductQuery();
            pQuery.Keywords = this.txtSearchText.Text.Trim();
            pQuery.CategoryId = this.dropCategories.SelectedValue;
            pQuery.Page.PageSize = 8;
            if (!pageIndex.HasValue)
            {
                pQuery.Page.PageIndex = this.pager.PageIndex;
            }
            else
            {
                this.pager.PageIndex = this.grdProducts.PageIndex = pQuery.Page.PageIndex = pageIndex.Value;
            }
            // IsCount asks for the total record count along with the page of data, which the pager
            // needs.
            pQuery.Page.IsCount = true;
            pQuery.Page.SortBy = this.grdProducts.SortOrderBy;
            pQuery.Page.SortOrder = this.grdProducts.SortOrder;
            DbQueryResult result = ProductCatalog.GetProducts(pQuery);
            this.grdProducts.DataSource = result.Data;
            this.grdProducts.DataBind();
            this.pager.PageSize = 8;
            // Total records and page size are copied to both pager and grid so that both work from
            // the same figures.
            this.pager.TotalRecords = this.grdProducts.TotalRecords = result.TotalRecords;
            this.pager.PageSize = this.grdProducts.PageSize = 8;
            this.pager.PageIndex = this.grdProducts.PageIndex;
            // The client check-box script is registered on each bind so the check behaviour
            // applies to the freshly rendered rows.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Binds the promotion's current products at 10 per page using the promotion pager's index,
        /// then stores the total on that pager.
        /// </summary>
        private void BindPromoteProducts()
        {
            this.butToSendPager.PageSize = 10;
            DbQueryResult result = Lanvoza.Promotions.Components.Promotion.GetPromoteSalesProducts(this.activityId, this.butToSendPager.PageIndex, this.butToSendPager.PageSize);
            this.grdPromoteSales.DataSource = result.Data;
            this.grdPromoteSales.DataBind();
            this.butToSendPager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
