/*
 * Provides a TextBox with the permanent ID from TagID, so the control can be found by that
 * constant and its Text read or filled.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_ConsigneeEmail : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeEmail";

        public Common_ShoppingCart_ConsigneeEmail()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The setter drops every value.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
