/*
 * Pairs a date drop-down with an hour drop-down, both taken from the skin, and limits the hours
 * offered. GetHour runs on first load and whenever the selected date changes. For today's date it
 * removes the hours that have already begun; for any other date it rebuilds the full list of 24
 * hours.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class DateTimeSelector : TemplatedWebControl
    {
        private DropDownList dropDate;
        private DropDownList dropHour;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-DateTimeSelector.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dropDate = (DropDownList) this.FindControl("dropDate");
            this.dropHour = (DropDownList) this.FindControl("dropHour");
            // The handler fires only on a postback in which the selected date changed.
            this.dropDate.SelectedIndexChanged += new EventHandler(this.dropDate_SelectedIndexChanged);
            if (!base.Page.IsPostBack)
            {
                this.GetHour();
            }
        }

        private void dropDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GetHour();
        }

        private void GetHour()
        {
            int hour;
            // Today is compared in local server time in yyyy-MM-dd form, so dropDate values must
            // use that format to match.
            if (this.dropDate.SelectedValue == DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))
            {
                hour = 0;
                // Removal matches both text and value, and the text is built the same way as when
                // items are added, so the items match. At 14:30, for example, hours 0 to 14 are
                // removed and 15 to 23 remain. Hours already absent are skipped without error.
                while (hour <= DateTime.Now.Hour)
                {
                    this.dropHour.Items.Remove(new ListItem(hour.ToString() + ((string) HttpContext.GetGlobalResourceObject("Resources", "IDM_Hour")), hour.ToString()));
                    hour++;
                }
            }
            else
            {
                // Clearing the list first keeps repeated date changes from adding duplicate hours.
                this.dropHour.Items.Clear();
                for (hour = 0; hour < 24; hour++)
                {
                    this.dropHour.Items.Add(new ListItem(hour.ToString() + ((string) HttpContext.GetGlobalResourceObject("Resources", "IDM_Hour")), hour.ToString()));
                }
            }
        }
    }
}
