/*
 * Literal that, during data binding inside a template, formats the current item's ReplyDate with
 * the site's date format. When ShowTime is true it adds the time format as well.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommRevertTime : Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertTime";
        public Private_Comment_CommRevertTime()
            : base()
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

        private bool showTime = false;
        protected override void OnDataBinding(EventArgs e)
        {
            object date = DataBinder.Eval(Page.GetDataItem(), "ReplyDate");
            // The settings are read even when the date turns out to be null.
            string dateFormat = HiContext.Current.SiteSettings.DateFormat;
            if (ShowTime)
            {
                // For example, a DateFormat of yyyy-MM-dd and a TimeFormat of HH:mm give
                // yyyy-MM-dd HH:mm.
                dateFormat = dateFormat + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            if ((date != null) && (date != DBNull.Value))
            {
                // Needs a boxed DateTime. The pattern is applied with the current thread culture;
                // a null or DBNull date leaves Text unchanged.
                Text = ((DateTime)date).ToString(dateFormat);
            }
            base.OnDataBinding(e);
        }

        /// <summary>
        /// False by default, so only the date part is shown unless markup sets it.
        /// </summary>
        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
