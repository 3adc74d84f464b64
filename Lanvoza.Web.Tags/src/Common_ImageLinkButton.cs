/*
 * Renders a postback link whose content is an optional image plus its text, with all settings kept
 * in view state so they survive postbacks. RenderContents writes the img tag only when ImageUrl is
 * set and orders it against the text by ImagePosition.
 */
namespace Lanvoza.Web.Tags
{
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// LinkButton of the tags that shows an image beside its text; with ShowText false only the
    /// image is shown (the text stays as its alt text).
    /// </summary>
    public class Common_ImageLinkButton : LinkButton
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

        public bool ShowText
        {
            get
            {
                if (this.ViewState["ShowText"] == null)
                {
                    return true;
                }
                return (bool) this.ViewState["ShowText"];
            }
            set
            {
                this.ViewState["ShowText"] = value;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string image = string.Empty;
            // With no ImageUrl only the text is written, so ShowText false then leaves the link
            // empty.
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // ResolveUrl maps an app-relative path such as ~/img/a.gif against the application
                // root; the alt text is attribute-encoded, while the visible Text below is written
                // without encoding.
                image = string.Format(CultureInfo.InvariantCulture, "<img border=\"0\" src=\"{0}\" alt=\"{1}\" />", this.ResolveUrl(this.ImageUrl), HttpUtility.HtmlAttributeEncode(this.Text));
            }
            string text = this.ShowText ? this.Text : string.Empty;
            // Only Right puts the text first; Left, which is the default when unset, and also Top
            // and Bottom all put the image first, with no line break between them.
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
