/*
 * Wraps a skinned GridView named grdCoupons, so a page can set DataSource and call DataBind on
 * this control, which then binds the grid. Its ID is fixed to TagID by the constructor and by an
 * ID setter that ignores assignments. OnInit supplies a default skin path when none is set.
 */
using Lanvoza.Web.Controls;
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Voucher_VoucherList : AscxTemplatedWebControl
    {
        public const string TagID = "grd_Common_Voucher_VoucherList";
        private GridView grdCoupons;

        public Common_Voucher_VoucherList()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// 指定控件标识，禁止修改
        /// </summary>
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

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_Voucher/Skin-Common_Voucher_VoucherList.ascx";
            }
            base.OnInit(e);

        }

        protected override void AttachChildControls()
        {
            this.grdCoupons = (GridView)this.FindControl("grdCoupons");
        }

        [Browsable(false)]
        public object DataSource
        {
            get { return this.grdCoupons.DataSource; }
            set
            {
                // The grid must have been found by AttachChildControls before the value can be
                // stored on it.
                EnsureChildControls();
                this.grdCoupons.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            // The source already sits on the grid, so this assignment leaves it unchanged before
            // binding.
            this.grdCoupons.DataSource = this.DataSource;
            this.grdCoupons.DataBind();
        }
    }
}
