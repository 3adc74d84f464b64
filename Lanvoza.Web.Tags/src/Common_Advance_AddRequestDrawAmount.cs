/*
 * TextBox whose ID stays at TagID, since the constructor assigns base.ID and the overridden setter
 * discards whatever a page or markup assigns.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestDrawAmount : TextBox
    {
        public const string TagID = "txt_Common_Advance_AddRequestDrawAmount";

        public Common_Advance_AddRequestDrawAmount()
        {
            base.ID = "txt_Common_Advance_AddRequestDrawAmount";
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
