/*
 * Renders a link that opens the reply page for the review given by ReviewId in a new window, with
 * an optional image before Text. ImageURL resolves the stored path in one of three ways: "~" paths
 * go through ResolveUrl, paths starting with "/" are appended to the skin path, and anything else
 * is appended after an added "/".
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewFun: WebControl
    {
        private String text;
        private String imageURL = String.Empty;
		private int reviewId;
        protected override void Render(HtmlTextWriter writer)
        {         

            StringBuilder str = new StringBuilder();
            str.AppendFormat("<a href='{0}'target='_blank'>", Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviewReply", ReviewId));
            // The test uses the raw field, so the image is skipped when no path was set, even
            // though the getter would still return the skin path.
            if (!string.IsNullOrEmpty(imageURL))
            {
                str.AppendFormat("<img ID='imgProducts' Src='{0}' />", ImageURL);
            }

            // Text is written as given, without encoding, so it may carry markup.
            str.AppendFormat("{0}</a>", Text);
            writer.Write(str.ToString());
        }
        public String Text
        {
            get { return text; }
            set { text= value; }
        }
        public String ImageURL
        {
            get 
            {
                string url = imageURL;
                // Example: "~/img/r.gif" becomes an application-rooted path, while both
                // "/img/r.gif" and "img/r.gif" become the skin path followed by "/img/r.gif".
                if (url.StartsWith("~"))
                {
                    url = ResolveUrl(url);
                }
                else if (url.StartsWith("/"))
                {
                    url = Globals.GetSkinPath() + url;
                }
                else
                {
                    url = Globals.GetSkinPath() +"/"+ url;
                }
                return url;
            }
            set { imageURL = value; }
        }
		public int ReviewId
        {
           get {return reviewId; }
			set{ reviewId = value;}
        }
    }
}
