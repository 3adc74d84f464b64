/*
 * Wraps a GridView named grdCartProduct inside an external skin and keeps the fixed TagID name.
 * OnInit picks the skin file and AttachChildControls finds the grid. DataSource and DataBind pass
 * straight through to that grid, so the skin must contain it.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_BuyProductList : TemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_BuyProductList";
        private GridView grdCartProduct;

        public Common_ShoppingCart_BuyProductList()
        {
            base.ID = TagID;
        }
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
        /// <summary>
        /// A null SkinName selects the default cart-list skin; any non-null value is used as the
        /// skin file name.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_BuyProductList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Null when the skin lacks a GridView with this ID, and then the DataSource setter and
            // DataBind fail on it.
            this.grdCartProduct = (GridView)this.FindControl("grdCartProduct");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // Does not call EnsureChildControls, so reading this before the child controls
                // exist fails on the null grid.
                return this.grdCartProduct.DataSource;
            }
            set
            {
                this.EnsureChildControls();

                this.grdCartProduct.DataSource = value;
            }
        }

        /// <summary>
        /// Binds the grid only when a data source has been assigned; the base DataBind is not
        /// called.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();


            if (this.grdCartProduct.DataSource != null)
            {
                this.grdCartProduct.DataBind();
            }
        }
    }
}
