/*
 * Renders the current data item's product name as a link that opens in a new window, choosing the
 * detail-page route from the item's AuctionType. The visible name can be cut to Length characters
 * with TextDot appended, while the title attribute keeps the full name; both are HTML-encoded.
 * Items whose AuctionType is null return early and leave Text unchanged.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Common;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_ProName : Literal
    {
        int? length;
        public int? Length
        {
            get { return length; }
            set { length = value; }
        }

        string textDot = "...";
        public string TextDot
        {
            get { return textDot; }
            set { textDot = value; }
        }
        protected override void OnDataBinding(EventArgs e)
        {
            // ProductId must hold an int, or this cast throws.
            object temp = (int)DataBinder.Eval(this.Page.GetDataItem(), "ProductId");
            object auctiontype = DataBinder.Eval(this.Page.GetDataItem(), "AuctionType");
            if (auctiontype == null) return;

            string resultText = (string)DataBinder.Eval(this.Page.GetDataItem(), "ProductName");
            string textTitle = resultText;
            // For example, Length 5 and the name "Wireless Mouse" give "Wirel...".
            if (length != null && resultText.Length > length)
            {
                resultText = resultText.Substring(0, (int)length) + TextDot;
            }

            // Default route, kept for AuctionType values not matched below.
            string url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", temp);
            switch ((AuctionType)auctiontype)
            {
                case AuctionType.None:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", temp);
                    break;
                case AuctionType.GroupBuy:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", temp);
                    break;
                case AuctionType.PackageBuy:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSalesDetails", temp);
                    break;
                case AuctionType.RushBuy:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", temp);
                    break;
            }

            Text = string.Format("<a href=\"{0}\" target=\"_blank\" title=\"{1}\">{2}</a>", url, HttpUtility.HtmlAttributeEncode(textTitle), HttpUtility.HtmlEncode(resultText));

            base.OnDataBinding(e);
        }
    }
}
