/*
 * Renders a price as a span followed by a hidden input, both using ids fixed at construction so
 * client script can find them. Money is kept in ViewState and takes precedence over Text.
 * RenderContents writes Money through Sales.FormatMoney. RenderEndTag then appends the input
 * holding the same scaled amount in invariant two-decimal form, or 0.00 when Money is null.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A price the page's script changes on the client (order totals, freight, coupons): a span
    /// with the fixed id given by the derived tag, showing the formatted Money (or Text), followed
    /// by a hidden input with the second fixed id holding the bare amount ("12.50") for the script.
    /// </summary>
    public class PriceLabel : WebControl
    {
        /// <summary>
        /// Written as the span's id in place of ClientID, so the script sees exactly this value
        /// whatever naming container holds the control.
        /// </summary>
        private readonly string labelId;
        private readonly string valueId;

        public PriceLabel(string labelId, string valueId)
            : base(HtmlTextWriterTag.Span)
        {
            this.labelId = labelId;
            this.valueId = valueId;
        }

        public object Money
        {
            get
            {
                return this.ViewState["Money"];
            }
            set
            {
                // DBNull is folded into null, so a value bound straight from a data row leaves
                // Money unset and Text is shown instead.
                if ((value == null) || (value == DBNull.Value))
                {
                    this.ViewState["Money"] = null;
                }
                else
                {
                    this.ViewState["Money"] = value;
                }
            }
        }

        public string Text
        {
            get
            {
                return (string) this.ViewState["Text"];
            }
            set
            {
                this.ViewState["Text"] = value;
            }
        }

        public override ControlCollection Controls
        {
            get
            {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Runs once through EnsureChildControls, which the Controls getter calls, so the
        /// collection is emptied before anything can be added through Controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.Controls.Clear();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.labelId);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (this.Money != null)
            {
                // Convert.ToDecimal with the invariant culture takes boxed numbers or strings such
                // as "12.5". ScaleMoney is applied here as in the hidden value, so the two show
                // one amount.
                writer.Write(Sales.FormatMoney(Sales.ScaleMoney(Convert.ToDecimal(this.Money, CultureInfo.InvariantCulture))));
            }
            else
            {
                writer.Write(this.Text);
            }
            base.RenderContents(writer);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // The base call closes the span first, so the hidden input becomes its sibling and not
            // its child.
            base.RenderEndTag(writer);
            decimal amount = (this.Money != null) ? Sales.ScaleMoney(Convert.ToDecimal(this.Money, CultureInfo.InvariantCulture)) : 0M;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.valueId);
            // F2 with the invariant culture always gives a dot and two decimals, e.g. 12.5 becomes
            // "12.50" whatever the page culture.
            writer.AddAttribute(HtmlTextWriterAttribute.Value, amount.ToString("F2", CultureInfo.InvariantCulture));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
