/*
 * A Literal that prints AddedDate in the site's configured format. At render time the date format
 * is read from the current site settings, and the time format is appended when ShowTime is true.
 * The formatted string then replaces Text just before the base Literal writes it, and the ID stays
 * fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_Help_Time : Literal
    {
        public const string TagID = "lit_Common_Help_Time";
        DateTime addedDate;
        bool showTime;

        public Common_Help_Time()
        {
            base.ID = Common_Help_Time.TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string format = HiContext.Current.SiteSettings.DateFormat;
            if (this.ShowTime)
            {
                // With a date format "yyyy-MM-dd" and a time format "HH:mm", this gives
                // "yyyy-MM-dd HH:mm", with a single space between the two parts.
                format = format + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            // Any Text set earlier is overwritten here, and an AddedDate that was never assigned
            // is default(DateTime), so it prints year 0001.
            Text = AddedDate.ToString(format);
            base.Render(writer);
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        public DateTime AddedDate
        {
            get { return addedDate; }
            set { addedDate = value; }
        }

        /// <summary>
        /// 获取或设置一个值，指示是否显示时间给用户。
        /// </summary>
        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
