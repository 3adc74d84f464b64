/*
 * TextBox whose ID stays fixed to TagID, because the constructor writes base.ID and the overridden
 * setter ignores later assignments.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourAmont : TextBox
    {
        public const string TagID = "txt_Common_Advance_InpourAmont";

        public Common_Advance_InpourAmont()
        {
            base.ID = "txt_Common_Advance_InpourAmont";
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
    }
}
