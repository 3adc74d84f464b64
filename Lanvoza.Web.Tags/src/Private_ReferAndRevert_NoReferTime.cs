/*
 * Formats the ConsultationDate of the item being bound with the site's date format, adds the time
 * format when ShowTime is true, and writes the result into a Literal with a fixed ID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_NoReferTime : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_NoReferTime";

        private bool showTime;

        public Private_ReferAndRevert_NoReferTime()
        {
            base.ID = TagID;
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

        protected override void OnDataBinding(EventArgs e)
        {
            object consultationDate = DataBinder.Eval(this.Page.GetDataItem(), "ConsultationDate");
            // With a date format of yyyy-MM-dd and a time format of HH:mm, ShowTime gives
            // yyyy-MM-dd HH:mm. The format is built before the null check, so HiContext.Current is
            // read even when the date is empty.
            string format=HiContext.Current.SiteSettings.DateFormat;
            if (this.ShowTime)
            {
                format += " "+HiContext.Current.SiteSettings.TimeFormat;
            }
            if (consultationDate != null && consultationDate != DBNull.Value)
            {
                this.Text = ((DateTime)consultationDate).ToString(format);
            }
            base.OnDataBinding(e);
        }

        public bool ShowTime
        {
            get
            {
                return this.showTime;
            }
            set
            {
                this.showTime = value;
            }
        }
    }
}
