/*
 * Fills a packing slip for one order, given by the OrderId query-string value. On the first
 * request only, AttachChildControls fetches the order and writes its id, date, recipient, address
 * and remark. It adds the buyer's username and cell phone from the member record found by the
 * order's UserId, then binds the line items and gifts.
 */
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Management;
using System.Web.UI;
using System.Web.UI.WebControls;
using LitJson;

namespace Lanvoza.Web.Management
{
    public class PrintPackingOrder : AdminTemplatedWebControl
    {
        private Literal litOrderId;

        private FormatedTimeLabel litDateTime;

        /// <summary>
        /// Buyer fields come from the member record. litUsername through litRemark hold the
        /// recipient data taken from the order.
        /// </summary>
        private Literal litPurchaserUsername;
        private Literal litPurchaserPhone;
        private Literal litUsername;
        private Literal litZipcode;
        private Literal litTellphone;
        private Literal litPhone;
        private Literal litRegion;
        private Literal litAddress;
        private Literal litRemark;
        private DataList dlOrderItems;
        private GridView grdOrderGift;

        protected override void AttachChildControls()
        {
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");
            this.litPurchaserUsername = (Literal)this.FindControl("litPurchaserUsername");
            this.litPurchaserPhone = (Literal)this.FindControl("litPurchaserPhone");
            this.litUsername = (Literal)this.FindControl("litUsername");
            this.litZipcode = (Literal)this.FindControl("litZipcode");
            this.litTellphone = (Literal)this.FindControl("litTellphone");
            this.litPhone = (Literal)this.FindControl("litPhone");
            this.litRegion = (Literal)this.FindControl("litRegion");
            this.litAddress = (Literal)this.FindControl("litAddress");
            this.litRemark = (Literal)this.FindControl("litRemark");
            this.dlOrderItems = (DataList)this.FindControl("dlOrderItems");
            this.grdOrderGift = (GridView)this.FindControl("grdOrderGift");
            if (!Page.IsPostBack)
            {
                // Everything below reads from this one order object, fetched once per first load.
                OrderInfo order = Orders.GetOrderInfo(Page.Request.QueryString["OrderId"]);

                this.litOrderId.Text = order.OrderId;
                this.litDateTime.Time = order.OrderDate;
                this.litUsername.Text = order.ShipTo;
                this.litZipcode.Text = order.ZipCode;
                this.litTellphone.Text = order.TelPhone;
                this.litPhone.Text = order.CellPhone;
                this.litRegion.Text = order.ShippingRegion;
                this.litAddress.Text = order.Address;
                // The remark is assigned even when empty, which replaces any template text.
                this.litRemark.Text = order.Remark;
                // A separate lookup is needed because the order carries only the buyer's UserId.
                User member = Users.GetUser(order.UserId,false);
                litPurchaserUsername.Text = member.Username;
                litPurchaserPhone.Text = member.CellPhone;
                this.dlOrderItems.DataSource = order.LineItems;
                this.dlOrderItems.DataBind();

                this.grdOrderGift.DataSource = order.Gifts;
                this.grdOrderGift.DataBind();
            }
        }
    }
}
