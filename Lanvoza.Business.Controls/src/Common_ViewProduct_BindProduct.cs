/*
 * Lists the products in a package for the product named by the page's productId query value.
 * OnInit picks the skin template first. AttachChildControls then finds the DataList in that
 * template, copies the layout settings onto it and binds it. Binding happens only on the first
 * request, never on postback.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_BindProduct : TemplatedWebControl
    {
        DataList rptPackagesProducts;

        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the default skin template path is used; otherwise SkinName
            // itself is taken as the template path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ViewProduct_BindProduct/Skin-Common_ViewProduct_BindProduct.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptPackagesProducts = (DataList)this.FindControl("rptPackagesProducts");
            rptPackagesProducts.RepeatDirection = this.RepeatDirection;
            rptPackagesProducts.RepeatColumns = this.RepeatColumns;

            // Binding needs both a first request and a productId in the query string. The value
            // goes through SafeInt with 0 as its fallback, and on postback the list is not rebound
            // here.
            if (!Page.IsPostBack && Page.Request.QueryString["productId"] != null)
            {
                rptPackagesProducts.DataSource = ProductCatalog.GetPackageProducts(Globals.SafeInt(Page.Request.QueryString["productId"], 0));
                rptPackagesProducts.DataBind();
            }

        }

        /// <summary>
        /// Defaults copied onto the DataList: items laid out horizontally in a single column.
        /// </summary>
        private RepeatDirection repeatDirection = RepeatDirection.Horizontal;
        private int repeatColumns = 1;

        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        public int RepeatColumns
        {
            get { return repeatColumns; }
            set { repeatColumns = value; }
        }
    }
}
