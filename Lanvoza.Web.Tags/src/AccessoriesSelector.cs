/*
 * Renders a product's accessories as a titled table inside a div, with one row for each row of a
 * DataTable kept in view state. A page sets DataSource and the style properties, then calls
 * DataBind, which empties the child controls and builds the title div and the table through the
 * row, cell and price helpers. Each row holds a checkbox, a hidden SKU input, a product link and a
 * hidden price input. Their ids share the row index, so browser script can pair a ticked box with
 * its SKU and price. Rendering writes the children only when the table has rows.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// AccessoriesSelector类提供商品的配件功能，将绑定的配件商品数据呈现到页面
    /// </summary>
    public class AccessoriesSelector : WebControl
    {
        #region Constructor

        /// <summary>
        /// Renders as a div; the title div and table built by BuildTable become its children.
        /// </summary>
        public AccessoriesSelector()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #endregion Constructor

        #region Properties

        private string titleCssClass;
        private string titleStyle;

        private string containerStyle;

        private string priceCssClass;
        private string priceStyle;

        private string contentTableCssClass;
        private string contentTableStyle;

        private string contentRowCssClass;
        private string contentRowStyle;

        private string contentCellCssClass;
        private string contentCellStyle;

        private string productNameCssClass;
        private string productNameStyle;

        /// <summary>
        /// Default text written before each price, followed by a colon; an empty value drops that
        /// prefix entirely.
        /// </summary>
        private string priceName = "配件价格";
        private string title = "配件";

        public string TitleCssClass
        {
            get { return titleCssClass; }
            set { titleCssClass = value; }
        }

        public string TitleStyle
        {
            get { return titleStyle; }
            set { titleStyle = value; }
        }

        public string ContainerStyle
        {
            get { return containerStyle; }
            set { containerStyle = value; }
        }

        public string PriceCssClass
        {
            get { return priceCssClass; }
            set { priceCssClass = value; }
        }

        public string PriceStyle
        {
            get { return priceStyle; }
            set { priceStyle = value; }
        }

        public string ContentTableCssClass
        {
            get { return contentTableCssClass; }
            set { contentTableCssClass = value; }
        }

        public string ContentTableStyle
        {
            get { return contentTableStyle; }
            set { contentTableStyle = value; }
        }

        public string ContentRowCssClass
        {
            get { return contentRowCssClass; }
            set { contentRowCssClass = value; }
        }

        public string ContentRowStyle
        {
            get { return contentRowStyle; }
            set { contentRowStyle = value; }
        }

        public string ContentCellCssClass
        {
            get { return contentCellCssClass; }
            set { contentCellCssClass = value; }
        }

        public string ContentCellStyle
        {
            get { return contentCellStyle; }
            set { contentCellStyle = value; }
        }

        public string ProductNameCssClass
        {
            get { return productNameCssClass; }
            set { productNameCssClass = value; }
        }

        public string ProductNameStyle
        {
            get { return productNameStyle; }
            set { productNameStyle = value; }
        }

        public string PriceName
        {
            get { return priceName; }
            set { priceName = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Stored in ViewState under the key "Accessories", so the table is kept across postbacks;
        /// returns null until a table is assigned. BuildTable reads the columns SKU (string),
        /// ProductId (int), ProductName (string), AttributeValues (string or DBNull) and RankPrice
        /// (decimal).
        /// </summary>
        public DataTable DataSource
        {
            get
            {
                if (ViewState["Accessories"] == null)
                {
                    return null;
                }
                return (DataTable)ViewState["Accessories"];
            }
            set
            {
                ViewState["Accessories"] = value;
            }
        }
        
        #endregion Properties

        #region Method
        /// <summary>
        /// EnsureChildControls runs CreateChildControls, which empties the collection, before
        /// BuildTable appends to it; once that has run, later reads of Controls do not clear again,
        /// so the built content stays. DataSource must be non-null here, because BuildTable
        /// iterates its rows directly.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();
            this.BuildTable();
        }

        private void BuildTable()
        {
            WebControl ContentTitle = new WebControl(HtmlTextWriterTag.Div);
            ContentTitle.Controls.Add(new LiteralControl(Title));
            if (!string.IsNullOrEmpty(TitleCssClass))
            {
                ContentTitle.Attributes.Add("class", TitleCssClass);
            }
            if (!string.IsNullOrEmpty(TitleStyle))
            {
                ContentTitle.Attributes.Add("style", TitleStyle);
            }
            this.Controls.Add(ContentTitle);

            WebControl ContentTable = new WebControl(HtmlTextWriterTag.Table);
            if (!string.IsNullOrEmpty(ContentTableCssClass))
            {
                ContentTable.Attributes.Add("class", ContentTableCssClass);
            }
            if (!string.IsNullOrEmpty(ContentTableStyle))
            {
                ContentTable.Attributes.Add("style", ContentTableStyle);
            }

            // Zero-based row index that ties a row's checkbox, SKU input and price input together
            // through their id suffix.
            int i = 0;
            WebControl ContentRow;
            foreach (DataRow dr in DataSource.Rows)
            {
                ContentRow = CreateRow();
                // Direct casts mean a DBNull or differently typed SKU, ProductId, ProductName or
                // RankPrice value throws InvalidCastException; only AttributeValues may be null.
                ContentRow.Controls.Add(CreateCheckBoxCell(i, (string)dr["SKU"]));
                ContentRow.Controls.Add(CreateProductCell((int)dr["ProductId"], (string)dr["ProductName"], dr["AttributeValues"]));
                ContentRow.Controls.Add(CreatePriceCell((decimal)dr["RankPrice"], i));
                ContentTable.Controls.Add(ContentRow);
                i++;
            }

            this.Controls.Add(ContentTable);
        }

        /// <summary>
        /// Builds a cell with the optional PriceName prefix, the price shown through
        /// Sales.FormatMoney, and a hidden input productAccessoriesSelector_v_{index} that holds
        /// the same scaled amount as plain text. The hidden value uses ToString("F"), which follows
        /// the current culture's decimal digits; for example, a scaled 12.5 with two digits gives
        /// "12.50". The input has a name, so it posts back with the form.
        /// </summary>
        private WebControl CreatePriceCell(decimal money, int index)
        {
            WebControl C = CreateCell();

            WebControl H = new WebControl(HtmlTextWriterTag.Input);
            LiteralControl L = new LiteralControl();
            Label PriceLabel = new Label();
            if (!string.IsNullOrEmpty(PriceName) && PriceName.Length > 0)
            {
                L.Text = PriceName + ":";
            }
            PriceLabel.Text = Sales.FormatMoney(Sales.ScaleMoney(money));
            if (!string.IsNullOrEmpty(PriceCssClass))
            {
                PriceLabel.CssClass = PriceCssClass;
            }
            if (!string.IsNullOrEmpty(PriceStyle))
            {
                PriceLabel.Attributes.Add("style", PriceStyle);
            }
            C.Controls.Add(L);
            C.Controls.Add(PriceLabel);
            H.Attributes.Add("type", "hidden");
            H.Attributes.Add("id", "productAccessoriesSelector_v_" + index);
            H.Attributes.Add("name", "productAccessoriesSelector_v_" + index);
            H.Attributes.Add("value", Sales.ScaleMoney(money).ToString("F"));
            C.Controls.Add(H);

            return C;
        }

        /// <summary>
        /// Wraps the name in a link to the productDetails URL for productId that opens in a new
        /// window. A non-empty AttributeValues string is appended in brackets, so name "Cable" with
        /// values "Black" shows "Cable [Black]"; null, DBNull or empty leaves the name as it is.
        /// </summary>
        private WebControl CreateProductCell(int productId, string productName, object values)
        {
            WebControl C = CreateCell();

            WebControl ProductLink = new WebControl(HtmlTextWriterTag.A);
            ProductLink.Attributes.Add("href", Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", productId));
            ProductLink.Attributes.Add("target", "_blank");
            Label ProductNameLabel = new Label();
            ProductNameLabel.Text = productName;
            // Checked before the cast because the column value can be DBNull, which cannot be cast
            // to string.
            if (values != null && values != DBNull.Value)
            {
                string attr = (string)values;
                if (!string.IsNullOrEmpty(attr) && attr.Length > 0)
                {
                    ProductNameLabel.Text += " [" + attr + "]";
                }
            }
            if (!string.IsNullOrEmpty(ProductNameCssClass))
            {
                ProductNameLabel.CssClass = ProductNameCssClass;
            }
            if (!string.IsNullOrEmpty(ProductNameStyle))
            {
                ProductNameLabel.Attributes.Add("style", ProductNameStyle);
            }
            ProductLink.Controls.Add(ProductNameLabel);

            C.Controls.Add(ProductLink);

            return C;
        }

        /// <summary>
        /// Row 0 yields checkbox id productAccessoriesSelector_chk_0 and hidden input
        /// productAccessoriesSelector_sku_0 carrying the SKU. The checkbox has an id but no name,
        /// so browsers do not submit it; only the hidden SKU input posts back.
        /// </summary>
        private WebControl CreateCheckBoxCell(int index, string sku)
        {
            WebControl C = CreateCell();

            WebControl ChkBox = new WebControl(HtmlTextWriterTag.Input);
            WebControl H = new WebControl(HtmlTextWriterTag.Input);
            H.Attributes.Add("type", "hidden");
            H.Attributes.Add("id", "productAccessoriesSelector_sku_" + index);
            H.Attributes.Add("name", "productAccessoriesSelector_sku_" + index);
            H.Attributes.Add("value", sku);
            ChkBox.Attributes.Add("type", "checkbox");
            ChkBox.Attributes.Add("id", "productAccessoriesSelector_chk_" + index);
            C.Attributes.Add("width", "5px");
            C.Controls.Add(ChkBox);
            C.Controls.Add(H);

            return C;
        }

        /// <summary>
        /// Adds the class and style only when they are set, so unset properties leave no empty
        /// attributes on the row.
        /// </summary>
        private WebControl CreateRow()
        {
            WebControl R = new WebControl(HtmlTextWriterTag.Tr);

            if (!string.IsNullOrEmpty(ContentRowCssClass))
            {
                R.Attributes.Add("class", ContentRowCssClass);
            }
            if (!string.IsNullOrEmpty(ContentRowStyle))
            {
                R.Attributes.Add("style", ContentRowStyle);
            }

            return R;
        }

        /// <summary>
        /// Every cell, whatever it holds, gets the same ContentCellCssClass and ContentCellStyle.
        /// </summary>
        private WebControl CreateCell()
        {
            WebControl C = new WebControl(HtmlTextWriterTag.Td);

            if (!string.IsNullOrEmpty(ContentCellCssClass))
            {
                C.Attributes.Add("class", ContentCellCssClass);
            }
            if (!string.IsNullOrEmpty(ContentCellStyle))
            {
                C.Attributes.Add("style", ContentCellStyle);
            }

            return C;
        }
        #endregion Method
        /// <summary>
        /// The base method is not called, so only these attributes are written: CssClass,
        /// ContainerStyle in place of the base Style, and the id productAccessoriesSelector, which
        /// does not follow the server ID.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }

            if (!string.IsNullOrEmpty(ContainerStyle))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Style, ContainerStyle);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "productAccessoriesSelector");
        }

        /// <summary>
        /// With no DataSource or an empty table, the div is still written with its attributes but
        /// stays empty; otherwise the children render in insertion order, title first and then the
        /// table.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (DataSource != null && DataSource.Rows.Count > 0)
            {
                foreach (Control c in this.Controls)
                {
                    c.RenderControl(writer);
                }
            }
        }

        #region 管理Controls
        /// <summary>
        /// 提供对控件包含的子内容的访问。
        /// </summary>
        public override ControlCollection Controls
        {
            // Forces child creation before returning, so the first read of the collection clears
            // it before anything is added.
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Builds nothing; DataBind adds the content later, and this step only ensures it starts
        /// from an empty collection.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
        }
        #endregion
    }
}
