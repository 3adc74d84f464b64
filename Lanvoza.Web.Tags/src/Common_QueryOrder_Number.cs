/*
 * Text box whose ID always stays TagID, because the constructor sets it through base.ID and the
 * overridden setter ignores any new value.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_Number : TextBox
    {
        public Common_QueryOrder_Number()
        {
            base.ID = TagID;
        }

        public const string TagID = "txt_Common_QueryOrder_Number";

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
