/*
 * A Literal whose ID is fixed to TagID, so page code can find it by that constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_FeeFreeName : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_FeeFreeName";
        /// <summary>
        /// Writes to ID are ignored, and TagID remains.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_FeeFreeName()
        {
            base.ID = TagID;
        }
    }
}
