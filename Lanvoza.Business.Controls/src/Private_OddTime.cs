/*
 * Renders a countdown to ClosingTime as a div and then emits client script that rewrites that div
 * every second. ClosingTime comes from the property or, during data binding, from the item's
 * ClosingTime field. Render converts both the closing time and now through the current user's
 * timezone. It fills the {D}, {H}, {M} and {S} placeholders of DateFormat with the remaining days,
 * hours, minutes and seconds, and writes the div only while time remains. The script is written in
 * every case, named after the container's client ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_OddTime : WebControl
    {
        DateTime closingTime;
        private string timerId;

        /// <summary>
        /// Parts of the remaining time. Render sets them and GetDisplayFormat reads them, so Render
        /// must set them before the format is built.
        /// </summary>
        private int day;
        private int hour;
        private int minute;
        private int second;

        string dateFormat = "剩余时间：{D}天{H}时{M}分{S}秒";

        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        public DateTime ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object boundClosingTime = DataBinder.Eval(this.Page.GetDataItem(), "ClosingTime");

            if (boundClosingTime != null)
            {
                ClosingTime = (DateTime)boundClosingTime;
            }

            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            timerId = this.NamingContainer.ClientID + "_timer";
            DateTime closeTime = HiContext.Current.User.GetTimezone(ClosingTime);

            DateTime now = HiContext.Current.User.GetTimezone(DateTime.Now);

            TimeSpan closeTicks = new TimeSpan(closeTime.Ticks);
            TimeSpan nowTicks = new TimeSpan(now.Ticks);
            // Closing time minus now. For example, closing 1 day, 2 hours, 3 minutes and 4 seconds
            // from now gives day 1, hour 2, minute 3 and second 4; a past closing time gives zero
            // or negative parts.
            TimeSpan diffTicks = closeTicks.Subtract(nowTicks);
            day = diffTicks.Days;
            hour = diffTicks.Hours;
            minute = diffTicks.Minutes;
            second = diffTicks.Seconds;

            if (diffTicks.Ticks > 0)
            {
                writer.Write(string.Format(@"<div id=""{0}"" class=""{1}"">{2}", timerId, CssClass, GetDisplayFormat()));
                writer.Write("</div>");
            }

            RenderScript(writer);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // The client function subtracts the Value attribute of an element with id hideTimeSpan
            // from the browser clock to estimate server time. It updates the div only while time
            // is left, so the text stops changing once the countdown expires.
            string js = @"<script language=""javascript"" type=""text/javascript"">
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

            DateTime t = HiContext.Current.User.GetTimezone(ClosingTime);
            // JavaScript months are 0-based, which is why the script subtracts 1 from the month
            // passed here.
            string call = "window.setInterval(function(){ " + timerId + "_Refresh(" + t.Year + ", " + t.Month + "," + t.Day + "," + t.Hour + "," + t.Minute + "," + t.Second + "); }, 1000);</script>";
            writer.WriteLine(js);
            writer.WriteLine(call);
        }

        private string GetDisplayFormat()
        {
            // Plain string replacement with no padding: 0 minutes left puts 0 in place of {M}, not
            // 00.
            return dateFormat.Replace("{D}", day.ToString()).Replace("{H}", hour.ToString()).Replace("{M}", minute.ToString()).Replace("{S}", second.ToString());
        }
    }
}
