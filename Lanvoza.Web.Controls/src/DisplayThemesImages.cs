/*
 * Renders a theme's preview picture wrapped in a link that opens the same picture in a new window.
 * ThemeName and Src are kept in ViewState, so they survive postbacks. ImageUrl builds the url from
 * them, and Render writes the anchor first and then the image inside it.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The preview picture of a theme (ThemeName, the theme's folder under FilesPath/themes): Src is
    /// the picture's path inside that folder (a "~/" path is taken from the site root); the picture
    /// links to itself full size.
    /// </summary>
    public class DisplayThemesImages : WebControl
    {
        public string ThemeName
        {
            get
            {
                return (string) this.ViewState["ThemeName"];
            }
            set
            {
                this.ViewState["ThemeName"] = value;
            }
        }

        public string Src
        {
            get
            {
                return (string) this.ViewState["Src"];
            }
            set
            {
                this.ViewState["Src"] = value;
            }
        }

        /// <summary>
        /// The url the picture is shown from.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                // A null Src counts as empty, which gives the theme folder followed by "/".
                string src = this.Src ?? string.Empty;
                if (src.StartsWith("~"))
                {
                    return this.ResolveUrl(src);
                }
                // For example, application path "/shop", files path "/Storage", theme "default"
                // and src "preview.jpg" give "/shop/Storage/themes/default/preview.jpg". A null
                // ThemeName adds nothing.
                string folder = Globals.ApplicationPath + HiConfiguration.GetConfig().FilesPath + "/themes/" + this.ThemeName;
                // Checking for a leading "/" keeps the joined path from having a doubled slash.
                return src.StartsWith("/") ? (folder + src) : (folder + "/" + src);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string url = this.ImageUrl;
            // Attributes attach to the next tag opened, so each group is added right before its
            // RenderBeginTag.
            writer.AddAttribute(HtmlTextWriterAttribute.Href, url);
            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.ThemeName ?? string.Empty);
            writer.AddAttribute(HtmlTextWriterAttribute.Border, "0");
            // These become max-width and max-height styles, so a large picture shrinks to fit but
            // a small one is not enlarged.
            if (!this.Width.IsEmpty)
            {
                writer.AddStyleAttribute("max-width", this.Width.ToString());
            }
            if (!this.Height.IsEmpty)
            {
                writer.AddStyleAttribute("max-height", this.Height.ToString());
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            // The img element is closed first, then the enclosing anchor.
            writer.RenderEndTag();
            writer.RenderEndTag();
        }
    }
}
