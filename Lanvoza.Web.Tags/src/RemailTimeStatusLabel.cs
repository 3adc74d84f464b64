/*
 * Label whose text, chosen at render time from global resources, shows the sale state from
 * ClosingTime, StartTime and Quantity compared with the server's local time.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class RemailTimeStatusLabel : Label
    {
        /// <summary> 库存 </summary> 
        public int? Quantity
        {
            // All three values live in ViewState. ClosingTime and StartTime are unboxed directly,
            // so both must be set before rendering.
            get { return (int?)ViewState["Quantity"]; }
            set { ViewState["Quantity"] = value; }
        }

        /// <summary> 商品销售结束时间 </summary> 
        public DateTime ClosingTime
        {
            get { return (DateTime)ViewState["ClosingTime"]; }
            set { ViewState["ClosingTime"] = value; }
        }
        
        /// <summary> 商品销售起始时间 </summary> 
        public DateTime StartTime
        {
            get { return (DateTime)ViewState["StartTime"]; }
            set { ViewState["StartTime"] = value; }
        }

        /// <summary>  输出 </summary> <param name="writer">输出流书写器</param> 
        protected override void Render(HtmlTextWriter writer)
        {
            DateTime now = DateTime.Now;
            DateTime c = ClosingTime;
            //商品结束时间与系统时间相差多少
            TimeSpan c_textspan = new TimeSpan(c.Ticks); //结束时间
            TimeSpan now_textspan = new TimeSpan(now.Ticks);//系统时间
            TimeSpan StartTime_textspan = new TimeSpan(StartTime.Ticks);
            // The tick subtraction equals ClosingTime minus now; ts1 is how long ago the sale
            // started.
            TimeSpan ts = c_textspan.Subtract(now_textspan);
           TimeSpan ts1 = now_textspan.Subtract(StartTime_textspan);

            // Not yet closed: Text5 is the default, and each later check that passes overwrites
            // the text, so the last one that matches wins. Closing in 3 hours, started 2 hours
            // ago, quantity 5 gives Text2; the same times with quantity 1 give Text3.
            if (ts.Ticks > 0)
            {
                //进行中
                Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text5");
                if (ts.TotalHours <= 4)
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text1");
                }
                // A StartTime in the future makes ts1 negative, so this case is skipped.
                if (ts1.Ticks >= 0 && ts1.TotalHours <= 4)
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text2");
                }
                // A null Quantity makes the comparison false, so this text needs exactly 1.
                if (Quantity == 1 && Quantity.HasValue)
                {
                    Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text3");
                }
            }
            else
            {
                //已结束
                Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RemailTimeStatusLabel_Text4");
            }
            // Text is set just before base.Render, so any earlier value is replaced.
            base.Render(writer);
        }
    }
}
