/*
 * An Image control whose ID is fixed to its TagID. Its empty ID setter ignores any ID given in
 * markup or code.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web.UI.WebControls;

    public class Common_Advance_InpourPayMentModeIamge : Image
    {
        public const string TagID = "img_Common_Advance_InpourPayMentModeIamge";

        public Common_Advance_InpourPayMentModeIamge()
        {
            base.ID = "img_Common_Advance_InpourPayMentModeIamge";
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
