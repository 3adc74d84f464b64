/*
 * TextBox with its ID fixed to TagID; the constructor sets base.ID because the overridden setter
 * ignores any value assigned afterwards.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestCode : TextBox
    {
        public const string TagID = "txt_Common_Advance_AddRequestCode";

        public Common_Advance_AddRequestCode()
        {
            base.ID = "txt_Common_Advance_AddRequestCode";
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
