/*
 * Anchor that appears only when stock is zero or below. It links to the product notification page
 * for the productId in the query string. Stock is kept in view state and defaults to zero, so a
 * control whose Stock was never set shows the link. BuyButton uses the reverse test.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    [ParseChildren(false),
    ToolboxData("<{0}:NotifyButton runat=\"server\"></{0}:NotifyButton>")]
    public class NotifyButton : WebControl
    {
        /// <summary>
        /// Window the link opens in; _blank unless changed.
        /// </summary>
        private string target = "_blank";

        public NotifyButton() : base(HtmlTextWriterTag.A) { }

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

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!String.IsNullOrEmpty(CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            }
            // The productId is taken directly from the current request's query string and passed
            // to the ProductNotify URL pattern.
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", Page.Request.QueryString["productId"]));
            writer.AddAttribute(HtmlTextWriterAttribute.Target, Target);
        }
        protected override void Render(HtmlTextWriter writer)
        {
            // Positive stock skips base rendering, so no anchor is written.
            if (Stock <= 0)
            {
                base.Render(writer);
            }
        }
        public string Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }
    }

}
