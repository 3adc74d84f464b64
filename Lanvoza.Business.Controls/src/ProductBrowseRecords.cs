/*
 * Lists the products a visitor has browsed, as recorded in a cookie. On the first request
 * AttachChildControls finds the repeater, and BindList turns each cookie entry into a product id,
 * loads that product's details and binds the resulting list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 代表用户浏览记录记录列表
    /// </summary>
    public class ProductBrowseRecords : TemplatedWebControl
    {
        private CustomRepeater rptListItems;
        private int length;

        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-ProductBrowseRecords.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (CustomRepeater)this.FindControl("rptListItems");

            if (!Page.IsPostBack)
            {
                this.BindList();
            }
        }

        private void BindList()
        {
            var browserecords = ProductBrowseRecordsCookie.LoadFromCookie();
            // When the cookie has no entries, the repeater is left unbound.
            if (browserecords.Count > 0)
            {
                IList<ProductBrowseItem> ProductBrowseItemList = new List<ProductBrowseItem>();
                // Walks the cookie entries from last to first, so the bound list is in the reverse
                // of their stored order.
                for (int ProductBrowserecordIndex = browserecords.Count-1; ProductBrowserecordIndex >= 0; ProductBrowserecordIndex--)
                {
                    // Each entry is converted through its string form, and one that is not an
                    // integer becomes id 0.
                    ProductBrowseItem item = BrowseWizard.GetProductDetails(Globals.SafeInt(browserecords[ProductBrowserecordIndex].ToString(), 0));
                    // Products whose details cannot be loaded are left out rather than shown as
                    // blank rows.
                    if(item!=null)
                        ProductBrowseItemList.Add(item);
                }              
                this.rptListItems.DataSource = ProductBrowseItemList;
                this.rptListItems.DataBind();
            }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }
    }
}
