/*
 * Formats the current item's AddedDate with the site's date format and time format joined by a
 * space. A null or DBNull value leaves Text unchanged.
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
            var addedDate = DataBinder.Eval(Page.GetDataItem(), "AddedDate");
            if (addedDate != null && addedDate != DBNull.Value)
            {
                // AddedDate must be a boxed DateTime, or the cast throws.
                Text = ((DateTime)addedDate).ToString(HiContext.Current.SiteSettings.DateFormat+" "+HiContext.Current.SiteSettings.TimeFormat);
            }
            base.OnDataBinding(e);
        }
    }
}
