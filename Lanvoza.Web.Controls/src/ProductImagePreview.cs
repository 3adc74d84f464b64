namespace Lanvoza.Web.Controls
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A product's pictures (ProductCatalog.GetProductImages): the first one large, and every one as
    /// a thumbnail that shows itself in the large place when clicked. A product without pictures
    /// shows the site's default product image. With ImageTypeId set, only the pictures of that image
    /// type are shown.
    /// </summary>
    public class ProductImagePreview : WebControl
    {
        private IList<string> images;

        public ProductImagePreview()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public int ProductId
        {
            get
            {
                object value = this.ViewState["ProductId"];
                return (value == null) ? 0 : (int) value;
            }
            set
            {
                this.ViewState["ProductId"] = value;
            }
        }

        /// <summary>
        /// The image type whose pictures are shown; 0 shows all. Kept for this request only, so a
        /// later request shows all again unless it sets one.
        /// </summary>
        public int ImageTypeId
        {
            get;
            set;
        }

        public void BindImages()
        {
            if (this.ImageTypeId == 0)
            {
                this.images = ProductCatalog.GetProductImages(this.ProductId);
                return;
            }
            this.images = new List<string>();
            System.Data.DataSet productImages = Lanvoza.Common.ProductCatalog.GetProductImages(this.ProductId);
            foreach (System.Data.DataRow row in productImages.Tables[1].Rows)
            {
                if (!row.IsNull("ImageTypeId") && !row.IsNull("ImageUrl") && (System.Convert.ToInt32(row["ImageTypeId"], CultureInfo.InvariantCulture) == this.ImageTypeId))
                {
                    this.images.Add((string) row["ImageUrl"]);
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (this.images == null)
            {
                this.BindImages();
            }
            string bigId = this.ClientID + "_big";
            Common_ProductImage big = new Common_ProductImage();
            big.ID = bigId;
            big.ImageUrl = (this.images.Count > 0) ? this.images[0] : null;
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            big.RenderControl(writer);
            writer.RenderEndTag();
            if (this.images.Count < 2)
            {
                return;
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (string imageUrl in this.images)
            {
                string url = Common_Image.ResolveImageUrl(imageUrl, Globals.ApplicationPath);
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                writer.AddAttribute("onclick", string.Format(CultureInfo.InvariantCulture, "document.getElementById('{0}').src=this.src;", bigId));
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
