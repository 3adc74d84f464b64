/*
 * Renders a package link as raw HTML from the beginA pattern, whose slots are the URL, the target
 * window name and the link text. OnDataBinding reads only ProductId from the data item. Stock
 * comes only from what was assigned to the property, and GetReturnUrlByStock uses it to choose
 * between a notify link and an add-to-cart link.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Resources;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_ShoppingCartPackage_LinkButton : Literal
    {        
        private const string beginA = "<a href='{0}' target='{1}'>{2}</a>";
        private int productId;
        #region 属性
        public object Stock
        {
            get
            {
                if (this.ViewState["Stock"] != null)
                {
                    // The stored value is reread through Globals.SafeInt and returned boxed as an
                    // int, which is what the (int) cast in GetReturnUrlByStock expects.
                    return Globals.SafeInt(this.ViewState["Stock"].ToString(), 0);
                }

                return null;
            }
            set { this.ViewState["Stock"] = value; }
        }
        public int ProductId
        {
            get{ return productId;}
            set { productId = value; }
        }
        #endregion
        protected override void OnDataBinding(EventArgs e)
        {
           this.ProductId=(int)DataBinder.Eval(Page.GetDataItem(), "ProductId");
            this.Text = this.GetReturnUrlByStock();
            base.OnDataBinding(e);
        }
        public string GetReturnUrlByStock()
        {           
            // A non-empty stock value that is zero or less picks the notification link.
            if (this.ViewState["Stock"] != null && !string.IsNullOrEmpty(this.ViewState["Stock"].ToString()) && (int)this.Stock <= 0)
            {
                return string.Format(CultureInfo.InvariantCulture, beginA, new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", ProductId), "ProductNotify", (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note") });
            }
            else
            {
                // Unset or positive stock falls through to the add-to-cart link.
                return string.Format(CultureInfo.InvariantCulture, beginA, new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("addshoppingCart", ProductId), "addshoppingCart", (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy") });
            }
        }
    }
}
