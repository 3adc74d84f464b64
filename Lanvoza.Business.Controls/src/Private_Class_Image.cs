/*
 * A literal that shows a category either as an icon image or, when there is no icon, as its name
 * in plain text, chosen during data binding.
 */
using System;
using System.Globalization;
using Lanvoza.SystemServices;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_Class_Image : Literal
    {
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            object obj = DataBinder.Eval(Page.GetDataItem(), "Name");
            object obj1 = DataBinder.Eval(Page.GetDataItem(), "IconUrl");
            // A non-empty IconUrl string produces an img tag. Otherwise Name is shown, and a
            // DBNull name becomes empty text through ToString.
            if (!string.IsNullOrEmpty(obj1 as string) && obj1 != DBNull.Value)
            {
                Text = string.Format("<img src=\"{0}\"/>", reImageUrl((string)obj1));
            }
            else
            {
                Text = obj.ToString();
            }
            base.OnDataBinding(e);
        }
        /// <summary>
        /// The image server prefix is tested on the lower-cased text, but the http test uses the
        /// original case. Any other relative path gets Globals.ApplicationPath in front.
        /// </summary>
        private string reImageUrl(string imageUrl)
        {
            string str = imageUrl.ToLower(CultureInfo.InvariantCulture);
            // 如果图片url指定的不是站点图片服务器上的图片，则返回绝对路径
            if (!str.StartsWith("users/image.aspx?imageid=") && !imageUrl.StartsWith("http"))
            {
                return Globals.ApplicationPath + imageUrl;
            }
            return imageUrl;
        }
    }
}
