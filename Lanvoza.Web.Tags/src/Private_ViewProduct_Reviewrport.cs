/*
 * Renders a link that opens in a new window to the review report page for ReviewId, built from the
 * site URL entry ProductReviewReport, with an optional image before the Text. Render tests the raw
 * image field, so an empty ImageURL writes no img tag and skips the resolving getter.
 */
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_Reviewrport : WebControl
    {
        /// <summary>
        /// Starts as an empty string, so the getter's StartsWith checks always have a value.
        /// </summary>
        private string imageURL = string.Empty;
        private string text;
        private int reviewId;
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("<a href='{0}'target='_blank'>", Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviewReport", new object[]
			{
				this.ReviewId
			}));
            if (!string.IsNullOrEmpty(this.imageURL))
            {
                stringBuilder.AppendFormat("<img ID='imgProducts' Src='{0}' />", this.ImageURL);
            }
            stringBuilder.AppendFormat("{0}</a>", this.Text);
            writer.Write(stringBuilder.ToString());
        }
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        public string ImageURL
        {
            get
            {
                // A value beginning with ~ is resolved against the application. One beginning with
                // a slash is prefixed with the skin path; any other value gets the skin path and a
                // slash, so icons/x.gif and /icons/x.gif resolve alike. The result replaces the
                // stored field.
                if (this.imageURL.StartsWith("~"))
                {
                    this.imageURL = this.ResolveUrl(this.imageURL);
                }
                else
                {
                    if (this.imageURL.StartsWith("/"))
                    {
                        this.imageURL = Globals.GetSkinPath() + this.imageURL;
                    }
                    else
                    {
                        this.imageURL = Globals.GetSkinPath() + "/" + this.imageURL;
                    }
                }
                return this.imageURL;
            }
            set
            {
                this.imageURL = value;

            }
        }

        public int ReviewId
        {
            get { return this.reviewId; }
            set { this.reviewId = value; }
        }
    }
}
