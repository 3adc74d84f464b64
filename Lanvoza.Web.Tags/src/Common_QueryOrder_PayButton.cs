/*
 * Renders a button with a fixed ID whose caption, when no text was given, is taken at render time
 * from the IDS_Label_Payment entry of the OrderStatusDetails global resources.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Shopping.Components;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_PayButton : Button 
    {
        public const string TagID = "btn_Common_QueryOrder_PayButton";

        public Common_QueryOrder_PayButton()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// Assignments are dropped, so the ID set in the constructor stays TagID whatever markup or
        /// code sets.
        /// </summary>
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

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text =(string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Payment");
            }
            base.Render(writer);
        }
    }
}
