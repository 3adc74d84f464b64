/*
 * Shows one product's images. On the first request it reads ProductId from the query string and,
 * if it is positive, passes it to the preview control and binds the images. Otherwise it writes a
 * plain text message.
 */
namespace Lanvoza.Web.Site
{
	using Lanvoza.SystemServices;
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using Lanvoza.Web.Controls;

	public class ProductImages : Page
	{
        protected HtmlForm form1;
        protected ProductImagePreview displayImg;

		protected void Page_Load(object sender, EventArgs e)
		{
            int productId = Globals.SafeInt(base.Request.QueryString["ProductId"], 0);
            if (!base.IsPostBack)
            {
                // Zero and negative ids, including the 0 fallback given to SafeInt, are rejected
                // here.
                if (productId > 0)
                {
                    this.displayImg.ProductId = productId;
                    this.displayImg.BindImages();
                }
                else
                {
                   Response.Write("地址不对");
                }
            }
		}
	}
}
