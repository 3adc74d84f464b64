/*
 * Lists product lists in a DataList and lets staff change each list's name and category inline.
 * OnInit chooses the skin file, and AttachChildControls finds the controls by ID, wires the
 * item-bound, edit, cancel and update handlers, and binds only on first load. Edit and cancel set
 * EditItemIndex and rebind. Update builds a ProductListInfo from the edit row, validates it, saves
 * it through the manager and rebinds on success. ItemDataBound preselects the category dropdowns
 * from each row's CategoryId.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>
    /// ParseChildren(true) makes ASP.NET read nested markup as properties of this control rather
    /// than as child controls.
    /// </summary>
    [PrivilegeCheck(Resource.Catalog_CategoryListManagement), ParseChildren(true)]
    public class ProductLists : AdminFramedTemplatedWebControl
    {
        private DataList dlstProductList;

        private Label lblProductListId;

        private TextBox txtListName;

        /// <summary>
        /// A null SkinName falls back to the default product-lists skin path. The file name is set
        /// before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductLists.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Each control is looked up by ID. If one is missing, the cast yields null and wiring its
        /// event below throws a NullReferenceException.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dlstProductList = (DataList)FindControl("dlstProductList");
            this.lblProductListId = (Label)FindControl("lblProductListId");
            this.txtListName = (TextBox)FindControl("txtListName");

            this.dlstProductList.ItemDataBound += this.dlstProductList_ItemDataBound;
            this.dlstProductList.EditCommand += this.dlstProductList_EditCommand;
            this.dlstProductList.CancelCommand += this.dlstProductList_CancelCommand;
            this.dlstProductList.UpdateCommand += this.dlstProductList_UpdateCommand;


            // Postbacks are not rebound here, so each command handler calls BindData itself after
            // changing EditItemIndex.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void dlstProductList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Plain items, alternating items and the edit item get their category preselected.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem)
            {
                ProductCategoriesDropDownList dropCategories = (ProductCategoriesDropDownList)e.Item.FindControl("dropCategories");
                ProductCategoriesDropDownList dropEditCategories = (ProductCategoriesDropDownList)e.Item.FindControl("dropEditCategories");

                // When CategoryId is DBNull, the dropdowns keep their default selection.
                if (DataBinder.Eval(e.Item.DataItem, "CategoryId") != System.DBNull.Value)
                {
                    // A given template may hold only one of the two dropdowns, so each is
                    // null-checked.
                    if (dropCategories != null)
                    {
                        // The cast assumes that a non-DBNull CategoryId is stored as an int.
                        dropCategories.SelectedValue = (int)DataBinder.Eval(e.Item.DataItem, "CategoryId");
                    }

                    if (dropEditCategories != null)
                    {
                        dropEditCategories.SelectedValue = (int)DataBinder.Eval(e.Item.DataItem, "CategoryId");
                    }
                }
            }
        }

        /// <summary>
        /// The clicked item's ItemIndex locates both the edit-row controls and the DataKeys entry,
        /// which supplies the product list id.
        /// </summary>
        private void dlstProductList_UpdateCommand(object source, DataListCommandEventArgs e)
        {
            TextBox textBox = (TextBox)dlstProductList.Items[e.Item.ItemIndex].FindControl("txtListName");
            ProductCategoriesDropDownList dropEditCategories = (ProductCategoriesDropDownList)dlstProductList.Items[e.Item.ItemIndex].FindControl("dropEditCategories");
            // The name is trimmed and HTML-encoded before validation, so the validators see the
            // encoded text.
            ProductListInfo item = new ProductListInfo((int)dlstProductList.DataKeys[e.Item.ItemIndex], dropEditCategories.SelectedValue, Globals.HtmlEncode(textBox.Text.Trim()));

            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ProductListInfo>(item);
            if (!results.IsValid)
            {
                // All validation messages are joined into one message, and the update is not
                // attempted.
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                return;
            }

            // The UnknowError starting value is replaced at once by the manager's result. Any
            // status other than Success or DuplicateName falls to the generic error message.
            ProductListActionStatus status = ProductListActionStatus.UnknowError;

            status = ProductCatalogManager.UpdateProductList(item);
            // Only success leaves edit mode; on a duplicate name or other error the edit row stays
            // open for correction.
            if (status == ProductListActionStatus.Success)
            {
                this.dlstProductList.EditItemIndex = -1;
                this.BindData();

            }
            else if (status == ProductListActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductLists", "IDS_ErrorMessage_DuplicateListName"), false);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductLists", "IDS_ErrorMessage_UnKownError"), false);
            }
            // Dispose runs only after an update attempt; the early return on failed validation
            // does not reach it.
            item.Dispose();
        }

        private void dlstProductList_CancelCommand(object source, DataListCommandEventArgs e)
        {
            // EditItemIndex must be set before the rebind because the DataList picks each item's
            // template while binding.
            this.dlstProductList.EditItemIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// Setting EditItemIndex to the clicked item makes the rebind render that item with the
        /// edit template. ItemDataBound then preselects its dropEditCategories.
        /// </summary>
        private void dlstProductList_EditCommand(object source, DataListCommandEventArgs e)
        {
            this.dlstProductList.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        /// <summary>
        /// Blanks the list-name text box and the list-id label.
        /// </summary>
        private void ToNullInput()
        {
            txtListName.Text = string.Empty;
            this.lblProductListId.Text = string.Empty;
        }

        private void BindData()
        {
            // Only the first table of the returned set is bound.
            this.dlstProductList.DataSource = ProductCatalogManager.GetProductList().Tables[0];
            // Rebinding rebuilds every item, so the current EditItemIndex decides which item gets
            // the edit template.
            this.dlstProductList.DataBind();
        }
    }
}
