/*
 * Literal that renders AddedDate with the site's DateFormat, followed by a space and the
 * TimeFormat when ShowTime is true. The date lives in ViewState and survives postbacks.
 */
using System;
using System.ComponentModel;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_Favourable_Time : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_Favourable_Time";
      
        public Common_Favourable_Time()
        {
            base.ID = TagID;
         }
     public override string ID
        {
            get { return base.ID; }
            set { }
        }

        /// <summary>
        /// Kept in a plain field rather than ViewState, so it has to be set on every request, for
        /// example in markup.
        /// </summary>
        private bool showTime;
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            string dateTimeFormat = HiContext.Current.SiteSettings.DateFormat;
            if (this.ShowTime)
            {
                // For example, a DateFormat of "yyyy-MM-dd" and a TimeFormat of "HH:mm" combine
                // into "yyyy-MM-dd HH:mm".
                dateTimeFormat = dateTimeFormat + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            this.Text = this.AddedDate.ToString(dateTimeFormat);
            base.Render(writer);
        }
        [Browsable(false)]
        public DateTime AddedDate
        {
            get
            {
                // If no date was stored, default(DateTime) is returned and rendered in the site
                // format.
                if (ViewState["AddedDate"] == null)
                {
                    return new DateTime();
                }
                return (DateTime)this.ViewState["AddedDate"];
            }
            set
            {
                this.ViewState["AddedDate"] = value;
            }
        }
        public bool ShowTime
        {
          get { return showTime; }
            set { showTime = value; }
        }
    }
}
