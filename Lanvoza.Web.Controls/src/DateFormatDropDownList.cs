namespace Lanvoza.Web.Controls
{
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The date formats a site may use; each item shows today in that format.
    /// </summary>
    public class DateFormatDropDownList : DropDownList
    {
        private static readonly string[] formats = new string[] { "yyyy-MM-dd", "yyyy/MM/dd", "yyyy年MM月dd日", "MM/dd/yyyy", "dd/MM/yyyy", "dd.MM.yyyy" };

        public DateFormatDropDownList()
        {
            DateTime now = DateTime.Now;
            foreach (string format in formats)
            {
                this.Items.Add(new ListItem(now.ToString(format, CultureInfo.InvariantCulture), format));
            }
        }
    }
}
