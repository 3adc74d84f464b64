/*
 * TextBox with a fixed ID of TagID; the constructor assigns base.ID and the overridden setter
 * discards every later assignment, markup included.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestTradePassword : TextBox
    {
        public const string TagID = "txt_Common_Advance_AddRequestTradePassword";

        public Common_Advance_AddRequestTradePassword()
        {
            base.ID = "txt_Common_Advance_AddRequestTradePassword";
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
