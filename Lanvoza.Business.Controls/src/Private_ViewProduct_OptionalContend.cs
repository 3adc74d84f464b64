/*
 * Literal whose ID is always TagID: the constructor assigns it and the overridden ID setter drops
 * any value assigned afterward.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_OptionalContend : Literal
    {
        public const string TagID = "lit_Private_ViewProduct_OptionalContend";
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

        public Private_ViewProduct_OptionalContend()
        {
            base.ID = TagID;
        }
    }
}
