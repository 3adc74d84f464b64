/*
 * Literal that shows the current data item's AddedDate in the site's date and time formats.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_Article_Time : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            var time = DataBinder.Eval(Page.GetDataItem(), "AddedDate");
            if (time != null && time != DBNull.Value)
            {
                // The pattern is DateFormat, one space, then TimeFormat. A null or database-null
                // value leaves Text unchanged.
                Text = ((DateTime)time).ToString(HiContext.Current.SiteSettings.DateFormat+" "+HiContext.Current.SiteSettings.TimeFormat);
            }
            base.OnDataBinding(e);
        }
    }
}
