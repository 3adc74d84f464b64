/*
 * A Literal whose ID is fixed to TagID: the constructor sets it, and the ID setter discards any
 * assignment, so markup cannot give it another ID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_Vote_VoteName : Literal
    {
        public const string TagID = "lit_Common_Vote_VoteName";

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

        public Common_Vote_VoteName()
        {
            base.ID = TagID;
        }
    }
}
