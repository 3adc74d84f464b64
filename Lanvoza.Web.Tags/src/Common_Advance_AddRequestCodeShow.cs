/*
 * Literal whose ID is pinned to TagID: the constructor writes base.ID and the ID setter drops any
 * later value, including one from markup.
 */
namespace Lanvoza.Web.Tags
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AddRequestCodeShow : Literal
    {
        public const string TagID = "lit_Common_Advance_AddRequestCodeShow";

        public Common_Advance_AddRequestCodeShow()
        {
            base.ID = "lit_Common_Advance_AddRequestCodeShow";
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
