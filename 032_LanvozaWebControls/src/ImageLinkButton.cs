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

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.DeleteMsg))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format(CultureInfo.InvariantCulture, "return confirm('{0}');", HttpUtility.JavaScriptStringEncode(this.DeleteMsg)));
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string image = string.Empty;
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                image = string.Format(CultureInfo.InvariantCulture, "<img border=\"0\" src=\"{0}\" alt=\"{1}\" />", this.ResolveUrl(this.ImageUrl), HttpUtility.HtmlAttributeEncode(this.Text));
            }
            if (this.ImagePosition == ImagePosition.Right)
            {
                writer.Write(this.Text);
                writer.Write(image);
            }
            else
            {
                writer.Write(image);
                writer.Write(this.Text);
            }
        }
    }
}
