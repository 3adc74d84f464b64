/*
 * Label for the registration form with its server ID fixed to TagID. The overridden setter
 * discards any other ID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Register_StepInfo : Label
    {
        public const string TagID = "lit_Common_Register_StepInfo";

        public Common_Register_StepInfo()
        {
            base.ID = TagID;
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
