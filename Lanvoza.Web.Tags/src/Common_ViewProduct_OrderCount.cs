/*
 * Label whose ID is set to the TagID value when constructed; the overriding ID setter is empty, so
 * assignments leave that ID in place.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_OrderCount : Label
    {
        public Common_ViewProduct_OrderCount()
        {
            base.ID = "lit_Common_ViewProduct_OrderCount";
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

        public const string TagID = "lit_Common_ViewProduct_OrderCount";
    }
}
