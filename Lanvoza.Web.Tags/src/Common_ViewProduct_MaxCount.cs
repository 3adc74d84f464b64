/*
 * Label whose ID is fixed at construction to the TagID value; later ID assignments reach an empty
 * setter and have no effect.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_MaxCount : Label
    {
        public Common_ViewProduct_MaxCount()
        {
            base.ID = "lit_Common_ViewProduct_MaxCount";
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

        public const string TagID = "lit_Common_ViewProduct_MaxCount";
    }
}
