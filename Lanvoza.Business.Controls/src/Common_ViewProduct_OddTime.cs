/*
 * Renders a countdown to ClosingTime. The server writes the remaining time once into a div, then
 * emits a script that rewrites that div every second. Both times are converted to the current
 * user's timezone before the difference is taken. Render sets timerId before calling RenderScript,
 * because the script's function name and target element id are built from it. The same format
 * string, with {D}, {H}, {M} and {S} placeholders, drives both the server text and the client
 * text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_OddTime : WebControl
    {
        private string timerId;
        public const string TagID = "lit_Common_ViewProduct_OddTime";

        /// <summary>
        /// The setter ignores values, so the ID set in the constructor stays TagID.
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

        /// <summary>
        /// The default format comes from the global Resources file, and DateFormat's setter
        /// replaces this field.
        /// </summary>
        private string dateFormat = (string)HttpContext.GetGlobalResourceObject("Resources", "Tags_Common_ViewProduct_OddTime");
        public Common_ViewProduct_OddTime()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {

            // Suffixing the naming container's client ID gives each container its own function
            // name and div id.
            timerId = this.NamingContainer.ClientID + "_timer";
            DateTime dtClose = HiContext.Current.User.GetTimezone(ClosingTime);
            DateTime dtNow = HiContext.Current.User.GetTimezone(DateTime.Now);
            TimeSpan tsClose = new TimeSpan(dtClose.Ticks);
            TimeSpan tsNow = new TimeSpan(dtNow.Ticks);
            // Same as dtClose minus dtNow. Once closing time has passed it is zero or negative, so
            // no div is written, though the script is still emitted.
            TimeSpan ts = tsClose.Subtract(tsNow);
            if (ts.Ticks > 0)
            {
                writer.Write(string.Format("<div id=\"{0}\" class=\"{1}\">{2}", timerId, base.CssClass, GetDisplayFormat(ts)));
                writer.Write(@"</div>");
            }
            RenderScript(writer);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // The script subtracts the hideTimeSpan input's Value from the client clock to
            // approximate server time. The month arrives 1-based and is reduced by one for
            // JavaScript's Date. For example, 93784000 ms left gives 93784 s, which is day 1, hour
            // 2, minute 3 and second 4.
            string funcScript = @"<script language=""javascript"" type=""text/javascript"">
            function " + timerId +
           @"_Refresh(endyear,endmonth,endday,endhour,endminute,endsecond)
            {     
                var format = """ + DateFormat +
                @""";                        
                var endDate = new Date(endyear, endmonth-1, endday,endhour,endminute,endsecond);
                var input =  document.getElementById(""hideTimeSpan"")
                var timespan2 =  input.getAttribute(""Value"");                  
                var now = new Date();               
                var nowServerTime = now.getTime()-timespan2;                 
                var leftTime=endDate.getTime()-nowServerTime;                 
                if(leftTime > 0)
                   {
                        var leftsecond = parseInt(leftTime/1000);
                        var day =Math.floor(leftsecond/(60*60*24)); 
                        var hour=Math.floor((leftsecond-day*24*60*60)/3600);
                        var minute=Math.floor((leftsecond-day*24*60*60-hour*3600)/60);
                        var second=Math.floor(leftsecond-day*24*60*60-hour*3600-minute*60);                
                        format = format.replace(""{D}"", day);  
                        format = format.replace(""{H}"", hour);
                        format = format.replace(""{M}"", minute);
                        format = format.replace(""{S}"", second);
                        document.getElementById(""" + timerId + @""").innerHTML =  format;  
                    }                                      
            }
            ";

            DateTime dtEnd = HiContext.Current.User.GetTimezone(ClosingTime);
            // The refresh fires every 1000 ms. When no time is left, it stops changing the div.
            string script = @"window.setInterval(function(){ " + timerId + @"_Refresh("
                   + dtEnd.Year + ", " + dtEnd.Month + "," + dtEnd.Day + "," + dtEnd.Hour + "," + dtEnd.Minute + "," + dtEnd.Second + "); }, 1000);"
                  + "</script>";

            writer.WriteLine(funcScript);
            writer.WriteLine(script);
        }

        /// <summary>
        /// Numbers are not zero-padded. With the format "{D}:{H}:{M}:{S}", a span of 1.02:03:04
        /// gives "1:2:3:4".
        /// </summary>
        private string GetDisplayFormat(TimeSpan ts)
        {
            return dateFormat.Replace("{D}", ts.Days.ToString()).Replace("{H}", ts.Hours.ToString()).Replace("{M}", ts.Minutes.ToString()).Replace("{S}", ts.Seconds.ToString());
        }

        public string DateFormat
        {
            get
            {
                // Returns a ViewState entry when one exists, otherwise the field that the setter
                // assigns.
                return (this.ViewState["DateFormat"] == null) ? dateFormat : (string)(this.ViewState["DateFormat"]);
            }
            set
            {
                dateFormat = value;
            }
        }

        /// <summary>
        /// ClosingTime must be set before Render, since unboxing a missing ViewState entry to
        /// DateTime throws.
        /// </summary>
        public DateTime ClosingTime
        {
            get
            {
                return (DateTime)this.ViewState["ClosingTime"];
            }
            set { this.ViewState["ClosingTime"] = value; }
        }
    }
}
