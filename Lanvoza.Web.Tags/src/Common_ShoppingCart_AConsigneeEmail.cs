/*
 * A Literal that keeps TagID as its ID for its whole life, so FindControl with that constant can
 * locate it.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    [System.Web.UI.ToolboxData("<{0}:Common_ShoppingCart_AConsigneeEmail runat=server></{0}:Common_ShoppingCart_AConsigneeEmail>")]
    public class Common_ShoppingCart_AConsigneeEmail : Literal
    {
        public Common_ShoppingCart_AConsigneeEmail()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_ShoppingCart_AConsigneeEmail";
        /// <summary>
        /// Any assignment to ID, from markup or code, is dropped.
        /// </summary>
        public override string ID { get => base.ID; set { } }
    }
}
