/*
 * Formatted money label whose ID stays at the TagID value, since the constructor sets it on the
 * base and the overriding ID setter discards new values.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_MarkerPrice : FormatedMoneyLabel
    {
        public Common_ViewProduct_MarkerPrice()
        {
            base.ID = "lit_Common_ViewProduct_MarkerPrice";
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

        public const string TagID = "lit_Common_ViewProduct_MarkerPrice";
    }
}
