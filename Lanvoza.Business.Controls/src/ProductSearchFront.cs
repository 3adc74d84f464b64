/*
 * A front-end product search panel built from a skin template. It finds its form controls by ID,
 * prefills the keyword and price boxes from the query string on first load, and fills the four
 * search-type checkboxes. The Search and Reset buttons are turned into the ReSearch and ReSet
 * events. The hosting page reads Item, KeyWords and PtSearchType, and these work only after
 * AttachChildControls has bound the fields.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class ProductSearchFront : TemplatedWebControl
    {
        //搜索事件
        public delegate void ReSearchEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised through OnReSearch when the search button is clicked, with the button as sender.
        /// </summary>
        public event ReSearchEventHandler ReSearch;
        //重置搜索条件
        public delegate void ResetEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised through OnReSet when the reset button is clicked. This control clears no fields
        /// itself.
        /// </summary>
        public event ResetEventHandler ReSet;

        public void OnReSearch(object sender, EventArgs e)
        {
            // The call is skipped when no handler is attached, so a click with no subscriber does
            // nothing.
            if (ReSearch != null)
            {
                ReSearch(sender, e);
            }
        }

        public void OnReSet(object sender, EventArgs e)
        {
            if (ReSet != null)
            {
                ReSet(sender, e);
            }
        }

        /// <summary>
        /// 商品分类
        /// </summary>
        private ProductCategoriesDropDownList dropCategories;
        /// <summary>
        /// 品牌分类
        /// </summary>
        private BrandCategoriesDropDownList dropBrandCategories;
        /// <summary>
        /// 商品类型
        /// </summary>
        private ProductTypeRadioButtonList radlProductType;

        /// <summary>
        /// 每页显示个数
        /// </summary>
        private PageSizeDropDownList dropPageSize;

        /// <summary>
        /// 搜索按钮
        /// </summary>
        private IButton btnSearch;

        //重置搜索条件
        private IButton btnReSet;
        /// <summary>
        /// 关键字
        /// </summary>
        private TextBox txtKeywords;
        /// <summary>
        /// SKU
        /// </summary>
        private TextBox txtSKU;

        /// <summary>
        /// 属性类型
        /// </summary>
        private CheckBoxList ckbListproductSearchType;

        /// <summary>
        ///属性最低价
        /// </summary>
        private TextBox txtStartPrice;

        /// <summary>
        ///属性最高价
        /// </summary>
        private TextBox txtEndPrice;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Tags/Skin-ProductSearchFront.ascx";
            else
                ExternalSkinFileName = this.SkinName;
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // The skin must contain btnSearch, btnReSet and ckbListproductSearchType, because they
            // are used without null checks. The other fields are checked before use, so their IDs
            // may be absent.
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            dropBrandCategories = (BrandCategoriesDropDownList)FindControl("dropBrandCategories");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            btnSearch = ButtonManager.Create(FindControl("btnSearch"));
            btnReSet = ButtonManager.Create(FindControl("btnReSet"));
            txtSKU = (TextBox)FindControl("txtSKU");
            txtKeywords = (TextBox)FindControl("txtKeywords");
            txtStartPrice = (TextBox)FindControl("txtStartPrice");
            txtEndPrice = (TextBox)FindControl("txtEndPrice");

            radlProductType = (ProductTypeRadioButtonList)FindControl("radlProductType");
            ckbListproductSearchType = (CheckBoxList)FindControl("ckbListproductSearchType");
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            //重置搜索条件
            this.btnReSet.Click += new EventHandler(this.btnReSet_Click);
            // Query-string values are copied only on the first load, so on postback the boxes keep
            // what the user typed. A keywords value of only spaces is ignored. The minprice and
            // maxprice values are copied verbatim and parsed later, in Item.
            if (!Page.IsPostBack)
            {
                if (this.Page.Request.QueryString["keywords"] != null && this.Page.Request.QueryString["keywords"].ToString().Trim().Length > 0 && txtKeywords != null)
                {
                    txtKeywords.Text = this.Page.Request.QueryString["keywords"].ToString();
                }
                if (this.Page.Request.QueryString["minprice"] != null && txtStartPrice != null)
                {
                    txtStartPrice.Text = this.Page.Request.QueryString["minprice"].ToString();
                }
                if (this.Page.Request.QueryString["maxprice"] != null && txtEndPrice != null)
                {
                    txtEndPrice.Text = this.Page.Request.QueryString["maxprice"].ToString();
                }
            }
            if (!Page.IsPostBack)
            {
                // The four items are added in a fixed order, which PtSearchType reads by index 0
                // to 3; their values are the ProductSearchType names. AutoPostBack makes each tick
                // post the page back.
                ckbListproductSearchType.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
                ckbListproductSearchType.AutoPostBack = true;
                ckbListproductSearchType.Items.Clear();
                ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_Hot"), ProductSearchType.Hotsale.ToString()));
                ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_special"), ProductSearchType.SpecialOffer.ToString()));
                ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_recommend"), ProductSearchType.Recommended.ToString()));
                ckbListproductSearchType.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("SearchResult", "IDS_Search_New"), ProductSearchType.Latest.ToString()));
            }
        }

        /// <summary>
        /// Forwards the click unchanged to the ReSearch subscribers.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            OnReSearch(sender, e);
        }

        private void btnReSet_Click(object sender, System.EventArgs e)
        {
            OnReSet(sender, e);
        }

        /// <summary>
        /// 返回查询关键字
        /// </summary>
        public string KeyWords
        {
            get
            {
                // Returns the typed text HTML-encoded and untrimmed; whitespace-only input gives
                // an empty string.
                if (txtKeywords != null && txtKeywords.Text.Trim().Length > 0)
                    return Globals.HtmlEncode(txtKeywords.Text);

                return string.Empty;
            }
        }

        /// <summary>
        /// 返回属性类型
        /// </summary>
        public string PtSearchType
        {
            get
            {
                // Builds a pipe-terminated list of the ticked types, in checkbox order. Ticking
                // the first and last gives "Hotsale|Latest|", and ticking none gives an empty
                // string.
                string PtSearchType = string.Empty;

                if (ckbListproductSearchType.Items[0].Selected)
                {
                    PtSearchType += ProductSearchType.Hotsale.ToString() + "|";
                }

                if (ckbListproductSearchType.Items[1].Selected)
                {
                    PtSearchType += ProductSearchType.SpecialOffer.ToString() + "|";
                }

                if (ckbListproductSearchType.Items[2].Selected)
                {
                    PtSearchType += ProductSearchType.Recommended.ToString() + "|";
                }


                if (ckbListproductSearchType.Items[3].Selected)
                {
                    PtSearchType += ProductSearchType.Latest.ToString() + "|";
                }

                return PtSearchType;
            }
        }

        /// <summary>
        /// 返回商品查询条件
        /// </summary>
        public ProductQuery Item
        {
            get
            {
                // A fresh query is built on each read from the current control values.
                ProductQuery ProductQuery = new ProductQuery();

                if (txtSKU != null)
                {
                    ProductQuery.SKU = txtSKU.Text.Trim();
                }

                // A non-empty SKU short-circuits the build: the query carries only the SKU and
                // page size. Keywords, type, brand, category and price bounds are left at their
                // defaults.
                if (!string.IsNullOrEmpty(ProductQuery.SKU))
                {
                    if (dropPageSize != null)
                        ProductQuery.Page.PageSize = dropPageSize.SelectedValue;

                    return ProductQuery;
                }

                string[] Keywords = null;
                string Digit = "$";
                IList<string> keys = new List<string>();
                if (txtKeywords != null && txtKeywords.Text.Trim().Length > 0)
                {
                    // Runs of whitespace become "$", and the text is split on "$", so "red   wool
                    // coat" gives red, wool and coat. A "$" typed by the user also splits. Empty
                    // pieces, such as those from "a$$b", are dropped.
                    Keywords = Regex.Replace(txtKeywords.Text.Trim(), @"\s+", Digit).Split(Digit.ToCharArray());
                    foreach (string key in Keywords)
                    {
                        if (!string.IsNullOrEmpty(key))
                        {
                            keys.Add(key);
                        }
                    }
                }
                // Keywords is always set; it is an empty list when the box is missing or blank.
                ProductQuery.Keywords = keys;

                // Each selector is copied only if it is present in the skin, so a missing one
                // leaves that criterion at its ProductQuery default.
                if (radlProductType != null)
                    ProductQuery.ProductType = radlProductType.SelectedValue;

                if (dropPageSize != null)
                    ProductQuery.Page.PageSize = dropPageSize.SelectedValue;

                if (dropBrandCategories != null)
                    ProductQuery.BrandId = dropBrandCategories.SelectedValue;

                if (dropCategories != null)
                    ProductQuery.CategoryId = dropCategories.SelectedValue;

                if (txtStartPrice != null)
                {
                    // An empty box, or text that is not a number, clears the bound.
                    decimal minPrice;
                    if (!String.IsNullOrEmpty(txtStartPrice.Text.Trim()) && decimal.TryParse(txtStartPrice.Text.Trim(), out minPrice))
                    {
                        ProductQuery.MinSalePrice = minPrice;
                    }
                    else
                    {
                        ProductQuery.MinSalePrice = null;
                    }
                }

                if (txtEndPrice != null)
                {
                    decimal maxPrice;
                    // This follows the same rule as the minimum: "abc" or an empty box gives null,
                    // and "99.5" gives 99.5. decimal.TryParse here uses the current culture.
                    if (!String.IsNullOrEmpty(txtEndPrice.Text.Trim()) && decimal.TryParse(txtEndPrice.Text.Trim(), out maxPrice))
                    {
                        ProductQuery.MaxSalePrice = maxPrice;
                    }
                    else
                    {
                        ProductQuery.MaxSalePrice = null;
                    }
                }
                return ProductQuery;
            }
        }
    }
}
