/*
 * Formatted money label that hides the price from anonymous users and managers and writes
 * PriceTextNoLogin in its place; other users get the base formatted output.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_RankPrice : FormatedMoneyLabel
    {
        public Common_ViewProduct_RankPrice()
        {
            base.ID = "lit_Common_ViewProduct_RankPrice";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
            {
                // The text is written as it is, without the label's markup; it defaults to empty,
                // so those users see nothing unless it is set.
                writer.Write(this.priceTextNoLogin);
            }
            else
            {
                base.Render(writer);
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

        public string PriceTextNoLogin
        {
            get
            {
                return this.priceTextNoLogin;
            }
            set
            {
                this.priceTextNoLogin = value;
            }
        }

        public const string TagID = "lit_Common_ViewProduct_RankPrice";
        private string priceTextNoLogin = string.Empty;
    }
}
