/*
 * Shows a countdown to ClosingTime. Render works out the time left on the server, writes it into a
 * div once using DateFormat, and then writes a script that redraws the same div every second in
 * the browser. Both the div id and the script function name come from the naming container's
 * client id plus "_timer". The fields day, hour, minute and second are set by Render and read by
 * GetDisplayFormat, so that method gives the right text only after Render has filled them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class CountRemainTime : WebControl
    {
        private DateTime closingTime;
        private string timerId;
        /// <summary>
        /// The placeholders {D}, {H}, {M} and {S} stand for days, hours, minutes and seconds, both
        /// on the server and in the browser script.
        /// </summary>
        private string dateFormat = "剩余时间：{D}天{H}时{M}分{S}秒";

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
            get { return closingTime; }
            set { closingTime = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            timerId = this.NamingContainer.ClientID + "_timer";

            // ClosingTime and now are both shifted to the user's time zone before they are compared.
            DateTime date = HiContext.Current.User.GetTimezone(ClosingTime);

            DateTime now = HiContext.Current.User.GetTimezone(DateTime.Now);
            TimeSpan dSpan = new TimeSpan(date.Ticks);
            TimeSpan dNowSpan = new TimeSpan(now.Ticks);
            // Example: a closing time of 12:00 with the current time at 09:15:30 on the same day
            // gives 2 h 44 min 30 s, so day is 0, hour 2, minute 44 and second 30.
            TimeSpan dTimeSpan = dSpan.Subtract(dNowSpan);

            day = dTimeSpan.Days;
            hour = dTimeSpan.Hours;
            minute = dTimeSpan.Minutes;
            second = dTimeSpan.Seconds;
            // The script below is written in either case; once the end has passed, its refresh
            // function writes nothing.
            if (dTimeSpan.Ticks > 0)
            {
                writer.Write(string.Format("<div id=\"{0}\" class=\"{1}\">{2}", timerId, this.CssClass, GetDisplayFormat()));
                writer.Write("</div>");
            }
            RenderScript(writer);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // The browser clock is corrected by the Value attribute of an element with id
            // hideTimeSpan, which the script expects to find in the page and subtracts as
            // milliseconds from the local time. The end date is rebuilt with the month shifted
            // down by one, because JavaScript months start at 0. String.replace in the script
            // swaps only the first occurrence of each placeholder, whereas the server-side Replace
            // swaps every occurrence.
            string funScript = @"<script language=""javascript"" type=""text/javascript"">
            function " + timerId + @"_Refresh(endyear,endmonth,endday,endhour,endminute,endsecond)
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
                        document.getElementById(""" + timerId + @""").innerHTML =  format;  
                    }                                      
            }
            ";
            // The end time is sent as separate parts in the user's time zone, matching the
            // calculation made in Render.
            DateTime closeTime = HiContext.Current.User.GetTimezone(ClosingTime);
            string endScript = "window.setInterval(function(){ " + timerId + "_Refresh(" + closeTime.Year + ", " + closeTime.Month + "," + closeTime.Day + "," + closeTime.Hour + "," + closeTime.Minute + "," + closeTime.Second + "); }, 1000);</script>";
           writer.WriteLine(funScript);
           writer.WriteLine(endScript);

        }

        /// <summary>
        /// 获取显示的时间
        /// </summary>
        private string GetDisplayFormat()
        {
            // Example: with day 1, hour 3, minute 5 and second 9, the default format becomes
            // 剩余时间：1天3时5分9秒.
            return dateFormat.Replace("{D}", day.ToString()).Replace("{H}", hour.ToString()).Replace("{M}", minute.ToString()).Replace("{S}", second.ToString());
        }
    }
}
