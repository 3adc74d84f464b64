/*
 * Counts down to ClosingTime: on render the server writes the remaining days, hours, minutes and
 * seconds into a div, then emits a script that recomputes and rewrites that div every second in
 * the browser. Both use one format string whose {D}, {H}, {M} and {S} placeholders receive the
 * parts. The div id comes from the naming container's client id, and the script and the div must
 * agree on it.
 */
namespace Lanvoza.Web.Tags
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_OddTime : WebControl
    {
        /// <summary>
        /// The default format comes from the Tags_Common_ViewProduct_OddTime global resource and is
        /// read when the control is constructed.
        /// </summary>
        private string dateFormat = ((string) HttpContext.GetGlobalResourceObject("Resources", "Tags_Common_ViewProduct_OddTime"));
        private string timerId;

        public Common_ViewProduct_OddTime()
        {
            base.ID = "lit_Common_ViewProduct_OddTime";
        }

        private string GetDisplayFormat(TimeSpan ts)
        {
            // Example: 1 day 2 hours 3 minutes 4 seconds turns {D} {H} {M} {S} into 1 2 3 4; every
            // occurrence is replaced.
            return this.dateFormat.Replace("{D}", ts.Days.ToString()).Replace("{H}", ts.Hours.ToString()).Replace("{M}", ts.Minutes.ToString()).Replace("{S}", ts.Seconds.ToString());
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.timerId = this.NamingContainer.ClientID + "_timer";
            TimeSpan closing = new TimeSpan(this.ClosingTime.Ticks);
            TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
            // Subtracting tick counts gives the time left; a closing time of 10:00 at 09:58:30
            // leaves 1 minute 30 seconds.
            TimeSpan remaining = closing.Subtract(now);
            // Once the deadline has passed no div is written, but the script is still emitted.
            if (remaining.Ticks > 0L)
            {
                writer.Write(string.Format("<div id=\"{0}\" class=\"{1}\">{2}", this.timerId, this.CssClass, this.GetDisplayFormat(remaining)));
                writer.Write("</div>");
            }
            this.RenderScript(writer);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // The script treats the hideTimeSpan element's Value attribute as a clock offset in
            // milliseconds and subtracts it from the browser clock; the month is reduced by one
            // because JavaScript months start at zero, and a string argument to replace
            // substitutes only the first match.
            string refreshScript = "<script language=\"javascript\" type=\"text/javascript\">\r\n            function " + this.timerId + "_Refresh(endyear,endmonth,endday,endhour,endminute,endsecond)\r\n            {     \r\n                var format = \"" + this.DateFormat + "\";                        \r\n                var endDate = new Date(endyear, endmonth-1, endday,endhour,endminute,endsecond);\r\n                var input =  document.getElementById(\"hideTimeSpan\")\r\n                var timespan2 =  input.getAttribute(\"Value\");                  \r\n                var now = new Date();               \r\n                var nowServerTime = now.getTime()-timespan2;                 \r\n                var leftTime=endDate.getTime()-nowServerTime;                 \r\n                if(leftTime > 0)\r\n                   {\r\n                        var leftsecond = parseInt(leftTime/1000);\r\n                        var day =Math.floor(leftsecond/(60*60*24)); \r\n                        var hour=Math.floor((leftsecond-day*24*60*60)/3600);\r\n                        var minute=Math.floor((leftsecond-day*24*60*60-hour*3600)/60);\r\n                        var second=Math.floor(leftsecond-day*24*60*60-hour*3600-minute*60);                \r\n                        format = format.replace(\"{D}\", day);  \r\n                        format = format.replace(\"{H}\", hour);\r\n                        format = format.replace(\"{M}\", minute);\r\n                        format = format.replace(\"{S}\", second);\r\n                        document.getElementById(\"" + this.timerId + "\").innerHTML =  format;  \r\n                    }                                      \r\n            }\r\n            ";
            DateTime closingTime = this.ClosingTime;
            // Closing time parts are passed as the server's date values and rebuilt as a browser
            // local date, refreshed every 1000 ms.
            string timerScript = "window.setInterval(function(){ " + this.timerId + "_Refresh(" + closingTime.Year + ", " + closingTime.Month + "," + closingTime.Day + "," + closingTime.Hour + "," + closingTime.Minute + "," + closingTime.Second + "); }, 1000);</script>";
            writer.WriteLine(refreshScript);
            writer.WriteLine(timerScript);
        }

        public DateTime ClosingTime
        {
            get
            {
                // Must be set before render, since the cast of a missing entry throws.
                return (DateTime) this.ViewState["ClosingTime"];
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public string DateFormat
        {
            get
            {
                // Assignments go to the field; a ViewState entry is returned instead only if one
                // exists.
                if (this.ViewState["DateFormat"] == null)
                {
                    return this.dateFormat;
                }
                return ((string) this.ViewState["DateFormat"]);
            }
            set
            {
                this.dateFormat = value;
            }
        }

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

        public const string TagID = "lit_Common_ViewProduct_OddTime";
    }
}
