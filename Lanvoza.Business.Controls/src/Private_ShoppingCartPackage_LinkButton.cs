/*
 * A Literal whose text is an HTML anchor to either the product-notification page or the
 * add-to-cart page, built when data binding runs. OnDataBinding reads AuctionType and ProductId
 * from the current data item. Stock is not read from the item; the value already held in view
 * state decides which link is built.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.API;
using Lanvoza.Common; 

namespace Lanvoza.Business.Controls
{
	public class Private_ShoppingCartPackage_LinkButton : Literal
	{
        /// <summary>
        /// The placeholders are {0} for the URL, {1} for the target window name and {2} for the
        /// link text.
        /// </summary>
        private const string beginA = "<a href='{0}' target='{1}'>{2}</a>";
		private int productId;
		private AuctionType auctionType;

		/// <summary>
		/// Typed as object so it can hold null. A stored value comes back as a boxed int, which the
		/// cast in GetReturnUrlByStock depends on.
		/// </summary>
		public object Stock
		{
			get
			{
				if (this.ViewState["Stock"] != null)
					return Globals.SafeInt(this.ViewState["Stock"].ToString(), 0);
				else return null;
			}
			set { this.ViewState["Stock"] = value; }
		}

		public int ProductId
		{
			get { return productId; }
			set { productId = value; }
		}

		public AuctionType AuctionType
		{
			get { return auctionType; }
			set { auctionType = value; }
		}

        protected override void OnDataBinding(EventArgs e)
        {
            this.AuctionType = (AuctionType)DataBinder.Eval(this.Page.GetDataItem(), "AuctionType");
            this.ProductId = (int)DataBinder.Eval(this.Page.GetDataItem(), "ProductId");
            
            // Text is built before base.OnDataBinding runs, using the Stock value present at that
            // moment.
            this.Text = GetReturnUrlByStock();

            base.OnDataBinding(e);
        }
        public string GetReturnUrlByStock()
        {
            // A non-empty stock value that is zero or less picks the notification link.
            if (this.ViewState["Stock"] != null && !string.IsNullOrEmpty(this.ViewState["Stock"].ToString()) && (int)this.Stock <= 0)
            {
                // Example: ProductId 12 with Stock 0 yields an anchor to the ProductNotify URL for
                // 12, with target ProductNotify and the IDS_Product_Note text.
                return string.Format(CultureInfo.InvariantCulture, beginA,
                   Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", ProductId), "ProductNotify", HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note"));
            }
            else
            {
                // This branch is also taken when Stock was never set, so an unknown stock links to
                // the cart.
                return string.Format(CultureInfo.InvariantCulture, beginA,
                   Globals.GetSiteUrls().UrlData.FormatUrl("addshoppingCart", ProductId), "addshoppingCart", HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy"));

            }
        }
	}
}
