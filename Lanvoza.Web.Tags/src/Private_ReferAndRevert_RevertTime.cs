/*
 * Shows the bound item's ReplyDate as text during data binding, formatted with the site's date
 * format, plus a space and the site's time format when ShowTime is set. The control's id stays
 * fixed at TagID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_RevertTime : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_RevertTime";
        private bool showTime;

        public Private_ReferAndRevert_RevertTime()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are ignored, so neither markup nor code can move the id away from TagID.
            set
            {
            }
        }

        protected override void OnDataBinding(System.EventArgs e) 
        {
            object replyDate = DataBinder.Eval(this.Page.GetDataItem(), "ReplyDate");
            string format = HiContext.Current.SiteSettings.DateFormat;
            if (ShowTime) 
            {
                format = format + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            // A null or database-null ReplyDate leaves Text as it was. Any other value must be a
            // DateTime, or the cast throws.
            if (replyDate != null && replyDate != DBNull.Value)
            {
                Text = ((System.DateTime)replyDate).ToString(format);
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
