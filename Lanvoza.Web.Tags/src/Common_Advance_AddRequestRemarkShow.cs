/*
 * Label, not a Literal, with its ID pinned to TagID through base.ID in the constructor and an ID
 * setter that ignores later values.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestRemarkShow : Label
    {
        public const string TagID = "lit_Common_Advance_AddRequestRemarkShow";

        public Common_Advance_AddRequestRemarkShow()
        {
            base.ID = "lit_Common_Advance_AddRequestRemarkShow";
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
