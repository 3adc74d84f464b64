/*
 * Text box whose ID is held at TagID: the constructor assigns it through base.ID and the
 * overridden setter ignores any later ID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_TextAmount : TextBox
    {
        public Common_RefundOrder_TextAmount()
        {
            base.ID = TagID;
        }

        public const string TagID = "txt_Common_RefundOrder_TextAmount";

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
