/*
 * A Literal whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_MyPoint_ValidPoint : Literal
    {
        public const string TagID = "lit_Common_MyPoint_ValidPoint";

        public Common_MyPoint_ValidPoint()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID cannot be changed.
            set
            {
            }
        }
    }
}
