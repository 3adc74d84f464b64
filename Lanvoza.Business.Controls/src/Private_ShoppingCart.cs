/*
 * Renders a product's action hyperlink, choosing its text, image and target from the bound item's
 * auction type, closing time and stock. OnDataBinding copies those fields and ProductId into view
 * state. Render then checks them in order: the group-buy closing time, the UnderLine closing time,
 * and finally stock. Image URLs set on the control are stored raw and are resolved against the
 * skin path each time a property is read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.API;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
	public class Private_ShoppingCart : HyperLink
	{
		/// <summary>
		/// These hold the raw image paths as set. The matching properties resolve them through
		/// RaleImageUrl on each read.
		/// </summary>
		private string buyImageUrl, noteImageUrl, destinedImageUrl, overDateImageUrl; 

		protected override void OnDataBinding(EventArgs e)
		{
			// The casts require AuctionType and ProductId to be present on the item, while Stock
			// and ClosingTime may be null.
			this.AuctionType = (AuctionType)DataBinder.Eval(this.Page.GetDataItem(), "AuctionType");
			this.ProductId = (int)DataBinder.Eval(this.Page.GetDataItem(), "ProductId");
			this.Stock = (int?)DataBinder.Eval(this.Page.GetDataItem(), "Stock");
			this.ClosingTime = (DateTime?)DataBinder.Eval(this.Page.GetDataItem(), "ClosingTime");

			base.OnDataBinding(e);
		}
        protected override void Render(HtmlTextWriter writer)
        {
            // A ProductId of 0, which is also what the getter returns when nothing was stored,
            // renders the hyperlink without setting any text, image or URL.
            if (this.ProductId > 0)
            {
                // A group buy with a closing time always finishes inside this branch. One without
                // a closing time falls through to the stock checks.
                if (this.AuctionType == Common.AuctionType.GroupBuy)
                {
                    if (this.ClosingTime != null)
                    {
                        // Both sides go through the user's GetTimezone conversion, and a closing
                        // time equal to now counts as closed.
                        if (DateTime.Compare(this.ClosingTime.Value, HiContext.Current.User.GetTimezone(System.DateTime.Now)) <= 0)
                        {
                            // A closed group buy gets no NavigateUrl from this code, only the text
                            // and the over-date image.
                            this.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_UnDestined") as string;
                            this.ImageUrl = this.OverDateImageUrl;
                        }
                        else
                        {
                            this.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Destined") as string;
                            this.ImageUrl = this.DestinedImageUrl;
                            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("destinedGroupPurchase", this.ProductId);
                        }
                        base.Render(writer);
                        return;
                    }
                }
                else
                {
                    // An UnderLine item stops here only once it has closed. An open one, or one
                    // without a closing time, continues to the stock checks.
                    if (this.AuctionType == Common.AuctionType.UnderLine)
                    {
                        if (this.ClosingTime != null)
                        {
                            if (DateTime.Compare(this.ClosingTime.Value, HiContext.Current.User.GetTimezone(System.DateTime.Now)) <= 0)
                            {
                                this.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_UnPanic") as string;
                                this.ImageUrl = this.OverDateImageUrl;
                                base.Render(writer);
                                return;
                            }
                        }
                    }
                }
                // A stock of 0 or below switches to the notification link. Example: Stock 0 gives
                // the IDS_Product_Note text, NoteImageUrl and a ProductNotify link for the
                // product.
                if (Stock != null)
                {
                    if (Stock <= 0)
                    {
                        this.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note") as string;
                        this.ImageUrl = this.NoteImageUrl;
                        this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", this.ProductId);
                        base.Render(writer);
                        return;
                    }
                }
                // This is reached only with null or positive stock, and both cases get the
                // add-to-cart link.
                if(Stock==null || Stock>0){
                    this.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy") as string;
                    this.ImageUrl = this.BuyImageUrl;
                    this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("addshoppingCart", this.ProductId);
                }
            }
            base.Render(writer);
        }

		public int? Stock
		{
			get
			{
				// The value is stored as int? and read back through ToString and SafeInt, with 0
				// as the fallback. A missing entry reads as null, which Render treats as buyable.
				if (this.ViewState["Stock"] != null)
					return Globals.SafeInt(this.ViewState["Stock"].ToString(), 0);
				else
					return null;
			}
			set { this.ViewState["Stock"] = value; }
		}

        public DateTime? ClosingTime
        {
            get
            {
                // The stored time passes through the user's GetTimezone on every read, so Render
                // compares converted values.
                if (this.ViewState["ClosingTime"] != null)
                    return HiContext.Current.User.GetTimezone((DateTime)(this.ViewState["ClosingTime"]));
                else return null;
            }
            set { this.ViewState["ClosingTime"] = value; }
        }

		public int ProductId
		{
			get 
			{
				// A missing entry reads as 0, which makes Render skip all product-specific output.
				if( this.ViewState["ProductId"] != null )
					return Globals.SafeInt(this.ViewState["ProductId"].ToString(), 0);
				else
					return 0;
			}
			set { this.ViewState["ProductId"] = value; }
		}

		public AuctionType AuctionType
		{
			get { return (AuctionType)this.ViewState["AuctionType"]; }
			set{ this.ViewState["AuctionType"] = value; }
        }

        /// <summary>
        /// Resolves a configured image path. Paths starting with "~" go through ResolveUrl, rooted
        /// paths get the skin path as a prefix, and relative paths get the skin path plus a slash.
        /// Example: "images/buy.gif" becomes GetSkinPath() + "/images/buy.gif". A null or empty
        /// value is returned as is.
        /// </summary>
        private string RaleImageUrl(string oldImageUrl)
        {
            if (!string.IsNullOrEmpty(oldImageUrl))
            {
                if (oldImageUrl.StartsWith("~"))
                    oldImageUrl = this.ResolveUrl(oldImageUrl);
                else if (oldImageUrl.StartsWith("/"))
                    oldImageUrl = Globals.GetSkinPath() + oldImageUrl;
                else
                    oldImageUrl = Globals.GetSkinPath() + "/" + oldImageUrl;
            }
            return oldImageUrl;
        }

        public string BuyImageUrl
        {
            get { return RaleImageUrl(this.buyImageUrl); }
            set
            {
                this.buyImageUrl = value;
            }
        }

        public string NoteImageUrl
        {
            get { return RaleImageUrl(this.noteImageUrl); }
            set
            {
                this.noteImageUrl = value;
            }
        }
        public string DestinedImageUrl
        {
            get { return RaleImageUrl(this.destinedImageUrl); }
            set
            {
                this.destinedImageUrl = value;
            }
        }
        public string OverDateImageUrl
        {
            get { return RaleImageUrl(this.overDateImageUrl); }
            set
            {
                this.overDateImageUrl = value;
            }
        }
	}
}
