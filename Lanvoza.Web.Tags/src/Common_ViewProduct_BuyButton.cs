/*
 * Renders an image link button whose text and image depend on stock for a positive product id.
 * ProductId, Stock and ClosingTime live in ViewState, while the four image URLs are plain fields.
 * At render, a stock of zero or less switches to the note resource text and note image, and a
 * missing or positive stock switches to the buy text and buy image; with no product id the base
 * button renders whatever it already holds.
 */
namespace Lanvoza.Web.Tags
{

    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_BuyButton : Common_ImageLinkButton
    {

        private string buyImageUrl;
        private string noteImageUrl;
        private string destinedImageUrl;
        private string overDateImageUrl;

        public Common_ViewProduct_BuyButton()
        {
            base.ID = "lit_Common_ViewProduct_BuyButton";
            // Text is shown next to the image, which sits on its left.
            this.ShowText = true;
            this.ImagePosition = Lanvoza.Web.Tags.ImagePosition.Left;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Example: ProductId 7 with Stock 0 takes the note branch; Stock 3 or an unset Stock
            // takes the buy branch; ProductId 0 changes nothing.
            if (this.ProductId > 0)
            {
                int? stock = this.Stock;
                if (stock.HasValue)
                {
                    stock = this.Stock;
                    if (stock.Value <= 0)
                    {
                        this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");
                        this.ImageUrl = this.NoteImageUrl;
                    }
                }
                stock = this.Stock;
                // This test is the complement of the one above, so exactly one branch sets Text
                // and ImageUrl.
                if ((!stock.HasValue || (this.Stock.Value > 0)))
                {
                    this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
                    this.ImageUrl = this.BuyImageUrl;
                }
            }
            base.Render(writer);
        }

        public string BuyImageUrl
        {
            get
            {
                return this.buyImageUrl;
            }
            set
            {
                this.buyImageUrl = value;
            }
        }

        public DateTime? ClosingTime
        {
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                {
                    return new DateTime?((DateTime) this.ViewState["ClosingTime"]);
                }
                return null;
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public string DestinedImageUrl
        {
            get
            {
                return this.destinedImageUrl;
            }
            set
            {
                this.destinedImageUrl = value;
            }
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public string NoteImageUrl
        {
            get
            {
                return this.noteImageUrl;
            }
            set
            {
                this.noteImageUrl = value;
            }
        }

        public string OverDateImageUrl
        {
            get
            {
                return this.overDateImageUrl;
            }
            set
            {
                this.overDateImageUrl = value;
            }
        }

        public int ProductId
        {
            get
            {
                if (this.ViewState["ProductId"] != null)
                {
                    // The stored value is read through its string form with 0 as the SafeInt
                    // default; an unset entry also gives 0, which skips the stock-based text.
                    return Globals.SafeInt(this.ViewState["ProductId"].ToString(), 0);
                }
                return 0;
            }
            set
            {
                this.ViewState["ProductId"] = value;
            }
        }

        public int? Stock
        {
            get
            {
                if (this.ViewState["Stock"] != null)
                {
                    // Unset stays null, which Render treats like positive stock; a set value is
                    // read through its string form with 0 as the default.
                    return new int?(Globals.SafeInt(this.ViewState["Stock"].ToString(), 0));
                }
                return null;
            }
            set
            {
                this.ViewState["Stock"] = value;
            }
        }

        public const string TagID = "lit_Common_ViewProduct_BuyButton";
    }
}
