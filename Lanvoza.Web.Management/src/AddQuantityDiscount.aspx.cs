/*
 * Handles the admin page that creates a quantity-discount promotion limited to a chosen set of
 * products. It also holds BuyToSendView, a small templated form for a buy quantity and a give
 * quantity. The chosen product ids are kept in ViewState as ProductIds. The dialog adds ticked
 * rows, the delete handlers remove rows, and BindPromoteProducts shows ten per page. The save
 * handler passes the list as IncludeList to Promotion.CreatePromote. The dialog's product grid and
 * pager refresh through callbacks that call BindProducts, which filters by search text and
 * category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Management
{
    [PrivilegeCheckAttribute(Privilege.PresentPromotion)]
    [ParseChildren(true)]
    public class AddQuantityDiscount : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private QuantityDiscountView addQuantityDiscount;
        private IButton btnAddQuantityDiscount;
        private DeleteImageLinkButton lbtnDeleteCheck;
        private System.Web.UI.WebControls.GridView grdPromoteSales;
        private ASPNET.WebControls.Pager butToSendPager;
        private ASPNET.WebControls.Dialog dialogProducts;
        private TextBox txtSearchText;
        private ProductCategoriesDropDownList dropCategories;
        private ASPNET.WebControls.CallBack CB_Products;
        private ASPNET.WebControls.Grid grdProducts;
        private IButton btnAddProduct;
        private ASPNET.WebControls.CallBack CB_Pager;
        private ASPNET.WebControls.Pager pager;

        /// <summary>
        /// With nothing stored, the getter returns a new unsaved empty list, so changes must be
        /// assigned back. Once a list is stored, the same instance comes back and in-place edits
        /// reach it directly.
        /// </summary>
        public IList<int> ProductIds
        {
            get
            {
                if (ViewState["ProductIds"] == null)
                    return new List<int>();
                return (ViewState["ProductIds"] as IList<int>);
            }
            set
            {
                ViewState["ProductIds"] = value;
            }
        }
        /// <summary>
        /// The category list is found on the page, not in the dialog. The search box and both
        /// callbacks sit in the dialog, and the grid and pager sit inside their callbacks. Handlers
        /// are attached on every request because delegates are not kept between requests.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addQuantityDiscount = (QuantityDiscountView)this.FindControl("addQuantityDiscount");
            this.btnAddQuantityDiscount = ButtonManager.Create(this.FindControl("btnAddQuantityDiscount"));
            this.lbtnDeleteCheck = (DeleteImageLinkButton)this.FindControl("lbtnDeleteCheck");
            this.grdPromoteSales = (System.Web.UI.WebControls.GridView)this.FindControl("grdPromoteSales");
            this.butToSendPager = (ASPNET.WebControls.Pager)this.FindControl("butToSendPager");
            this.dialogProducts = (ASPNET.WebControls.Dialog)this.FindControl("dialogProducts");
            this.txtSearchText = (TextBox)dialogProducts.FindControl("txtSearchText");
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.CB_Products = (ASPNET.WebControls.CallBack)dialogProducts.FindControl("CB_Products");
            this.grdProducts = (ASPNET.WebControls.Grid)CB_Products.FindControl("grdProducts");
            this.btnAddProduct = ButtonManager.Create(this.FindControl("btnAddProduct"));
            this.CB_Pager = (ASPNET.WebControls.CallBack)dialogProducts.FindControl("CB_Pager");
            this.pager = (ASPNET.WebControls.Pager)CB_Pager.FindControl("pager");

            this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
            this.butToSendPager.IndexChanged += new EventHandler(this.butToSendPager_IndexChanged);
            this.grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
            this.grdProducts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.grdProducts_CallBackReBindData);
            this.CB_Products.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Products_Callback);
            this.CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callback);
            this.btnAddProduct.Click += new EventHandler(this.btnAddProduct_Click);
            this.btnAddQuantityDiscount.Click += new EventHandler(this.btnAddQuantityDiscount_Click);

            // The category dropdown is bound before BindProducts because the product query reads
            // its SelectedValue. Binding happens only on the first request; later refreshes come
            // through the callbacks.
            if (!Page.IsPostBack)
            {
                dropCategories.DataBind();
                BindProducts(null);
            }

        }

        /// <summary>
        /// Only rows of the page now shown are checked, and each ticked row's DataKey id is
        /// removed. The list is saved back before redrawing, so the removal is stored even if no
        /// list had been saved yet.
        /// </summary>
        private void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            IList<int> productIds = ProductIds;
            foreach (GridViewRow row in grdPromoteSales.Rows)
            {
                CheckBox cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    productIds.Remove((int)grdPromoteSales.DataKeys[row.RowIndex].Value);

                }
            }
            ProductIds = productIds;
            BindPromoteProducts();
        }

        /// <summary>
        /// Redraws the chosen-products grid for the new page from the stored list.
        /// </summary>
        private void butToSendPager_IndexChanged(object sender, EventArgs e)
        {
            BindPromoteProducts();
        }

        /// <summary>
        /// Edits the stored list in place; with nothing stored yet, the removal acts on a new empty
        /// list that is dropped.
        /// </summary>
        private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int id = (int)grdPromoteSales.DataKeys[e.RowIndex].Value;
            ProductIds.Remove(id);
            BindPromoteProducts();
        }

        /// <summary>
        /// Rebinds at the pager's current page and writes the grid into the callback output.
        /// </summary>
        private void grdProducts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            this.BindProducts(null);
            this.grdProducts.RenderControl(e.Output);
        }

        /// <summary>
        /// Lets the grid handle the callback first; a "BindProducts" request reruns the search from
        /// page 1 and renders the grid into the output.
        /// </summary>
        private void CB_Products_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            grdProducts.CallBackTrigger(sender as ASPNET.WebControls.CallBack, e);

            if (e.Parameters[0] == "BindProducts")
            {
                this.BindProducts(1);
                this.grdProducts.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Renders only the dialog pager, with no rebinding.
        /// </summary>
        private void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }

        /// <summary>
        /// Takes each ticked dialog row's id from CallBackDataKeys and skips ids already chosen, so
        /// each product is held once. The list is stored before the chosen-products grid is
        /// redrawn.
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            IList<int> ids = ProductIds;
            foreach (GridViewRow row in grdProducts.Rows)
            {
                CheckBox selected = (CheckBox)row.FindControl("checkboxCol");
                if (selected.Checked)
                {
                    int productId = (int)grdProducts.CallBackDataKeys[row.RowIndex];
                    if (!ids.Contains(productId))
                        ids.Add(productId);
                }
            }
            ProductIds = ids;
            BindPromoteProducts();
        }

        /// <summary>
        /// The checks run in order: the promotion form, then the discount form, then at least one
        /// row in the chosen-products grid. The first failure shows its message and stops, so later
        /// errors wait for the next submit.
        /// </summary>
        private void btnAddQuantityDiscount_Click(object sender, EventArgs e)
        {
            PromoteSalesInfo promoteSale = addpromoteSales.Item;
            if (!addpromoteSales.IsValid)
            {
                ShowMsg(addpromoteSales.CurrentErrors, false);
                return;
            }
            QuantityDiscountInfo quantityDiscounInfo = addQuantityDiscount.Item;
            if (!addQuantityDiscount.IsValid)
            {
                ShowMsg(addQuantityDiscount.CurrentErrors, false);
                return;
            }
            if (grdPromoteSales.Rows.Count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_Message_NullProducts"), false);
                return;
            }

            // Id 0 and PromoteType.QuantityDiscount are used. Quantity and discount value come
            // from the discount form, and the product restriction is the stored ProductIds list.
            PromoteSalesInfo itemFull = new QuantityDiscountInfo(0, promoteSale.Name, PromoteType.QuantityDiscount, promoteSale.Description
                , promoteSale.StartTime, promoteSale.ClosingTime, quantityDiscounInfo.Quantity, quantityDiscounInfo.DiscountValue)
            {
                IncludeList = ProductIds
            };
            PromoteActionStatus status = Lanvoza.Promotions.Components.Promotion.CreatePromote(itemFull);
            // Success and unrecognised failures reset both forms, while a duplicate name or
            // clashing conditions keep the input for correction. In every case the stored product
            // list stays as it is.
            if (status == PromoteActionStatus.Success)
            {
                this.addQuantityDiscount.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_Message_DuplicateName"), false, true);
            }
            else if (status == PromoteActionStatus.SameCondition)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
            }
            else
            {
                this.addQuantityDiscount.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_ErrorMessage_Error"), false);
            }
        }

        /// <summary>
        /// Filters products by the trimmed search text as one keyword string and by the selected
        /// category, 8 per page, sorted as the grid is. A null pageIndex keeps the pager's current
        /// page, while a value sets pager, grid and query together, as the callbacks do with 1.
        /// After binding, pager and grid share the total, and the pager copies the grid's page
        /// index.
        /// </summary>
        private void BindProducts(int? pageIndex)
        {
            ProductQuery query = new ProductQuery();

            query.Keywords = this.txtSearchText.Text.Trim();
            query.CategoryId = dropCategories.SelectedValue;
            query.Page.PageSize = 8;
            if (!pageIndex.HasValue)
            {
                query.Page.PageIndex = pager.PageIndex;
            }
            else
            {
                this.pager.PageIndex = grdProducts.PageIndex = query.Page.PageIndex = (int)pageIndex;
            }
            query.Page.IsCount = true;
            query.Page.SortBy = grdProducts.SortOrderBy;
            query.Page.SortOrder = grdProducts.SortOrder;

            DbQueryResult result = ProductCatalog.GetProducts(query);
            grdProducts.DataSource = result.Data;
            grdProducts.DataBind();
            pager.TotalRecords = grdProducts.TotalRecords = result.TotalRecords;
            this.pager.PageSize = this.grdProducts.PageSize = 8;
            this.pager.PageIndex = this.grdProducts.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Shows one 10-item page of the stored ids, with PageIndex counted from 1. For example, 12
        /// ids on page 2 give first = 10 and the slice ids[10] and ids[11]. Only the slice is
        /// fetched, but TotalRecords takes the full count so the pager keeps every page. The client
        /// checkbox events are registered again after binding.
        /// </summary>
        private void BindPromoteProducts()
        {
            IList<int> allProductIds = ProductIds;
            IList<int> newProductIds = new List<int>();
            this.butToSendPager.PageSize = 10;
            int first = butToSendPager.PageSize * (butToSendPager.PageIndex - 1);//当前页第一条索引
            for (int i = first; i < first + butToSendPager.PageSize && i < allProductIds.Count; i++)
            {
                newProductIds.Add(allProductIds[i]);
            }
            grdPromoteSales.DataSource = ProductCatalog.GetProducts(newProductIds);
            grdPromoteSales.DataBind();
            butToSendPager.TotalRecords = allProductIds.Count;

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }

    /// <summary>
    /// Two-box form for a buy quantity and a give quantity. A value passed to the Item setter is
    /// only held in give. It reaches the text boxes when AttachChildControls runs on the first
    /// request, so it must be set before then to prefill the form.
    /// </summary>
    [ParseChildren(true)]
    public class BuyToSendView : AdminTemplatedWebControl
    {
        private TextBox txtBuyQuantity;
        private TextBox txtGiveQuantity;
        private GiveInfo give;

        protected override void AttachChildControls()
        {
            this.txtBuyQuantity = (TextBox)this.FindControl("txtBuyQuantity");
            this.txtGiveQuantity = (TextBox)this.FindControl("txtGiveQuantity");
            if (!Page.IsPostBack)
            {
                if (give != null)
                {
                    txtBuyQuantity.Text = give.BuyQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    txtGiveQuantity.Text = give.GiveQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The getter builds a new GiveInfo from the current text on each read, parsing both boxes
        /// with the invariant culture. Empty or non-numeric text throws FormatException and values
        /// outside the int range throw OverflowException, so reading Item right after Reset throws.
        /// </summary>
        public GiveInfo Item
        {
            get
            {
                GiveInfo info = new GiveInfo(int.Parse(txtBuyQuantity.Text, System.Globalization.CultureInfo.InvariantCulture)
                    , int.Parse(txtGiveQuantity.Text, System.Globalization.CultureInfo.InvariantCulture));
                return info;
            }
            set
            {
                give = value;
            }
        }

        /// <summary>
        /// Clears both boxes but leaves any stored give value untouched.
        /// </summary>
        public void Reset()
        {
            this.txtBuyQuantity.Text = string.Empty;
            this.txtGiveQuantity.Text = string.Empty;
        }
    }
}
