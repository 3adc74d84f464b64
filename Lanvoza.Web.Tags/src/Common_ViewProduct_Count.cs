/*
 * Label with its ID pinned to the TagID value: the constructor sets it and the overridden setter
 * discards any other ID assigned later.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Count : Label
    {
        public Common_ViewProduct_Count()
        {
            base.ID = "lit_Common_ViewProduct_Count";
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

        public const string TagID = "lit_Common_ViewProduct_Count";
    }
}
