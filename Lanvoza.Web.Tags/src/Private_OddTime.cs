/*
 * Renders a count-down to a product's closing time. The server writes the starting remaining time
 * into a div, then emits a script that rewrites that div every second. ClosingTime is taken from
 * the data item during binding. Render computes the day, hour, minute and second fields, which
 * GetDisplayFormat substitutes into DateFormat. The element id comes from the naming container's
 * ClientID, so each repeated item gets its own div and its own Refresh function.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 私有模板标签，用于ProductList，表示商品下架倒计时
	/// </summary>
	public class Private_OddTime : WebControl
	{
		/// <summary>
		/// The placeholders {D}, {H}, {M} and {S} become the days and the hour, minute and second
		/// parts of the remaining time, both on the server and in the browser script.
		/// </summary>
		private string dateFormat = "剩余时间：{D}天{H}时{M}分{S}秒";
		private DateTime closingTime;
		private string timerId;
		private int day;
		private int hour;
		private int minute;
		private int second;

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

		protected override void OnDataBinding(System.EventArgs e)
		{
			object line = DataBinder.Eval(Page.GetDataItem(), "ClosingTime");
			// A null field keeps the earlier ClosingTime. If it was never set, it stays
			// DateTime.MinValue, so the remaining time is negative and no div is written.
			if (line != null) ClosingTime = (DateTime)line;
			base.OnDataBinding(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			timerId = NamingContainer.ClientID + "_timer";
			var dtClosingTime = ClosingTime;
			DateTime dtCurTime = DateTime.Now;
			var tsClosingTime = new TimeSpan(dtClosingTime.Ticks);
			var tsCurTime = new TimeSpan(dtCurTime.Ticks);
			// For example, closing at 12:00 on the 5th with the server at 09:30:15 on the 3rd
			// gives 2 days, 2 h, 29 min and 45 s. Hours and Minutes are components of the span,
			// not totals.
			TimeSpan ts = tsClosingTime.Subtract(tsCurTime);
			day = ts.Days;
			hour = ts.Hours;
			minute = ts.Minutes;
			second = ts.Seconds;
			// The div is written only while time remains, but the script is emitted in either
			// case.
			if (ts.Ticks > 0)
			{
				writer.Write(string.Format("<div id=\"{0}\" class=\"{1}\">{2}", timerId, CssClass, GetDisplayFormat()));
				writer.Write("</div>");
			}
			RenderScript(writer);
		}

		private void RenderScript(System.Web.UI.HtmlTextWriter writer)
		{
			// In the browser, the function subtracts the hideTimeSpan element's Value attribute
			// from the local clock before comparing with the end date. It stops changing the text
			// once the time left is not positive.
			string calculateFunc = @"<script language=""javascript"" type=""text/javascript"">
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

			var closingTime = ClosingTime;
			// Months are passed 1-based, and the script subtracts one because JavaScript Date
			// months start at 0.
			string startCalculate = "window.setInterval(function(){ " + timerId + "_Refresh(" + closingTime.Year + ", " + closingTime.Month + "," + closingTime.Day + "," + closingTime.Hour + "," + closingTime.Minute + "," + closingTime.Second + "); }, 1000);</script>";

			writer.WriteLine(calculateFunc);
			writer.WriteLine(startCalculate);
		}

		private string GetDisplayFormat()
		{
			return dateFormat.Replace("{D}", day.ToString()).Replace("{H}", hour.ToString()).Replace("{M}", minute.ToString()).Replace("{S}", second.ToString());
		}
	}
}
