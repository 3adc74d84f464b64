/*
 * Shows a status label for a timed sale item. The label is picked from global resources by
 * comparing now with the item's StartTime and ClosingTime and by checking its Quantity. Data
 * binding copies those fields into ViewState, and Render, which chooses the text, reads them from
 * there. While the sale is open the checks run in order and the last match wins: the default text,
 * then within 4 hours of closing, then within 4 hours after the start, then a Quantity of 1.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Private_ProState : Literal
    {
        public int? Quantity
        {
            get
            {
                return this.ViewState["Quantity"] != null ? (int?)(this.ViewState["Quantity"]) : null;
            }
            set
            {
                this.ViewState["Quantity"] = value;
            }
        }
        public DateTime ClosingTime
        {
            get
            {
                // Reading this before a value is stored throws, because a missing ViewState entry
                // cannot be unboxed to DateTime.
                return (DateTime)this.ViewState["ClosingTime"];
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return (DateTime)this.ViewState["StartTime"];
            }
            set
            {
                this.ViewState["StartTime"] = value;
            }
        }
        protected override void OnDataBinding(EventArgs e)
        {
            object desc = DataBinder.Eval(this.Page.GetDataItem(), "ShortDescription");
            ClosingTime = (DateTime)DataBinder.Eval(this.Page.GetDataItem(), "ClosingTime");
            StartTime = (DateTime)DataBinder.Eval(this.Page.GetDataItem(), "StartTime");
            // The field must be an int or null for this cast.
            Quantity = (int?)DataBinder.Eval(this.Page.GetDataItem(), "Quantity");
            
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            DateTime closeTime = ClosingTime;
            // Compared in server local time, with no user timezone conversion.
            DateTime now = DateTime.Now;
            TimeSpan closeTicks = new TimeSpan(closeTime.Ticks);
            TimeSpan nowTicks = new TimeSpan(now.Ticks);
            TimeSpan startTicks = new TimeSpan(StartTime.Ticks);
            TimeSpan diffTicks = closeTicks.Subtract(nowTicks);
            TimeSpan diffStartTicks = nowTicks.Subtract(startTicks);

            if (diffTicks.Ticks > 0)
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text5");

                // TotalHours counts the whole span, so remaining days are included in this
                // check.
                if (diffTicks.TotalHours <= 4)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text1");
                }
                // For example, an item that started 2 hours ago and closes in 3 hours gets Text1
                // from the check above, and this check then replaces it with Text2.
                if (diffStartTicks.Ticks >= 0 && diffStartTicks.TotalHours <= 4)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text2");
                }
                if (Quantity == 1 && Quantity != null)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text3");
                }
            }
            else
            {
                // A closing time at or before now always shows this text, whatever the quantity.
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text4");
            }

            base.Render(writer);
        }
    }
}
