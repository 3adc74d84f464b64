/*
 * Span control that renders only while Stock is positive. Stock lives in view state and defaults
 * to zero, so a control whose Stock was never set stays hidden. NotifyButton uses the opposite
 * test.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    [ToolboxData("<{0}:BuyButton runat=\"server\"></{0}:BuyButton>"), ParseChildren(false)]
    public class BuyButton : WebControl
    {
        public BuyButton() : base(HtmlTextWriterTag.Span) { }

        public int Stock
        {
            get
            {
                // View state holds nothing until Stock is first set, and returning 0 keeps the
                // button hidden in that case.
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

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!String.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            // The id attribute is always buyButton, whatever the control ID is.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "buyButton");
        }
        protected override void Render(HtmlTextWriter writer)
        {
            // Zero or negative stock skips base rendering entirely, so no span tag is written at
            // all.
            if (Stock > 0)
            {
                base.Render(writer);
            }
        }
    }
}
