using System.ComponentModel;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Wraps a GridView named grdCoupon inside an external skin and keeps the fixed TagID name.
    /// OnInit chooses the skin file and AttachChildControls finds the grid. DataSource and DataBind
    /// then delegate to it, so the skin must supply a GridView with that ID.
    /// </summary>
    public class Common_ShoppingCart_CouponList:TemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_CouponList";
        private GridView grdCoupon;
        public Common_ShoppingCart_CouponList()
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
        /// Without a SkinName the default coupon-list skin is used; a non-null value is taken as
        /// the file name.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_CouponList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdCoupon = (GridView)this.FindControl("grdCoupon");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // Reads the grid without EnsureChildControls, so this fails if accessed before the
                // child controls are built.
                return this.grdCoupon.DataSource;
            }
            set
            {
                this.EnsureChildControls();

                this.grdCoupon.DataSource = value;
            }
        }

        /// <summary>
        /// Skips binding when no data source was assigned; base DataBind is not invoked.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (this.grdCoupon.DataSource != null)
            {
                this.grdCoupon.DataBind();
            }
        }
    }
}
