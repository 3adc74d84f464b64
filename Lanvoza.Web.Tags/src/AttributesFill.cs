/*
 * Renders an attribute entry form: a title block followed by a table with one row per name in
 * DataSource, each row holding the name as a label and an empty text input. DataSource is kept in
 * ViewState, and the rows are built only when DataBind is called, which first clears the child
 * collection through EnsureChildControls and CreateChildControls. RenderContents writes the
 * children only if DataSource has at least one entry, so an empty or missing list produces just
 * the outer div.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// Outer element is a div, chosen through the base constructor.
    /// </summary>
    public class AttributesFill : WebControl
    {
        public AttributesFill()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #region 模版属性

        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string titleCssClass;

        public string TitleCssClass
        {
            get { return titleCssClass; }
            set { titleCssClass = value; }
        }

        private string titleStyle;

        public string TitleStyle
        {
            get { return titleStyle; }
            set { titleStyle = value; }
        }

        private string contentTableCssClass;

        public string ContentTableCssClass
        {
            get { return contentTableCssClass; }
            set { contentTableCssClass = value; }
        }

        private string contentTableStyle;

        public string ContentTableStyle
        {
            get { return contentTableStyle; }
            set { contentTableStyle = value; }
        }

        private string contentRowCssClass;

        public string ContentRowCssClass
        {
            get { return contentRowCssClass; }
            set { contentRowCssClass = value; }
        }

        private string contentRowStyle;

        public string ContentRowStyle
        {
            get { return contentRowStyle; }
            set { contentRowStyle = value; }
        }

        private string contentCellCssClass;

        public string ContentCellCssClass
        {
            get { return contentCellCssClass; }
            set { contentCellCssClass = value; }
        }

        private string contentCellStyle;

        public string ContentCellStyle
        {
            get { return contentCellStyle; }
            set { contentCellStyle = value; }
        }

        #endregion

        #region 数据源

        /// <summary>
        /// Stored in ViewState under "Accessories", so the list set before binding is still
        /// available on a postback; it returns null when nothing has been stored.
        /// </summary>
        public IList<string> DataSource
        {
            get 
            {
                if (ViewState["Accessories"] == null)
                {
                    return null;
                }
                return (IList<string>)ViewState["Accessories"]; 
            }
            set { ViewState["Accessories"] = value; }
        }

        #endregion

        /// <summary>
        /// EnsureChildControls has to run before BuildTable, so that the clearing
        /// CreateChildControls does not run later and discard the rows that BuildTable added.
        /// </summary>
        public override void DataBind()
        {
            base.EnsureChildControls();

            BuildTable();
        }

        /// <summary>
        /// Adds the title div first and then the table, and the children render in that order.
        /// Title is written as a literal, without HTML encoding.
        /// </summary>
        private void BuildTable()
        {
            WebControl titleControl = new WebControl(HtmlTextWriterTag.Div);
            titleControl.Controls.Add(new LiteralControl(this.Title));
            if (!string.IsNullOrEmpty(TitleCssClass))
            {
                titleControl.Attributes.Add("class", this.TitleCssClass);
            }
            if (!string.IsNullOrEmpty(TitleStyle))
            {
                titleControl.Attributes.Add("style", this.TitleStyle);
            }
            this.Controls.Add(titleControl);
            
            WebControl contentControl = new WebControl(HtmlTextWriterTag.Table);
            if (!string.IsNullOrEmpty(contentTableCssClass))
            {
                contentControl.Attributes.Add("class", this.ContentTableCssClass);
            }
            if (!string.IsNullOrEmpty(ContentTableStyle))
            {
                contentControl.Attributes.Add("style", this.ContentTableStyle);
            }

            // The row index gives each label and input its id suffix. For DataSource ["Color",
            // "Size"], row 0 shows "Color：" with ids AttributesFill_Name0 and
            // AttributesFill_Value0, and row 1 uses Name1 and Value1.
            int index = 0;
            WebControl row;
            // A null DataSource is replaced by an empty list, so the table is still added with no
            // rows.
            foreach (string s in DataSource ?? new List<string>())
            {
                row = CreateRow();
                row.Controls.Add(CreateAttributeNameCell(s, index));
                row.Controls.Add(CreateTextCell(index));

                contentControl.Controls.Add(row);

                index ++;
            }
            
            this.Controls.Add(contentControl);
        }

        private WebControl CreateRow()
        {
            WebControl row = new WebControl(HtmlTextWriterTag.Tr);
            if (!string.IsNullOrEmpty(ContentRowCssClass))
            {
                row.Attributes.Add("class", this.ContentRowCssClass);
            }
            if(!string.IsNullOrEmpty(ContentRowStyle))
            {
                row.Attributes.Add("style", this.ContentRowStyle);
            }
            return row;
        }

        private WebControl CreateCell()
        {
            WebControl cell = new WebControl(HtmlTextWriterTag.Td);
            if (!string.IsNullOrEmpty(ContentCellCssClass))
            {
                cell.Attributes.Add("class", this.ContentCellCssClass);
            }
            if(!string.IsNullOrEmpty(ContentCellStyle))
            {
                cell.Attributes.Add("style", this.ContentCellStyle);
            }
            return cell;
        }

        /// <summary>
        /// Appends a full-width colon to the name and gives the label a client id built from the
        /// row index, so the label can be paired with the input of the same index.
        /// </summary>
        private WebControl CreateAttributeNameCell(string attributeName, int index)
        {
            WebControl cell = CreateCell();
            Label label = new Label();
            label.Text = attributeName + "：";
            label.Attributes.Add("id", "AttributesFill_Name" + index);
            cell.Controls.Add(label);
            return cell;
        }

        /// <summary>
        /// The input has no name or server value. Its id only matches the label's index suffix.
        /// </summary>
        private WebControl CreateTextCell(int index)
        {
            WebControl cell = CreateCell();
            WebControl text = new WebControl(HtmlTextWriterTag.Input);
            text.Attributes.Add("type", "text");
            text.Attributes.Add("id", "AttributesFill_Value" + index);
            cell.Controls.Add(text);
            return cell;
        }

        /// <summary>
        /// Replaces the base attribute output without calling base, so the outer div gets only an
        /// optional class and the fixed id "productAttributesFill"; Style and Attributes set on the
        /// control are not written.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id,"productAttributesFill");
        }

        /// <summary>
        /// The list is checked again at render time, so rows built earlier are hidden if DataSource
        /// has since become empty.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (DataSource != null && DataSource.Count > 0)
            {
                foreach (Control control in Controls)
                {
                    control.RenderControl(writer);
                }
            }
        }

        /// <summary>
        /// Any access to Controls first makes sure CreateChildControls has run.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
        }


    }
}
