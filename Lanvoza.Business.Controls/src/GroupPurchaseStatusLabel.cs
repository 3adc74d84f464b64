/*
 * A label that picks a resource string at render time to show a group purchase as sold out,
 * closed, or open with the remaining quantity.
 */
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System;

namespace Lanvoza.Business.Controls
{
    public class GroupPurchaseStatusLabel : Label
    {
        /// <summary>
        /// Must be assigned before Render, because the getter unboxes the view state entry
        /// directly.
        /// </summary>
        public int LeftQuantity
        {
            get { return (int)this.ViewState["LeftQuantity"]; }
            set { this.ViewState["LeftQuantity"] = value; }
        }
        public DateTime ClosingTime
        {
            // An unset closing time yields the current time. Render's later comparison then finds
            // it not in the future, so the purchase shows as closed.
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                    return (DateTime)ViewState["ClosingTime"];
                else
                    return DateTime.Now;
            }
            set { this.ViewState["ClosingTime"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Sold out is checked first, so a zero quantity shows Text1 even before the closing
            // time.
            if (LeftQuantity <= 0)
            {
                Text = HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text1") as string;
            }
            else if (DateTime.Compare(ClosingTime, DateTime.Now) <= 0)
            {
                Text = HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text3") as string;
            }
            else
            {
                // Text2 is a format string that takes the remaining quantity as {0}.
                this.Text = string.Format(HttpContext.GetGlobalResourceObject("Resources", "Utilty_GroupPurchaseStatusLabel_Text2") as string, LeftQuantity);
            }
            base.Render(writer);
        }
    }
}
