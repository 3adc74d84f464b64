namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The time formats a site may use; each item shows the time now in that format.
    /// </summary>
    public class TimeFormatDropDownList : DropDownList
    {
        private static readonly string[] formats = new string[] { "HH:mm:ss", "HH:mm", "hh:mm:ss tt", "hh:mm tt" };

        public TimeFormatDropDownList()
        {
            DateTime now = DateTime.Now;
            foreach (string format in formats)
            {
                this.Items.Add(new ListItem(now.ToString(format, CultureInfo.InvariantCulture), format));
            }
        }
    }
}
