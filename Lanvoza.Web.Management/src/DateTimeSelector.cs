/*
 * Keeps an hour drop-down in step with a date drop-down. For today's date only the hours after the
 * current hour remain, and for any other date all 24 hours are listed. GetHour runs on first load
 * and whenever the date selection changes.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class DateTimeSelector : TemplatedWebControl
    {

        private DropDownList dropDate;
        private DropDownList dropHour;

        protected override void AttachChildControls()
        {
            this.dropDate = (DropDownList)this.FindControl("dropDate");
            this.dropHour = (DropDownList)this.FindControl("dropHour");
            dropDate.SelectedIndexChanged += new EventHandler(dropDate_SelectedIndexChanged);

            if(!Page.IsPostBack)
            {
                GetHour();
            }
        }

        private void dropDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetHour();
        }

        private void GetHour()
        {
            // The date list's values must use the "yyyy-MM-dd" format, or this comparison with
            // today never matches.
            if (dropDate.SelectedValue == DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture))
            {
                // Removes hours 0 through the current hour from the existing list; at 14:30, items
                // 0 to 14 go and 15 to 23 stay. ListItem equality compares text and value, so an
                // item is removed only if both match.
                for (int i = 0; i <= DateTime.Now.Hour; i++)
                {
                    this.dropHour.Items.Remove(new ListItem(i.ToString() + (string)HttpContext.GetGlobalResourceObject("Resources", "IDM_Hour"), i.ToString()));
                }
            }
            else
            {
                this.dropHour.Items.Clear();
                for (int i = 0; i < 24; i++)
                {
                    this.dropHour.Items.Add(new ListItem(i.ToString() + (string)HttpContext.GetGlobalResourceObject("Resources", "IDM_Hour"), i.ToString()));
                }
            }
        }

    }
}
