/*
 * Literal with its ID fixed to TagID by the constructor; the overridden ID setter is empty, so
 * later assignments change nothing.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReferRevert : Literal
    {
        public const string TagID = "lit_Private_ViewProduct_ReferRevert";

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

        public Private_ViewProduct_ReferRevert()
        {
            base.ID = TagID;
        }

    }
}
