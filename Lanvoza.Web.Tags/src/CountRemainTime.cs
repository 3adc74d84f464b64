/*
 * Renders a countdown to ClosingTime. The server writes the first remaining-time text into a div,
 * and a browser script refreshes it every second. Render works out the time left and fills the
 * day, hour, minute and second fields that GetDisplayFormat substitutes into DateFormat. It then
 * calls RenderScript, which emits a refresh function named after the div id and a setInterval call
 * that passes the closing time's parts.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Lanvoza.Web.Tags
{
    public class CountRemainTime : WebControl
    {
        /// <summary>
        /// Default template. {D}, {H}, {M} and {S} are replaced by days, hours, minutes and seconds
        /// left, both on the server and in the client script.
        /// </summary>
        private string dateFormat = "剩余时间：{D}天{H}时{M}分{S}秒";
        private string timerId;
        private int day;
        private int hour;
        private int minute;
        private int second;
        public string DateFormat
        {
            get
            {
                return dateFormat;
            }
            set
            {
                dateFormat = value;
            }
        }
        public DateTime ClosingTime
        {
            get
            {
                // Stored in view state rather than a field.
                object obj = this.ViewState["ClosingTime"];
                return (DateTime)obj;
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Built from the naming container's client id, so each container gets its own div id
            // and refresh function name.
            this.timerId = this.NamingContainer.ClientID + "_timer";
            DateTime closingTime = this.ClosingTime;
            DateTime now = DateTime.Now;
            var closingTimeTicks = new TimeSpan(closingTime.Ticks);
            var nowTicks = new TimeSpan(now.Ticks);
            // This equals closingTime minus now. For 1 day 2 h 3 min 4 s left, the fields become
            // 1, 2, 3 and 4; Days holds whole days and Hours only the remaining 0 to 23.
            var awaitTime = closingTimeTicks.Subtract(nowTicks);
            day = awaitTime.Days;
            hour = awaitTime.Hours;
            minute = awaitTime.Minutes;
            second = awaitTime.Seconds;
            // When the time has passed no div is written, though the script is still emitted.
            if (awaitTime.Ticks > 0)
            {
                writer.Write("<div id=\"{0}\" class=\"{1}\">{2}", this.timerId, base.CssClass, GetDisplayFormat());
                writer.Write("</div>");
            }
            RenderScript(writer);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // The client clock is shifted by the number read from the Value attribute of the
            // element with id hideTimeSpan. The month is lowered by one because JavaScript months
            // count from 0. Example: 93784 seconds left gives day 1, hour 2 from 7384 / 3600,
            // minute 3 from 184 / 60, and second 4. DateFormat is placed inside a double-quoted
            // script string.
            var fun = @"<script language=""javascript"" type=""text/javascript"">
            function " + this.timerId + @"_Refresh(endyear,endmonth,endday,endhour,endminute,endsecond)
            {     
                var format = """ + DateFormat + @""";                        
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
                        document.getElementById(""" + this.timerId + @""").innerHTML =  format;  
                    }                                      
            }
            ";
            var date = this.ClosingTime;
            var init = "window.setInterval(function(){ " + this.timerId + "_Refresh(" + date.Year + ", " + date.Month + "," + date.Day + "," + date.Hour + "," + date.Minute + "," + date.Second + "); }, 1000);</script>";
            writer.WriteLine(fun);
            writer.WriteLine(init);
        }

        private string GetDisplayFormat()
        {
            return dateFormat.Replace("{D}", day.ToString()).Replace("{H}", hour.ToString()).Replace("{M}", minute.ToString()).Replace("{S}", second.ToString());
        }
    }

}
