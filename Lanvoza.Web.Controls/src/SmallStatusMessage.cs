/*
 * Makes StatusMessage render as a span. RenderBeginTag writes the control's attributes and opens a
 * span. StatusCssClass gives small_success or small_error depending on Success.
 */
namespace Lanvoza.Web.Controls
{
    using System.Web.UI;

    /// <summary>
    /// A one-line StatusMessage for storefront skins.
    /// </summary>
    public class SmallStatusMessage : StatusMessage
    {
        protected override string StatusCssClass
        {
            get
            {
                return this.Success ? "small_success" : "small_error";
            }
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            this.AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
        }
    }
}
