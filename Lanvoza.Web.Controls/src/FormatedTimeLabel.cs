/*
 * Formats a time held in view state when it renders. nullToDisplay and shopTime are plain fields,
 * not view state, so they must be set on each request, as markup does.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Writes a date in the site's date format, followed by the time in the site's time format
    /// unless ShopTime is false; a null time writes NullToDisplay.
    /// </summary>
    public class FormatedTimeLabel : Literal
    {
        private string nullToDisplay = "-";
        private bool shopTime = true;

        public object Time
        {
            get
            {
                return this.ViewState["Time"];
            }
            set
            {
                // DBNull is stored as null, so a bound database null shows NullToDisplay just like
                // a missing value.
                if ((value == null) || (value == DBNull.Value))
                {
                    this.ViewState["Time"] = null;
                }
                else
                {
                    this.ViewState["Time"] = value;
                }
            }
        }

        /// <summary>
        /// A .NET date pattern that replaces the site's formats when set.
        /// </summary>
        public string FormatDateTime
        {
            get
            {
                return (string) this.ViewState["FormatDateTime"];
            }
            set
            {
                this.ViewState["FormatDateTime"] = value;
            }
        }

        public bool ShopTime
        {
            get
            {
                return this.shopTime;
            }
            set
            {
                this.shopTime = value;
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }

        /// <summary>
        /// "yyyy-MM-dd" and "HH:mm:ss" give "2010-03-05 14:07:09"; without the time only the date.
        /// </summary>
        public static string FormatTime(DateTime time, string dateFormat, string timeFormat, bool showTime)
        {
            // An empty date format falls back to yyyy-MM-dd. The time part is added only when
            // showTime is true and timeFormat is not empty; for example, showTime true with no
            // time format gives just 2010-03-05.
            string format = string.IsNullOrEmpty(dateFormat) ? "yyyy-MM-dd" : dateFormat;
            if (showTime && !string.IsNullOrEmpty(timeFormat))
            {
                format = format + " " + timeFormat;
            }
            return time.ToString(format, CultureInfo.InvariantCulture);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.Time != null)
            {
                // A time held as a string is parsed with the invariant culture.
                DateTime time = Convert.ToDateTime(this.Time, CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(this.FormatDateTime))
                {
                    this.Text = time.ToString(this.FormatDateTime, CultureInfo.InvariantCulture);
                }
                else
                {
                    // Uses the current site's date and time formats, with ShopTime deciding
                    // whether the time part is shown.
                    SiteSettings settings = HiContext.Current.SiteSettings;
                    this.Text = FormatTime(time, settings.DateFormat, settings.TimeFormat, this.ShopTime);
                }
            }
            // NullToDisplay is written, HTML-encoded, only when the time produced no text and no
            // text was set before; formatted times are written as produced.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = Globals.HtmlEncode(this.NullToDisplay);
            }
            base.Render(writer);
        }
    }
}
