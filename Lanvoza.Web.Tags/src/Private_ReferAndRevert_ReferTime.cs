/*
 * Shows the bound item's ConsultationDate in the site date format, adding the site time format
 * after a space when ShowTime is true. Assignments to ID are ignored, so it stays at TagID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_ReferTime : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_ReferTime";
        /// <summary>
        /// False by default, which gives a date-only display.
        /// </summary>
        private bool showTime;

        public Private_ReferAndRevert_ReferTime()
        {
            base.ID =  TagID ;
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

        protected override void OnDataBinding(System.EventArgs e)
        {
            // Must run inside a data-bound template, since Page.GetDataItem needs a current data
            // item.
            object consultationDate = DataBinder.Eval(this.Page.GetDataItem(), "ConsultationDate");
            string format = HiContext.Current.SiteSettings.DateFormat;

            if (ShowTime) 
            {
                format = format + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            // Null or DBNull keeps the existing Text; any other value that is not a DateTime makes
            // the cast throw.
            if (consultationDate != null && consultationDate != DBNull.Value)
            {
                Text = ((System.DateTime)consultationDate).ToString(format);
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
