/*
 * A literal whose ID is pinned to TagID: the constructor sets it and the overridden setter
 * discards any value assigned, so markup cannot rename it.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_RevertContent : Literal
    {
        public const string TagID = "lit_Private_ViewProduct_RevertContent";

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

        public Private_ViewProduct_RevertContent()
        {
            base.ID = TagID;
        }
    }
}
