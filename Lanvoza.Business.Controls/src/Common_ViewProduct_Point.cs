/*
 * Literal for a product's points, which GroupPurchaseDetails fills when points are set; its ID
 * setter discards values, so the control always keeps TagID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Point : Literal
    {
        public const string TagID = "lit_Common_ViewProduct_Point";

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

        public Common_ViewProduct_Point()
        {
            base.ID = TagID;
        }
    }
}
