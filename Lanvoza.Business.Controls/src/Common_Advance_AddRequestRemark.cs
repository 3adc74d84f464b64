/*
 * A TextBox whose ID is fixed to its TagID. Its empty ID setter ignores any ID given in markup or
 * code.
 */
namespace Lanvoza.Business.Controls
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
