/*
 * Renders a LinkButton whose content is an img tag and/or its text, in the order ImagePosition
 * gives, with every setting kept in view state so it survives postback; AddAttributesToRender puts
 * the confirm handler on the anchor and RenderContents builds what goes inside it.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// LinkButton that shows an image beside its text; with DeleteMsg set, the click asks for
    /// confirmation first.
    /// </summary>
    public class ImageLinkButton : LinkButton, IButton
    {
        public string ImageUrl
        {
            get
            {
                return (string) this.ViewState["ImageUrl"];
            }
            set
            {
                this.ViewState["ImageUrl"] = value;
            }
        }

        public ImagePosition ImagePosition
        {
            get
            {
                // Nothing stored means Left, so by default the image comes before the text.
                if (this.ViewState["ImagePosition"] == null)
                {
                    return ImagePosition.Left;
                }
                return (ImagePosition) this.ViewState["ImagePosition"];
            }
            set
            {
                this.ViewState["ImagePosition"] = value;
            }
        }

        /// <summary>
        /// The confirmation question; none is asked when empty.
        /// </summary>
        public string DeleteMsg
        {
            get
            {
                return (string) this.ViewState["DeleteMsg"];
            }
            set
            {
                this.ViewState["DeleteMsg"] = value;
            }
        }

        /// <summary>
        /// Whether the text is written beside the image; the image alone is shown when false.
        /// </summary>
        public bool ShowText
        {
            get
            {
                // An unset value counts as true, so text is shown unless it is turned off.
                return (this.ViewState["ShowText"] == null) || (bool) this.ViewState["ShowText"];
            }
            set
            {
                this.ViewState["ShowText"] = value;
            }
        }

        /// <summary>
        /// The image's alt and title text; the button's text when empty.
        /// </summary>
        public string Alt
        {
            get
            {
                return (string) this.ViewState["Alt"];
            }
            set
            {
                this.ViewState["Alt"] = value;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The handler returns the result of confirm(), so cancelling the dialog stops the
            // link's default postback.
            if (!string.IsNullOrEmpty(this.DeleteMsg))
            {
                // The question is JavaScript-encoded because it sits inside a single-quoted
                // string, so a message containing ' or a line break still leaves the literal
                // intact.
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format(CultureInfo.InvariantCulture, "return confirm('{0}');", HttpUtility.JavaScriptStringEncode(this.DeleteMsg)));
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // With no ImageUrl the image part stays empty and only the text is written.
            string image = string.Empty;
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // Alt falls back to the button text and is attribute-encoded because it is written
                // twice inside double quotes; ResolveUrl turns a ~/ path into one that works from
                // the current page.
                string alt = HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(this.Alt) ? this.Text : this.Alt);
                image = string.Format(CultureInfo.InvariantCulture, "<img border=\"0\" src=\"{0}\" alt=\"{1}\" title=\"{1}\" />", this.ResolveUrl(this.ImageUrl), alt);
            }
            // With ShowText false and no ImageUrl the link has no content at all.
            string text = this.ShowText ? this.Text : string.Empty;
            // Only Right puts the text first; every other ImagePosition writes the image first.
            if (this.ImagePosition == ImagePosition.Right)
            {
                writer.Write(text);
                writer.Write(image);
            }
            else
            {
                writer.Write(image);
                writer.Write(text);
            }
        }
    }
}
