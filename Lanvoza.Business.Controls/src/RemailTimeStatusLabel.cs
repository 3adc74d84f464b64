/*
 * Picks one of five localized status texts for a timed sale from its start time, closing time and
 * remaining quantity. These are compared with the server's local clock at render time. ClosingTime
 * and StartTime unbox view state directly, so both must be set before rendering; Quantity may stay
 * null.
 */
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class RemailTimeStatusLabel : System.Web.UI.WebControls.Label
    {
        public int? Quantity
        {
            get
            {
                // Null in view state means no quantity was set, so the single-item check below
                // never matches.
                if (this.ViewState["Quantity"] == null)
                    return null;
                return (int)this.ViewState["Quantity"];
            }
            set
            {
                this.ViewState["Quantity"] = value;
            }
        }

        public System.DateTime ClosingTime
        {
            get
            {
                return (System.DateTime)this.ViewState["ClosingTime"];
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public System.DateTime StartTime
        {
            get
            {
                return (System.DateTime)this.ViewState["StartTime"];
            }
            set
            {
                this.ViewState["StartTime"] = value;
            }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            DateTime _ClosingTime = ClosingTime;
            DateTime _Now = DateTime.Now;
            TimeSpan Ts1 = new TimeSpan(_ClosingTime.Ticks);
            TimeSpan Ts2 = new TimeSpan(_Now.Ticks);
            TimeSpan Ts3 = new TimeSpan(StartTime.Ticks);//开始时间
            // Ts4 is the time left until closing and Ts5 is the time since the start. Subtracting
            // these tick-based spans gives the same result as subtracting the DateTimes.
            TimeSpan Ts4 = Ts1.Subtract(Ts2);//比较结束时间
            TimeSpan Ts5 = Ts2.Subtract(Ts3); //比较开始时间
            // Later checks overwrite earlier ones, so quantity 1 wins over the start check, which
            // wins over the closing check. TotalHours counts whole days too: 1 day 2
            // hours left gives 26.
            if (Ts4.Ticks > 0)
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text5");
                if (Ts4.TotalHours <= 4)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text1");
                }
                // The Ts5 ≥ 0 test excludes sales not yet started. Example: a sale that started 3
                // hours ago and closes in 30 gives a Ts5 of 3 hours, so Text2 replaces Text5. A
                // sale that started 6 hours ago and closes in 2 gives Text1.
                if (Ts5.Ticks >= 0 && Ts5.TotalHours <= 4)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text2");
                }
                if (Quantity == 1 && Quantity.HasValue)
                {
                    this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text3");
                }
            }
            else
            {
                // At or past the closing time none of the other checks run, whatever the quantity.
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text4");
            }
             

            base.Render(writer);
        }
    }
}
