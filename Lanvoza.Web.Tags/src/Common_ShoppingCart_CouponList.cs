/*
 * Hosts a GridView defined in an .ascx skin. OnInit chooses the default skin when none is set,
 * AttachChildControls looks up the grid named grdCoupon, and DataSource and DataBind forward to
 * that grid.
 */
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_ShoppingCart_CouponList : AscxTemplatedWebControl
    {
        public const string TagID = "list_Common_ShoppingCart_CouponList";

        private GridView _grdCoupon;

        public Common_ShoppingCart_CouponList()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
                this.SkinName = "/ascx/tags/Common_ShoppingCart/Skin-Common_ShoppingCart_CouponList.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // The cast requires the skin to hold a GridView with this ID; if no control is found,
            // FindControl returns null and the field stays null.
            _grdCoupon = (GridView)FindControl("grdCoupon");
        }

        [Browsable(false)]
        public object DataSource
        {
            get { return _grdCoupon.DataSource; }
            set
            {
                EnsureChildControls();
                _grdCoupon.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // Binding is skipped until a data source has been assigned.
            if (_grdCoupon.DataSource != null)
            {
                _grdCoupon.DataBind();
            }
        }
    }
}
