/*
 * Renders a link that opens the product images page through the client openDialog function. The
 * link shows a skin image followed by Text. The productId query value goes through SafeInt with 0
 * as fallback.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_MoreImage : WebControl
    {
        /// <summary>
        /// Default image, taken as relative to the skin folder.
        /// </summary>
        private string imageURL = "images/morepics.gif";
        private string text;

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder strImg = new StringBuilder();
            strImg.AppendFormat("<a href=\"javascript:openDialog('{0}')\">", Globals.GetSiteUrls().UrlData.FormatUrl("ProductImages", Globals.SafeInt(this.Page.Request.QueryString["productId"], 0)));

            strImg.AppendFormat("<img ID='imgProducts' runat='server' Src='{0}' />{1}</a>", this.ImageURL, this.Text);

            writer.Write(strImg.ToString());
        }

        public string ImageURL
        {
            get
            {
                // ~ paths are resolved by ResolveUrl, and others get the skin path prefixed, with
                // a slash added when the path lacks one; the default becomes skin path +
                // "/images/morepics.gif".
                if (imageURL.StartsWith("~"))
                {
                    imageURL = this.ResolveUrl(imageURL);
                }
                else if (imageURL.StartsWith("/"))
                {
                    imageURL = Globals.GetSkinPath() + imageURL;
                }
                else
                {
                    imageURL = Globals.GetSkinPath() + "/" + imageURL;
                }
                return imageURL;
            }
            set
            {
                imageURL = value;
            }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
