/*
 * A HyperLink that, during data binding, points itself at the productDetails URL for the current
 * data item's ItemId.
 */
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_ShoppingCart_LinkProduct : HyperLink
    {
        protected override void OnDataBinding(EventArgs e)
        {
            // The control must sit inside a data-bound template, and ItemId must be a boxed int or
            // the cast throws.
            int productId = (int)DataBinder.Eval(this.Page.GetDataItem(), "ItemId");
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", productId);
            base.OnDataBinding(e);
        }
    }
}
