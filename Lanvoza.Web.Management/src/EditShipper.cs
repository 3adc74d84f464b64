/*
 * Edits one shipper record, identified by ShipperId in the query string. On first load the form is
 * filled from Sales.GetShipper, decoding the fields that are stored HTML-encoded. Save builds a
 * new ShippersInfo carrying the same id from the form and HTML-encodes the free-text fields. It
 * then requires a region and at least one phone number before calling Sales.UpdateShipper.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using ASPNET.WebControls;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class EditShipper : AdminTemplatedWebControl
    {
        private IButton btnEditShipper;
        private RegionSelector ddlReggion;
        private YesNoRadioButtonList chkIsDefault;
        private int shipperId;
        private TextBox txtAddress;
        private TextBox txtCellPhone;
        private TextBox txtRemark;
        private TextBox txtShipperName;
        private TextBox txtShipperTag;
        private TextBox txtTelPhone;
        private TextBox txtZipcode;

        protected override void AttachChildControls()
        {
            this.txtShipperTag = (TextBox)this.FindControl("txtShipperTag");
            this.txtShipperName = (TextBox)this.FindControl("txtShipperName");
            this.ddlReggion = (RegionSelector)this.FindControl("ddlReggion");
            this.txtAddress = (TextBox)this.FindControl("txtAddress");
            this.txtCellPhone = (TextBox)this.FindControl("txtCellPhone");
            this.txtTelPhone = (TextBox)this.FindControl("txtTelPhone");
            this.txtZipcode = (TextBox)this.FindControl("txtZipcode");
            this.chkIsDefault = (YesNoRadioButtonList)this.FindControl("chkIsDefault");
            this.txtRemark = (TextBox)this.FindControl("txtRemark");
            this.btnEditShipper = ButtonManager.Create(this.FindControl("btnEditShipper"));
            this.btnEditShipper.Click += new EventHandler(this.btnEditShipper_Click);
            // A missing or non-integer id redirects, and Response.Redirect ends the response here.
            if (!int.TryParse(base.Page.Request.QueryString["ShipperId"], out this.shipperId))
            {
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            if (!base.Page.IsPostBack)
            {
                ShippersInfo shipper = Sales.GetShipper(this.shipperId);
                // An unknown id also redirects, so the dereferences below are never reached with a
                // null shipper.
                if (null == shipper)
                {
                    base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
                }
                this.txtShipperTag.Text = Globals.HtmlDecode(shipper.ShipperTag);
                this.txtShipperName.Text = Globals.HtmlDecode(shipper.ShipperName);
                this.ddlReggion.SetSelectedRegionId(new int?(shipper.RegionId));
                this.txtAddress.Text = Globals.HtmlDecode(shipper.Address);
                // Phone numbers and the zip code are saved without HTML-encoding, so they are
                // shown without decoding.
                this.txtCellPhone.Text = shipper.CellPhone;
                this.txtTelPhone.Text = shipper.TelPhone;
                this.txtZipcode.Text = shipper.Zipcode;
                this.txtRemark.Text = Globals.HtmlDecode(shipper.Remark);
            }
        }

        /// <summary>
        /// Builds the whole record before validating it. Validation only decides whether that
        /// record is sent to UpdateShipper.
        /// </summary>
        private void btnEditShipper_Click(object sender, EventArgs e)
        {
            int? regionId;
            ShippersInfo shipper = new ShippersInfo();
            shipper.ShipperId = this.shipperId;
            shipper.ShipperTag = Globals.HtmlEncode(this.txtShipperTag.Text.Trim());
            shipper.ShipperName = Globals.HtmlEncode(this.txtShipperName.Text.Trim());
            regionId = this.ddlReggion.GetSelectedRegionId();
            // With no region chosen, RegionId keeps its default value, but the check below stops
            // the save in that case.
            if (regionId.HasValue)
            {
                shipper.RegionId = this.ddlReggion.GetSelectedRegionId().Value;
            }
            shipper.Address = Globals.HtmlEncode(this.txtAddress.Text.Trim());
            shipper.CellPhone = this.txtCellPhone.Text.Trim();
            shipper.TelPhone = this.txtTelPhone.Text.Trim();
            shipper.Zipcode = this.txtZipcode.Text.Trim();
            shipper.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
            if (!this.ddlReggion.GetSelectedRegionId().HasValue)
            {
                this.ShowMsg("请选择地区", false);
            }
            else if (string.IsNullOrEmpty(shipper.CellPhone) && string.IsNullOrEmpty(shipper.TelPhone))
            {
                this.ShowMsg("手机号码和电话号码必填其一", false);
            }
            else if (Sales.UpdateShipper(shipper))
            {
                this.ShowMsg("成功修改了一个发货信息", true);
            }
            else
            {
                this.ShowMsg("修改发货信息失败", false);
            }
        }
    }
}
