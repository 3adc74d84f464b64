/*
 * A text box that becomes a client-side date picker input when rendered. Render sets a default CSS
 * class, adds an onfocus script that builds the picker from a picker-style format string, and adds
 * an onPicked script that copies the chosen value into other elements. It then writes
 * MINDATE/MAXDATE attributes from either a preset range or explicit bounds. SelectedDate converts
 * between the Text value and a nullable DateTime. RangeType, MinDate and MaxDate are kept in view
 * state, while EnableTime is held in a plain field.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Calendar : TextBox
    {
        /// <summary>
        /// Preset range types return right after adding token expressions instead of concrete
        /// dates, so MinDate and MaxDate are ignored for them; Custom, or any other value, falls
        /// through to the explicit bounds written as yyyy-MM-dd.
        /// </summary>
        private void SetRange()
        {
            switch (this.RangeType)
            {
                case DateRangeType.BeforeToday:
                    this.Attributes.Add("MAXDATE", "#Year#-#Month#-#Day#");
                    return;

                case DateRangeType.AfterToday:
                    // Starting at day plus one keeps today itself out of the allowed range.
                    this.Attributes.Add("MINDATE", "#Year#-#Month#-{#Day#+1}");
                    return;

                case DateRangeType.ThisMonth:
                    this.Attributes.Add("MINDATE", "#Year#-#Month#-1");
                    this.Attributes.Add("MAXDATE", "#Year#-#Month#-#lastDay#");
                    return;
            }
            if (this.MinDate.HasValue)
            {
                this.Attributes.Add("MINDATE", this.MinDate.Value.ToString("yyyy-MM-dd"));
            }
            if (this.MaxDate.HasValue)
            {
                this.Attributes.Add("MAXDATE", this.MaxDate.Value.ToString("yyyy-MM-dd"));
            }
        }

        public DateTime? SelectedDate
        {
            get
            {
                // Empty text and text that fails to parse both yield null; TryParse uses the
                // current culture, and the DateTime.Now seed is overwritten by the out parameter.
                if (string.IsNullOrEmpty(this.Text))
                {
                    return null;
                }
                DateTime result = DateTime.Now;
                if (DateTime.TryParse(this.Text, out result))
                {
                    return new DateTime?(result);
                }
                return null;
            }
            set
            {
                // A null value leaves Text as it was, so assigning null does not clear the box.
                if (value.HasValue)
                {
                    if (!this.EnableTime)
                    {
                        this.Text = value.Value.ToString(this.DateFormat, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // The time part comes from the site settings, so the same pattern must be
                        // readable again by TryParse in the getter.
                        this.Text = value.Value.ToString(this.DateFormat + " " + Lanvoza.SystemServices.HiContext.Current.SiteSettings.TimeFormat, CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public string DateFormat
        {
            get
            {
                // Fixed pattern; ConvertedDateFormat and SelectedDate both depend on it.
                return "yyyy-MM-dd";
            }
            set
            {
            }
        }

        private string ConvertedDateFormat
        {
            get
            {
                // Maps the .NET pattern to the picker's tokens, e.g. "yyyy-MM-dd" becomes
                // "%Y-%M-%D", or "%Y-%M-%D %h:%m" when EnableTime is on.
                string format = this.DateFormat.Replace("yyyy", "%Y").Replace("MM", "%M").Replace("dd", "%D");
                if (this.EnableTime)
                {
                    format = format + " %h:%m";
                }
                return format;
            }
        }

        public DateRangeType RangeType
        {
            get
            {
                // An unset value reads as Custom, which makes SetRange use MinDate and MaxDate.
                if (this.ViewState["RangeType"] == null)
                {
                    return DateRangeType.Custom;
                }
                return (DateRangeType) this.ViewState["RangeType"];
            }
            set
            {
                this.ViewState["RangeType"] = value;
            }
        }

        public DateTime? MinDate
        {
            get
            {
                if (this.ViewState["MinDate"] == null)
                {
                    return null;
                }
                // Assigning null stores null in view state, which this getter reads back as null.
                return new DateTime?((DateTime) this.ViewState["MinDate"]);
            }
            set
            {
                this.ViewState["MinDate"] = value;
            }
        }

        public DateTime? MaxDate
        {
            get
            {
                if (this.ViewState["MaxDate"] == null)
                {
                    return null;
                }
                return new DateTime?((DateTime) this.ViewState["MaxDate"]);
            }
            set
            {
                this.ViewState["MaxDate"] = value;
            }
        }

        public bool EnableTime
        {
            get { return this.enableTime; }
            set { this.enableTime = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // "Wdate" is applied only when no class was set by the page.
            this.CssClass = string.IsNullOrEmpty(this.CssClass) ? "Wdate" : this.CssClass;
            // Inserts the converted format and a JavaScript boolean literal for the time option
            // into the picker constructor call.
            this.Attributes.Add("onfocus", string.Format(CultureInfo.InvariantCulture, "new WdatePicker(this, '{0}', {1}, 'whyGreen');", ConvertedDateFormat, EnableTime ? "true" : "false"));
            // Copies the picked value into every element whose ValueField attribute equals this
            // control's server ID, not its ClientID.
            this.Attributes.Add("onPicked", string.Format(CultureInfo.InvariantCulture, "$(\"[ValueField='{0}']\").val(this.getValue());", this.ID));
            SetRange();
            base.Render(writer);
        }

        private bool enableTime;
    }
}
