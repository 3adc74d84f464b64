/*
 * Hosts a GridView of coupons loaded from a skin file under Tags/Common_Voucher. The control ID is
 * pinned to TagID, because the ID setter drops any assignment. Page code sets DataSource and then
 * calls DataBind. Both the DataSource setter and DataBind call EnsureChildControls first, so
 * grdCoupons has been found before it is touched. DataSource keeps no value of its own; it reads
 * and writes the grid's property.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Voucher_VoucherList : TemplatedWebControl
    {
        public const string TagID = "grd_Common_Voucher_VoucherList";

        GridView grdCoupons;

        public Common_Voucher_VoucherList()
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
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_Voucher/Skin-Common_Voucher_VoucherList.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdCoupons = (GridView)FindControl("grdCoupons");
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                // The getter does not call EnsureChildControls, so it relies on the setter or
                // DataBind having run first.
                return grdCoupons.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                grdCoupons.DataSource = value;
            }
        }

        public override void DataBind()
        {
            this.EnsureChildControls();
            grdCoupons.DataSource = DataSource;
            grdCoupons.DataBind();
        }
    }
}
