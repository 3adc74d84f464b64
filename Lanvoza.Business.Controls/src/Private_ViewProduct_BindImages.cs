/*
 * Renders a product image inside a link that opens the ProductImages URL for the current product
 * in a client-side dialog. Render writes the markup itself instead of calling the base class, so
 * no outer WebControl tag or attributes are emitted. ImageURL becomes the img src, and Width and
 * Height (250 by default) are passed to the ResizeImage onload script.
 */
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;


namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_BindImages : WebControl
    {
        public const string TagID = "img_Private_ViewProduct_BindImages";
        private string imageURL;

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are ignored, so the ID stays as the constant TagID set in the
            // constructor.
            set
            {
            }
        }

        private int width = 250;
        private int height = 250;

        public Private_ViewProduct_BindImages()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder strImg = new StringBuilder();
            // The product id is read from the productId query string through SafeInt, with 0 as
            // the fallback value.
            strImg.AppendFormat("<a href='javascript:openDialog(\"{0}\")'>", Globals.GetSiteUrls().UrlData.FormatUrl("ProductImages", Globals.SafeInt(this.Page.Request.QueryString["productId"], 0)));

            strImg.AppendFormat("<img ID='imgProducts' runat='server' Src='{0}' onload='ResizeImage(this,{1},{2})' /></a>", this.ImageURL, this.Width, this.Height);

            writer.Write(strImg.ToString());
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public string ImageURL
        {
            get { return this.imageURL; }
            set { this.imageURL = value; }
        }
    }
}
