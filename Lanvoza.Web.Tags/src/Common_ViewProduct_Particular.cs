/*
 * Literal with its ID locked to the TagID constant: set on the base in the constructor and
 * unaffected by assignments through the empty setter.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Particular : Literal
    {
        public Common_ViewProduct_Particular()
        {
            base.ID = "lit_Common_ViewProduct_Particular";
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

        public const string TagID = "lit_Common_ViewProduct_Particular";
    }
}
