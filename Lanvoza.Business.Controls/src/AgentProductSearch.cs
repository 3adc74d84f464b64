/*
 * Collects product search filters from an agent skin and exposes them as a ProductQuery.
 * AttachChildControls finds the skin's controls and hooks the search button. On the first request
 * only, InitializeValues fills the category, brand and rank lists and sets the default product
 * type. A click is raised as ReSearch, and the host then reads Item. In Item an entered SKU takes
 * priority, and every other filter except page size is ignored.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;


namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 产品搜索控件
    /// </summary>
    public class AgentProductSearch : AgentTemplatedWebControl
    {
        /// <summary>
        /// Fired after the search button is clicked; subscribers re-read Item to get the new
        /// filters.
        /// </summary>
        public event ReSearchEventHandler ReSearch;
        public delegate void ReSearchEventHandler(object sender, EventArgs e);


        private ProductCategoriesDropDownList dropCategories;
        private BrandCategoriesDropDownList dropBrandCategories;
        private ProductTypeRadioButtonList radlProductType;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearch;
        private TextBox txtSearchText;
        private TextBox txtSKU;
        private TextBox txtMinSalePrice;
        private TextBox txtMaxSalePrice;
        private MemberRankDropDownList dropMemberRank;


        protected override void OnInit(EventArgs e)
        {
            // With no skin name set, the bundled agent skin is loaded; otherwise the named skin
            // replaces it.
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentProductSearch.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 搜索控件绑定
        /// </summary>
        protected override void AttachChildControls()
        {
            // Each lookup yields null when the skin lacks that id; only btnSearch is used
            // unguarded and so must be present.
            this.dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            this.dropBrandCategories = (BrandCategoriesDropDownList)FindControl("dropBrandCategories");
            this.dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            this.btnSearch = ButtonManager.Create(FindControl("btnSearch"));
            this.txtSKU = (TextBox)FindControl("txtSKU");
            this.txtSearchText = (TextBox)FindControl("txtSearchText");
            this.txtMinSalePrice = (TextBox)FindControl("txtMinSalePrice");
            this.txtMaxSalePrice = (TextBox)FindControl("txtMaxSalePrice");
            this.radlProductType = (ProductTypeRadioButtonList)FindControl("radlProductType");
            this.dropMemberRank = (MemberRankDropDownList)FindControl("dropMemberRank");

            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);

            // Lists are bound and defaults applied only on the first request, so postbacks keep
            // the user's selections.
            if (!Page.IsPostBack)
            {
                this.InitializeValues();
            }

        }

        protected void InitializeValues()
        {
            // Used only to read default values, here the default product type.
            ProductQuery search = new ProductQuery();

            if (this.radlProductType != null)
            {
                this.radlProductType.SelectedValue = search.ProductType;
            }

            if (this.dropMemberRank != null)
            {
                this.dropMemberRank.DataBind();
            }

            if (this.dropCategories != null)
            {
                this.dropCategories.DataBind();
            }

            if (this.dropBrandCategories != null)
            {
                this.dropBrandCategories.DataBind();
            }

        }

        #region 事件
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.OnReSearch(sender, e);
        }
        /// <summary>
        /// Public so a host can also trigger a re-search; with no subscriber the click has no
        /// effect.
        /// </summary>
        public void OnReSearch(object sender, EventArgs e)
        {
            if (ReSearch != null)
            {
                ReSearch(sender, e);
            }
        }

        #endregion

        #region public method

        public ProductQuery Item
        {
            get
            {
                // A new query per read lets a caller adjust it, e.g. set the page index, without
                // touching the form.
                ProductQuery query = new ProductQuery();

                if (this.txtSKU != null)
                {
                    query.SKU = this.txtSKU.Text.Trim();
                }

                // A SKU search short-circuits: the returned query carries only the SKU and page
                // size, so keywords, type, brand, category and price bounds stay at their defaults
                // even if filled in.
                if (!string.IsNullOrEmpty(query.SKU))
                {
                    if (this.dropPageSize != null)
                    {
                        query.Page.PageSize = this.dropPageSize.SelectedValue;
                    }
                    return query;
                }

                string[] searchArray = null;
                // Whitespace runs become this marker and the text is split on it; e.g. "red  wool
                // coat" becomes "red$wool$coat" and three keywords. A '$' typed by the user splits
                // too.
                string separator = "$";
                IList<string> keywords = new List<string>();
                if (this.txtSearchText != null && this.txtSearchText.Text.Trim().Length > 0)
                {
                    searchArray =
                        Regex.Replace(this.txtSearchText.Text.Trim(), @"\s+", separator).Split(separator.ToCharArray());

                    foreach (string keyword in searchArray)
                    {
                        // Empty pieces, e.g. from "a$$b", are dropped.
                        if (!string.IsNullOrEmpty(keyword))
                        {
                            keywords.Add(keyword);
                        }
                    }
                }

                // Assigned even when empty, so a blank search box yields an empty keyword list
                // rather than null.
                query.Keywords = keywords;

                if (this.radlProductType != null)
                {
                    query.ProductType = this.radlProductType.SelectedValue;
                }

                // Page size is set here as well as in the SKU branch, so both paths honour the
                // drop-down.
                if (this.dropPageSize != null)
                {

                    query.Page.PageSize = this.dropPageSize.SelectedValue;
                }

                if (this.dropBrandCategories != null)
                {
                    query.BrandId = this.dropBrandCategories.SelectedValue;
                }

                if (this.dropCategories != null)
                {
                    query.CategoryId = this.dropCategories.SelectedValue;
                }

                if (this.txtMinSalePrice != null)
                {

                    // A blank box clears the bound to null. Non-numeric text leaves
                    // the bound null as well. The number is read with the current
                    // culture.
                    if (!string.IsNullOrEmpty(this.txtMinSalePrice.Text.Trim()))
                    {
                        decimal minPrice;
                        query.MinSalePrice = decimal.TryParse(this.txtMinSalePrice.Text.Trim(), out minPrice) ? (decimal?)minPrice : null;
                    }
                    else
                    {
                        query.MinSalePrice = null;
                    }
                }

                if (this.txtMaxSalePrice != null)
                {
                    // Handled like the minimum bound and independently of it: a blank box or text
                    // such as "abc" gives null.
                    if (!string.IsNullOrEmpty(this.txtMaxSalePrice.Text.Trim()))
                    {
                        decimal maxPrice;
                        query.MaxSalePrice = decimal.TryParse(this.txtMaxSalePrice.Text.Trim(), out maxPrice) ? (decimal?)maxPrice : null;
                    }
                    else
                    {
                        query.MaxSalePrice = null;
                    }
                }

                return query;
            }
        }


        #endregion


    }
}
