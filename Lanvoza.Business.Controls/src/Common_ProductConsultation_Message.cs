/*
 * A TextBox whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_ProductConsultation_Message : TextBox
    {
        public const string TagID = "txt_Common_ProductConsultation_Message";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so markup or code cannot change the ID.
            set
            {
            }
        }

        public Common_ProductConsultation_Message()
        {
            base.ID = TagID;
        }
    }
}
