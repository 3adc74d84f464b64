/*
 * A FormatedMoneyLabel whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_Amount : FormatedMoneyLabel
    {
        public const string TagID = "lit_Common_RefundOrder_Amount";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so markup or code cannot change the ID.
            set
            {
            }
        }

        public Common_RefundOrder_Amount()
        {
            base.ID = TagID;
        }
    }
}
