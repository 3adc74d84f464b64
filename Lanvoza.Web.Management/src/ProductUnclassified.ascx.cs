using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Page listing products with no category; categories can be assigned, extended, moved or
    /// removed here, and products deleted.
    /// </summary>
    [PrivilegeCheck(Privilege.ProductCatalog)]
    [ParseChildren(true)]
    public class ProductUnclassified : AdminFramedTemplatedWebControl
    {
        ProductSearch productSearch;
        CustomGridView grdProducts;
        Pager pager;
        
        ProductCategoriesDropDownList dropMoveToCategories;
        IButton btnMove;
        IButton btnDelete;
        
        protected override void AttachChildControls()
        {
            productSearch = (ProductSearch)FindControl("productSearch");
            grdProducts = (CustomGridView)FindControl("grdProducts");
            pager = (Pager)FindControl("pager");
            btnDelete = ButtonManager.Create(FindControl("btnDelete"));
           
            dropMoveToCategories = (ProductCategoriesDropDownList)FindControl("dropMoveToCategories");
            btnMove = ButtonManager.Create(FindControl("btnMove"));

            productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdProducts.ReBindData += new CustomGridView.ReBindDataEventHandler(grdProducts_ReBindData);
            grdProducts.RowCreated += new GridViewRowEventHandler(grdProducts_RowCreated);
            grdProducts.RowDataBound+=new GridViewRowEventHandler(grdProducts_RowDataBound);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnMove.Click += new EventHandler(btnMove_Click);

            // The move-to list and the grid are bound only on first load; on postback they come
            // back from view state so ticked rows can still be read.
            if (!Page.IsPostBack)
            {
                dropMoveToCategories.DataBind();

                BindProducts();
            }

            // Registered on every request, postbacks included, so check-all keeps working even
            // when no rebind happens.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }

        private void grdProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // DataKeys is indexed by the row's index, so this handler only runs while the grid
                // is being data-bound.
                int productId = (int)grdProducts.DataKeys[e.Row.RowIndex].Value;
                Literal litMainCategory = (Literal)e.Row.FindControl("litMainCategory");
                object parentCategoryId = DataBinder.Eval(e.Row.DataItem, "CategoryId");
                // A missing category, or an empty full path, is shown as "-".
                if (parentCategoryId == null || parentCategoryId == DBNull.Value)
                {
                    litMainCategory.Text = "-";
                }
                else
                    litMainCategory.Text = ProductCatalog.GetFullCategory((int)parentCategoryId);
                if (string.IsNullOrEmpty(litMainCategory.Text))
                    litMainCategory.Text = "-";

                ProductCategoriesDropDownList dropAddToCategories = (ProductCategoriesDropDownList)e.Row.FindControl("dropAddToCategories");
                dropAddToCategories.DataBind();


                GridView grdExtendCategories = (GridView)e.Row.FindControl("grdExtendCategories");
                grdExtendCategories.DataSource = ProductCatalog.GetExtendCategories(productId);
                grdExtendCategories.DataBind();
            }
        }

        /// <summary>
        /// Handlers are attached in RowCreated rather than RowDataBound because RowCreated also
        /// runs when rows are rebuilt from view state on postback, which is when the events fire.
        /// </summary>
        private void grdProducts_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ProductCategoriesDropDownList dropAddToCategories = (ProductCategoriesDropDownList)e.Row.FindControl("dropAddToCategories");
                dropAddToCategories.SelectedIndexChanged += new EventHandler(dropAddToCategories_SelectedIndexChanged);

                GridView grdExtendCategories = (GridView)e.Row.FindControl("grdExtendCategories");
                grdExtendCategories.RowDeleting += new GridViewDeleteEventHandler(grdExtendCategories_RowDeleting);
            }
        }

        private void grdExtendCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            GridView grdExtendCategories = (GridView)sender;
            // The nested grid's naming container is the outer product row, and that gives the
            // product id.
            GridViewRow ParentRow = (GridViewRow)grdExtendCategories.NamingContainer;
            int categoryid = (int)grdExtendCategories.DataKeys[e.RowIndex].Value;

            if (ProductCatalog.RemoveProductFromCategory((int)grdProducts.DataKeys[ParentRow.RowIndex].Value, categoryid))
            {
                BindProducts();
            }
            else
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteCategoryUnknowError"), false,true);
        }

        private void dropAddToCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductCategoriesDropDownList dropCategory = (ProductCategoriesDropDownList)sender;
            GridViewRow ParentRow = (GridViewRow)dropCategory.NamingContainer;

            int? categoryId=dropCategory.SelectedValue;
            // Choosing the empty entry does nothing.
            if (!categoryId.HasValue)
                return;

            if (ProductCatalog.AddProductToCategory((int)grdProducts.DataKeys[ParentRow.RowIndex].Value, dropCategory.SelectedValue.Value))
            {
                BindProducts();
            }
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            // With no target selected the products are moved to category id 0.
            int toCategoryId =dropMoveToCategories.SelectedValue.HasValue?dropMoveToCategories.SelectedValue.Value:0;
            int movedNum = 0;
            foreach(GridViewRow row in grdProducts.Rows)
            {
                CheckBox chkBx = (CheckBox)row.FindControl("checkboxCol");
                if (chkBx != null && chkBx.Checked)
                {
                    ProductCatalog.UpdateProductCategory((int)(grdProducts.DataKeys[row.RowIndex].Value), toCategoryId);
                    movedNum++;
                }
            }

            if (movedNum > 0)
            {
                // The search filter is set to the target category so the rebound list shows the
                // moved products.
                productSearch.CategoryId = toCategoryId;
                BindProducts();
            }

        }

        private void grdProducts_ReBindData(object sender)
        {
            BindProducts();
        }

        private void BindProducts()
        {
            ProductQuery query = productSearch.Item;
            
            // The pager takes its page size from the search panel's query, and sorting from the
            // grid.
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortOrder = grdProducts.SortOrder;
            query.Page.SortBy = grdProducts.SortOrderBy;

            DbQueryResult result = ProductCatalog.GetUnclassifiedProducts(query);
            grdProducts.DataSource = result.Data;
            grdProducts.DataBind();
            pager.TotalRecords = result.TotalRecords;
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindProducts();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            IList<int> productIds = new List<int>();
            // Nothing is ever added to this list, so the image cleanup loop below never runs.
            IList<string> imagesToDelete = new List<string>();

            int selectedNum = 0;
            foreach (GridViewRow row in grdProducts.Rows)
            {
                CheckBox chkBx = (CheckBox)row.FindControl("checkboxCol");
                if (chkBx != null && chkBx.Checked)
                {
                    selectedNum++;
                    Label lblAuctionType = (Label)row.FindControl("lblAuctionType");
                    Label lblThumbUrl = (Label)row.FindControl("lblThumbUrl");
                    Label lblInFocusUrl = (Label)row.FindControl("lblInFocusUrl");

                    int productId = (int)grdProducts.DataKeys[row.RowIndex].Value;
                    productIds.Add(productId);
                }
            }

            if (selectedNum == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteRequiredProduct"), false);
                return;
            }

            // The count returned by DeleteProduct, not the number ticked, decides whether success
            // is reported.
            int deletedNum = ProductCatalog.DeleteProduct(productIds);
            foreach (string image in imagesToDelete)
            {
                try
                {
                    HiUploader.DeleteImage(image);
                }
                catch
                {
                }
            }

            if (deletedNum > 0)
            {
                ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductSuccess"), deletedNum), true);
                BindProducts();
            }
            else
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductOnSales", "IDS_ErrorMessage_DeleteProductUnknowError"), false, true);
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            pager.PageIndex = 0;
            // Reset the pager index;
            BindProducts();
        }


    }
}
