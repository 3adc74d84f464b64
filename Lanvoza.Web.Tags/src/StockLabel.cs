/*
 * Span that shows the Stock number as text, with the fixed id productDetails_Stock. Stock lives in
 * view state and defaults to zero. It is turned into a literal child when the children are first
 * built, so Stock must be set before Controls is first read.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Web.Tags
{
    public class StockLabel : WebControl
    {
        public StockLabel() : base(HtmlTextWriterTag.Span) { }

        public int Stock
        {
            get
            {
                if (ViewState["Stock"] == null)
                {
                    return 0;
                }
                return (int)ViewState["Stock"];
            }
            set
            {
                ViewState["Stock"] = value;
            }
        }

        public override ControlCollection Controls
        {
            get
            {
                // Forces the literal to exist before anyone reads or renders the children.
                EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            // Example: Stock 25 becomes the text 25, and an unset Stock shows 0.
            Controls.Add(new LiteralControl(Stock.ToString(CultureInfo.InvariantCulture)));
        }
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!String.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "productDetails_Stock");
        }
    }
}
