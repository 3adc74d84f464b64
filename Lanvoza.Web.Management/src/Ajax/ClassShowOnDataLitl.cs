namespace Lanvoza.Web.Management.Ajax
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A figure on the dashboard: shown inside a span carrying CssClass when it has text, nothing
    /// at all when its text is empty (the dashboard leaves zero figures empty).
    /// </summary>
    public class ClassShowOnDataLitl : Literal
    {
        public string CssClass
        {
            get
            {
                return (string) this.ViewState["CssClass"];
            }
            set
            {
                this.ViewState["CssClass"] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                return;
            }
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            base.Render(writer);
            writer.RenderEndTag();
        }
    }
}
