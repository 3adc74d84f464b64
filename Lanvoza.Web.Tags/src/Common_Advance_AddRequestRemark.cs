/*
 * TextBox whose ID is fixed to TagID: the constructor writes base.ID, and the overridden setter
 * throws away any value assigned afterwards.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestRemark : TextBox
    {
        public const string TagID = "txt_Common_Advance_AddRequestRemark";

        public Common_Advance_AddRequestRemark()
        {
            base.ID = "txt_Common_Advance_AddRequestRemark";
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
