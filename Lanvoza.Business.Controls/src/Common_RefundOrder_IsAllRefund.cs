/*
 * A two-choice radio list with a fixed ID whose selection is read and written as an int.
 */
using System.Web;
using System.Web.UI.WebControls;
using System;
using System.Globalization;
namespace Lanvoza.Business.Controls
{
    public class Common_RefundOrder_IsAllRefund : RadioButtonList
    {
        public const string TagID = "radio_Common_RefundOrder_IsAllRefund";

        public override string ID
        {
            get { return base.ID; }
            set
            {
            }
        }

        public Common_RefundOrder_IsAllRefund()
        {
            base.ID = TagID;
            // The items get the values "1" and "2", formatted invariantly so the text never
            // depends on the current culture.
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RefundOrders_OrderRefundYes"), 1.ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RefundOrders_OrderRefundNo"), 2.ToString(CultureInfo.InvariantCulture)));
            RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            // Starting at index 0 means the value 1 is selected until changed.
            this.SelectedIndex = 0;
        }
        /// <summary>
        /// Hides the inherited string SelectedValue with an int version.
        /// </summary>
        public int SelectedValue
        {
            // Parses the base string; with no selection it is empty and int.Parse throws
            // FormatException.
            get { return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
            // Example: 2 finds the item "2" at index 1. A value with no item makes FindByValue
            // return null and IndexOf give -1, which clears the selection.
            set { this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
