/*
 * Formatted money label whose ID is held at the TagID value: written once in the constructor, with
 * the overriding setter ignoring assignments.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Scanty : FormatedMoneyLabel
    {
        public Common_ViewProduct_Scanty()
        {
            base.ID = "lit_Common_ViewProduct_Scanty";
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

        public const string TagID = "lit_Common_ViewProduct_Scanty";
    }
}
