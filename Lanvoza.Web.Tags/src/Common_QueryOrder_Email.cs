/*
 * Text box whose ID always reads as TagID, since the constructor assigns it through base.ID and
 * the overridden setter throws away any ID given later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_Email : TextBox
    {
        public Common_QueryOrder_Email()
        {
            base.ID = TagID;
        }

        public const string TagID = "txt_Common_QueryOrder_Email";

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
