using System;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Reusable search panel: reads the filter fields into a ProductQuery and raises ReSearch when
    /// its search button is clicked, leaving the host page to rebind.
    /// </summary>
    [ParseChildren(true)]
    public class ProductSearch : AdminTemplatedWebControl
    {
        ProductCategoriesDropDownList dropCategories;
        BrandCategoriesDropDownList dropBrandCategories;
        PageSizeDropDownList dropPageSize;
        IButton btnSearch;
        System.Web.UI.WebControls.TextBox txtSearchText;
        System.Web.UI.WebControls.TextBox txtSKU;
        System.Web.UI.WebControls.TextBox txtMinSalePrice;
        System.Web.UI.WebControls.TextBox txtMaxSalePrice;
        AgentialRankDropDownList dropAgentRank;
        MemberRankDropDownList dropMemberRank;

        public delegate void ReSearchEventHandler(object sender, EventArgs e);
        public event ReSearchEventHandler ReSearch;
        /// <summary>
        /// Hosts must subscribe to ReSearch; with no subscriber the search button does nothing.
        /// </summary>
        public void OnReSearch(object sender, System.EventArgs e)
        {
            if (ReSearch != null)
                ReSearch(sender, e);
        }
        /// <summary>
        /// Every FindControl lookup may return null when the skin omits a field, so the other
        /// members null-check each control before use; btnSearch is the one field this method
        /// requires.
        /// </summary>
        protected override void AttachChildControls()
        {
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            dropBrandCategories = (BrandCategoriesDropDownList)FindControl("dropBrandCategories");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            btnSearch = ButtonManager.Create(FindControl("btnSearch"));
            txtSKU = (System.Web.UI.WebControls.TextBox)FindControl("txtSKU");
            txtSearchText = (System.Web.UI.WebControls.TextBox)FindControl("txtSearchText");
            txtMinSalePrice = (System.Web.UI.WebControls.TextBox)FindControl("txtMinSalePrice");
            txtMaxSalePrice = (System.Web.UI.WebControls.TextBox)FindControl("txtMaxSalePrice");
            dropAgentRank = (AgentialRankDropDownList)FindControl("dropAgentRank");
            dropMemberRank = (MemberRankDropDownList)FindControl("dropMemberRank");

            btnSearch.Click += new EventHandler(btnSearch_Click);

            // Lists are bound only on first load so that selections made before a postback survive
            // through view state.
            if (!Page.IsPostBack)
            {
                InitializeValues();
            }
        }

        protected void InitializeValues()
        {

            ProductQuery q = new ProductQuery();

            if (dropAgentRank != null)
            {
                dropAgentRank.DataBind();
            }
            if (dropMemberRank != null)
            {
                dropMemberRank.DataBind();
            }
            if (dropCategories != null)
            {

                dropCategories.DataBind();
            }
            if (dropBrandCategories != null)
            {
                dropBrandCategories.DataBind();
            }
        }

        /// <summary>
        /// Unlike Item, this reads and writes dropCategories with no null check, so the skin must
        /// contain that list.
        /// </summary>
        public int? CategoryId
        {
            get
            {
                return dropCategories.SelectedValue;
            }
            set
            {
                this.dropCategories.SelectedValue = value;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            OnReSearch(sender, e);
        }

        /// <summary>
        /// Builds a new query from the current field values on every read; callers get a fresh
        /// object each time.
        /// </summary>
        public ProductQuery Item
        {
            get
            {
                // Makes sure AttachChildControls has run, so the fields are assigned even when
                // Item is read early in the page life cycle.
                EnsureChildControls();
                ProductQuery item = new ProductQuery();
                if (txtSKU != null)
                {
                    item.SKU =Lanvoza.SystemServices.Globals.HtmlEncode(txtSKU.Text.Trim());
                }
                // A non-empty SKU overrides every other filter: only the SKU and page size are
                // sent, and keyword, brand, category and price are ignored.
                if (!string.IsNullOrEmpty(item.SKU))
                {
                    if (dropPageSize != null)
                    {
                        item.Page.PageSize = dropPageSize.SelectedValue;
                    }
                    return item;
                }

                if (txtSearchText != null)
                {
                    item.Keywords = txtSearchText.Text.Trim();
                }
                if (dropPageSize != null)
                {
                    item.Page.PageSize = dropPageSize.SelectedValue;
                }
                if (dropBrandCategories != null)
                {
                    item.BrandId = dropBrandCategories.SelectedValue;
                }
                if (dropCategories != null)
                {
                    item.CategoryId = dropCategories.SelectedValue;
                }
                if (txtMinSalePrice != null)
                {
                    // A blank or non-numeric price box means no bound (null), not zero.
                    decimal minSalePrice;
                    if (decimal.TryParse(txtMinSalePrice.Text.Trim(), out minSalePrice))
                    {
                        item.MinSalePrice = minSalePrice;
                    }
                    else
                    {
                        item.MinSalePrice = null;
                    }
                }
                if (txtMaxSalePrice != null)
                {
                    decimal maxSalePrice;
                    if (decimal.TryParse(txtMaxSalePrice.Text.Trim(), out maxSalePrice))
                    {
                        item.MaxSalePrice = maxSalePrice;
                    }
                    else
                    {
                        item.MaxSalePrice = null;
                    }
                }

                return item;
            }
        }

        /// <summary>
        /// Page size is left as it is; only the filter values are reset.
        /// </summary>
        public void ClearItem()
        {
            if (txtSKU != null)
            {
                txtSKU.Text = string.Empty;
            }
            if (txtSearchText != null)
            {
                txtSearchText.Text = string.Empty;
            }
            if (dropBrandCategories != null)
            {
                dropBrandCategories.SelectedValue = null;
            }
            if (dropCategories != null)
            {
                dropCategories.SelectedValue = null;
            }

            if (txtMinSalePrice != null)
            {
                txtMinSalePrice.Text=string.Empty;
            }
            if (txtMaxSalePrice != null)
            {
                txtMaxSalePrice.Text=string.Empty;
            }
        }
    }
}
