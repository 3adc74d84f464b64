using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Components.Validation;
using System.Collections;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Page to list, search, add, edit, export and delete product types together with their linked
    /// brands.
    /// </summary>
    [PrivilegeCheck(Privilege.ProductType)]
    [ParseChildren(true)]
    public class ProductTypes : AdminFramedTemplatedWebControl
    {
        DefaultButtonTextBox txtSearchText;
        PageSizeDropDownList dropPageSize;
        IButton btnSearchButton;
        DeleteImageLinkButton lkbDelectCheck;
        CustomGridView grdProductTypes;
        ASPNET.WebControls.Pager pager;
        System.Web.UI.WebControls.TextBox txtTypeName;
        System.Web.UI.WebControls.TextBox txtRemark;
        IButton btnAddProductType;
        IButton btnEditProductType;
        IButton btnCancel;
        System.Web.UI.WebControls.LinkButton btnExport;
        System.Web.UI.WebControls.HiddenField hdExportIds;

        BrandCategoriesCheckBoxList chkBrandCategories;
        System.Web.UI.WebControls.Label lblAddArticleCategoryiesTitle;
        System.Web.UI.WebControls.TextBox txtTypeId;

        protected override void AttachChildControls()
        {
            txtSearchText = (DefaultButtonTextBox)FindControl("txtSearchText");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            btnSearchButton = ButtonManager.Create(FindControl("btnSearchButton"));
            lkbDelectCheck = (DeleteImageLinkButton)FindControl("lkbDelectCheck");
            grdProductTypes = (CustomGridView)FindControl("grdProductTypes");
            pager = (ASPNET.WebControls.Pager)FindControl("pager");
            txtTypeName = (System.Web.UI.WebControls.TextBox)FindControl("txtTypeName");
            txtRemark = (System.Web.UI.WebControls.TextBox)FindControl("txtRemark");
            btnAddProductType = ButtonManager.Create(FindControl("btnAddProductType"));
            btnEditProductType = ButtonManager.Create(FindControl("btnEditProductType"));
            btnCancel = ButtonManager.Create(FindControl("btnCancel"));
            chkBrandCategories = (BrandCategoriesCheckBoxList)FindControl("chkBrandCategories");
            lblAddArticleCategoryiesTitle = (System.Web.UI.WebControls.Label)FindControl("lblAddArticleCategoryiesTitle");
            txtTypeId = (System.Web.UI.WebControls.TextBox)FindControl("txtTypeId");

            btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            grdProductTypes.RowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdProductTypes_RowDeleting);
            grdProductTypes.RowCommand += new System.Web.UI.WebControls.GridViewCommandEventHandler(grdProductTypes_RowCommand);
            pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            btnAddProductType.Click += new EventHandler(btnAddProductType_Click);
            btnEditProductType.Click += new EventHandler(btnEditProductType_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            hdExportIds = (System.Web.UI.WebControls.HiddenField)FindControl("hdExportIds");
            btnExport = (System.Web.UI.WebControls.LinkButton)FindControl("btnExport");
            btnExport.Click += new EventHandler(btnExport_Click);
            // Brand check list and grid are bound only on first load; on postback both come back
            // from view state so that ticked brands and ticked rows can still be read.
            if (!Page.IsPostBack)
            {
                chkBrandCategories.DataBind();
                this.BindTypes();
            }
        }

        

        void btnExport_Click(object sender, EventArgs e)
        {
            // Server.Transfer passes the export request on inside the same request, with the
            // hidden field's id list carried in the query string unchanged.
            System.Web.HttpContext.Current.Server.Transfer("ProductTypeExport.aspx?ids=" + hdExportIds.Value);
        }


        private void BindTypes()
        {
            ProductTypeQuery query = new ProductTypeQuery();
            // Single quotes are removed from the search text before the name goes into the query.
            query.TypeName = txtSearchText.Text.Trim().Replace("'", "");
            query.PageIndex = this.pager.PageIndex;
            // The pager takes the same page size as the query, so page numbering matches the rows
            // returned.
            query.PageSize = pager.PageSize = this.dropPageSize.SelectedValue;
            DbQueryResult result = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes(query);
            grdProductTypes.DataSource = result.Data;
            grdProductTypes.DataBind();
            pager.TotalRecords = result.TotalRecords;

            // Client-side check-all handlers have to be registered again after each rebind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // A new search starts from the first page; an old index could point past the last page
            // of a smaller result.
            pager.PageIndex = 0;
            this.BindTypes();
        }

        /// <summary>
        /// Deletes each ticked type one at a time, so if one deletion fails, the ones before it
        /// stay deleted.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.CheckBox cb;
            int deletedCount = 0;
            foreach (System.Web.UI.WebControls.GridViewRow row in this.grdProductTypes.Rows)
            {
                cb = (System.Web.UI.WebControls.CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    int typeId = Convert.ToInt32(this.grdProductTypes.DataKeys[row.RowIndex].Value, System.Globalization.CultureInfo.InvariantCulture);
                    Lanvoza.Commodities.Components.ProductTypes.DeleteProductType(typeId);
                    deletedCount++;
                }
            }
            // The grid is rebound only when something was deleted; otherwise a warning is shown.
            if (deletedCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypes", "IDS_Message_NoCheck"), false, true);
            }
            else
            {
                this.BindTypes();
                ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductTypes", "IDS_Message_DeleteCheck"), deletedCount), true);
            }
        }

        private void grdProductTypes_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // The row is taken from the command source's naming container because GridView row
            // commands do not carry the row index themselves.
            int rowIndex = ((System.Web.UI.WebControls.GridViewRow)((System.Web.UI.Control)e.CommandSource).NamingContainer).RowIndex;
            if(e.CommandName=="EditType")
            {
                int typeId = (int)this.grdProductTypes.DataKeys[rowIndex].Value;
                Lanvoza.Commodities.Components.ProductTypeInfo productType = Lanvoza.Commodities.Components.ProductTypes.GetProductType(typeId);
                txtTypeId.Text = typeId.ToString();
                txtTypeName.Text = productType.TypeName;
                txtRemark.Text = productType.Remark;
                // Binding the brand list again clears earlier ticks before this type's brands are
                // ticked.
                chkBrandCategories.DataBind();
                foreach (System.Web.UI.WebControls.ListItem brandItem in this.chkBrandCategories.Items)
                {
                    // The list values must parse as integer brand ids, or int.Parse throws.
                    if (productType.Brands.Contains(int.Parse(brandItem.Value)))
                    {
                        brandItem.Selected = true;
                    }
                }
                // Switches the form into edit mode: Add is hidden while Edit and Cancel are shown,
                // and CancelingEdit reverses this.
                lblAddArticleCategoryiesTitle.Text = "编辑商品类型";
                btnAddProductType.Visible = false;
                btnEditProductType.Visible = true;
                btnCancel.Visible = true;
            }
        }

        private void btnEditProductType_Click(object sender, EventArgs e)
        {
            // The type id comes from the text box filled in by EditType; if it is empty or not a
            // number, int.Parse throws.
            int typeId = int.Parse(txtTypeId.Text);
            Lanvoza.Commodities.Components.ProductTypeInfo producttype = new ProductTypeInfo();
            producttype.TypeId = typeId;
            // Unlike add, the name is not trimmed here.
            producttype.TypeName = txtTypeName.Text;
            producttype.Remark = txtRemark.Text;

            IList<int> brandIds = new List<int>();
            foreach (System.Web.UI.WebControls.ListItem brandItem in this.chkBrandCategories.Items)
            {
                if (brandItem.Selected)
                {
                    brandIds.Add(int.Parse(brandItem.Value));
                }
            }
            producttype.Brands = brandIds;

            // Validation uses the "ValProductType" rule set; all messages are joined and shown
            // together, and nothing is saved when any rule fails.
            ValidationResults results = Validation.Validate<ProductTypeInfo>(producttype, new string[] { "ValProductType" });
            {
                string errorMsgs = string.Empty;
                if (!results.IsValid)
                {
                    foreach (ValidationResult result in (IEnumerable<ValidationResult>)results)
                    {
                        errorMsgs += Formatter.FormatErrorMessage(result.Message);
                    }
                    ShowMsg(errorMsgs, false);
                    return;
                }

                Lanvoza.Commodities.Components.ProductTypes.UpdateProductType(producttype);
                // Edit mode is reset before rebinding so the form returns to adding a new type.
                CancelingEdit();
                this.BindTypes();
            }
        }
        private void CancelingEdit()
        {
            lblAddArticleCategoryiesTitle.Text = "添加商品类型";
            btnAddProductType.Visible = true;
            btnEditProductType.Visible = false;
            btnCancel.Visible = false;
            txtTypeId.Text = "";
            txtTypeName.Text = "";
            txtRemark.Text = "";
            chkBrandCategories.DataBind();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelingEdit();
        }

        private void grdProductTypes_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
            int typeId = (int)this.grdProductTypes.DataKeys[e.RowIndex].Value;
            Lanvoza.Commodities.Components.ProductTypes.DeleteProductType(typeId);
            this.BindTypes();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindTypes();
        }

        private void btnAddProductType_Click(object sender, EventArgs e)
        {
            Lanvoza.Commodities.Components.ProductTypeInfo producttype = new ProductTypeInfo();
            producttype.TypeName = txtTypeName.Text.Trim();
            producttype.Remark = txtRemark.Text;

            IList<int> brandIds = new List<int>();
            foreach (System.Web.UI.WebControls.ListItem brandItem in this.chkBrandCategories.Items)
            {
                if (brandItem.Selected)
                {
                    brandIds.Add(int.Parse(brandItem.Value));
                }
            }
            producttype.Brands=brandIds;
            ValidationResults results = Validation.Validate<ProductTypeInfo>(producttype, new string[] { "ValProductType" });
            {
                string errorMsgs = string.Empty;
                if (!results.IsValid)
                {
                    foreach (ValidationResult result in (IEnumerable<ValidationResult>)results)
                    {
                        errorMsgs += Formatter.FormatErrorMessage(result.Message);
                    }
                    ShowMsg(errorMsgs, false);
                    return;
                }
                // The id from AddProductType counts as success only when it is above zero; zero or
                // a negative value is reported as an add error.
                int typeId = Lanvoza.Commodities.Components.ProductTypes.AddProductType(producttype);
                if (typeId > 0)
                {
                    txtTypeName.Text = string.Empty;
                    txtRemark.Text = string.Empty;
                    // The search box is cleared so the rebound list is unfiltered and shows the
                    // new type.
                    txtSearchText.Text = string.Empty;
                    this.BindTypes();
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypes", "IDS_Message_AddSuccess"), true);
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypes", "IDS_Message_AddError"), false);
                }
            }
        }
    }
}
