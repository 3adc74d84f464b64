/*
 * Renders the current item's IconUrl as an img tag. When there is no icon, it shows the item's
 * Name as plain text instead.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_Class_Image : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {
            var name = DataBinder.Eval(Page.GetDataItem(), "Name");
            var imgurl = DataBinder.Eval(Page.GetDataItem(), "IconUrl");
            // A null string passes the cast and fails IsNullOrEmpty, so null, DBNull and empty all
            // fall through to Name.
            if (imgurl != DBNull.Value && !String.IsNullOrEmpty((string)imgurl))
            {
                Text = String.Format(@"<img src=""{0}""/>", reImageUrl((string)imgurl));
            }
            else
            {
                Text = name.ToString();
            }

            base.OnDataBinding(e);
        }

        private string reImageUrl(string imageUrl)
        {
            var lowerUrl = imageUrl.ToLower(CultureInfo.InvariantCulture);
            // Relative paths get ApplicationPath prepended, so "upload/a.gif" becomes
            // ApplicationPath + "upload/a.gif". Image-handler paths, matched case-insensitively,
            // and URLs starting with "http", matched case-sensitively, are returned as they are.
            if (!lowerUrl.StartsWith("users/image.aspx?imageid=") && !imageUrl.StartsWith("http"))
            {
                return Globals.ApplicationPath + imageUrl;
            }
            else
            {
                return imageUrl;
            }
        }
    }
}
