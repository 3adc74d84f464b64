/*
 * Renders a theme image wrapped in a link that opens the same image in a new window. Src,
 * ThemeName, Width and Height are kept in ViewState. On Render, Src is resolved against the
 * application or theme folder and then formatted into fixed HTML that calls a client ResizeImage
 * function.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class DisplayThemesImages : WebControl
    {
        /// <summary>
        /// {0} is the link target and {1} the image source, both the resolved Src. {2} and {3} are
        /// Width and Height, passed to ResizeImage; a null size formats as empty text.
        /// </summary>
        private string imageFormat = "<a href='{0}' target='_blank'><img border=\"0\" src=\"{1}\" onload=\"ResizeImage(this,{2} ,{3})\" /></a>";

        protected override void Render(HtmlTextWriter writer)
        {
            // Gives the rendered element a name equal to the naming container's UniqueID joined to
            // ID with "$".
            base.Attributes.Add("name", this.NamingContainer.UniqueID + "$" + this.ID);
            // A "~" path is resolved by ResolveUrl. Any other path is placed under the theme
            // folder. For example, ApplicationPath "/shop", theme "blue" and Src "img/a.gif" give
            // "/shop/Themes/blue/img/a.gif", and "/img/a.gif" gives the same result without an
            // added slash.
            if (this.Src.StartsWith("~"))
            {
                // The resolved path is written back into ViewState, so Src holds the resolved URL
                // after rendering.
                this.Src = base.ResolveUrl(this.Src);
            }
            else if (this.Src.StartsWith("/"))
            {
                this.Src = this.GetImagePath() + this.Src;
            }
            else
            {
                this.Src = this.GetImagePath() + "/" + this.Src;
            }
            writer.Write(string.Format(CultureInfo.InvariantCulture, this.imageFormat, new object[] { this.Src, this.Src, this.Width, this.Height }));
            // The base WebControl tag is written after the link markup, not around it.
            base.Render(writer);
        }

        protected string GetImagePath()
        {
            // The theme folder is built by plain concatenation: application path, "/Themes/", then
            // ThemeName.
            return (Globals.ApplicationPath + "/Themes/" + this.ThemeName);
        }

        public string Src
        {
            get
            {
                if (this.ViewState["Src"] == null)
                {
                    return null;
                }
                return (string)this.ViewState["Src"];
            }
            set
            {
                this.ViewState["Src"] = value;
            }
        }

        public string ThemeName
        {
            get
            {
                if (this.ViewState["ThemeName"] == null)
                {
                    return null;
                }
                return (string)this.ViewState["ThemeName"];
            }
            set
            {
                this.ViewState["ThemeName"] = value;
            }
        }

        public int? Width
        {
            get
            {
                if (this.ViewState["imgWidth"] == null)
                {
                    return null;
                }
                // The value stored by the setter is an int or null, so this unboxing cast matches
                // what was stored.
                return new int?((int)this.ViewState["imgWidth"]);
            }
            set
            {
                this.ViewState["imgWidth"] = value;
            }
        }

        public int? Height
        {
            get
            {
                if (this.ViewState["imgHeight"] == null)
                {
                    return null;
                }
                return new int?((int)this.ViewState["imgHeight"]);
            }
            set
            {
                this.ViewState["imgHeight"] = value;
            }
        }
    }
}
