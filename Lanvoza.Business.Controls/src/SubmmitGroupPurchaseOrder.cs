/*
 * Shows the confirmation step for a group-buy order held as a temporary order, and lets its owner
 * submit it. On first load the order named by the orderId query string must exist, be temporary
 * and belong to the current user; otherwise the visitor is sent to the shopping cart. When the
 * check passes, the address, line items, shipping mode and total are rendered read-only.
 * Submitting repeats the same check, stores the buyer message as the remark, then submits the
 * order, pays for it, deletes its group purchase records and raises the order-paid event. After
 * that it redirects to the user's order list. All three edit buttons go back to the group purchase
 * address step.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class SubmmitGroupPurchaseOrder : UserTemplatedWebControl
    {
        private Lanvoza.Web.Controls.IButton btnCreateOrder;
        private Lanvoza.Web.Controls.IButton btnProStep;
        private GridView grdCartProduct;
        /// <summary>
        /// Captured when the control is constructed, so it refers to the context of the request
        /// that created this control.
        /// </summary>
        private HiContext hiContext = HiContext.Current;
        private Literal litAddress;
        private Literal litCartMoney;
        private Literal litCellPhone;
        private Literal litEmailAddress;
        private Literal litPoint;
        private Literal litShippingModeName;
        private Literal litShipTo;
        private Literal litTelPhone;
        private Literal litTotalMoney;
        private Literal litZipCode;
        private string orderId;
        private RegionsSelectWithDropDownList radlRegion;
        private Lanvoza.Web.Controls.IButton lkbEditMode;
        private Lanvoza.Web.Controls.IButton lkbtnEditAddress;
        private HtmlTable tblAddress;
        private HtmlTable tblShipping;
        private TextBox txtMessage;

        /// <summary>
        /// The cart subtotal uses GetAmount, while the grand total set on first load uses GetTotal.
        /// </summary>
        private void BindProductData(OrderInfo order)
        {
            this.grdCartProduct.DataSource = order.LineItems;
            this.grdCartProduct.DataBind();
            this.litCartMoney.Text = Formatter.FormatMoney(order.GetAmount());
            this.litPoint.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
        }

        protected override void AttachChildControls()
        {
            // Read on every request, postbacks included, because the click handlers need it.
            this.orderId = base.Page.Request.QueryString["orderId"];
            this.tblShipping = (HtmlTable) this.FindControl("tblShipping");
            this.tblAddress = (HtmlTable) this.FindControl("tblAddress");
            this.litShipTo = (Literal) this.FindControl("litShipTo");
            this.litAddress = (Literal) this.FindControl("litAddress");
            this.litZipCode = (Literal) this.FindControl("litZipCode");
            this.litEmailAddress = (Literal) this.FindControl("litEmailAddress");
            this.litCellPhone = (Literal) this.FindControl("litCellPhone");
            this.litTelPhone = (Literal) this.FindControl("litTelPhone");
            this.litShippingModeName = (Literal) this.FindControl("litShippingModeName");
            this.radlRegion = (RegionsSelectWithDropDownList) this.FindControl("radlRegion");
            this.lkbtnEditAddress = ButtonManager.Create(this.FindControl("lkbtnEditAddress"));
            this.lkbEditMode = ButtonManager.Create(this.FindControl("lkbEditMode"));
            this.btnProStep = ButtonManager.Create(this.FindControl("btnProStep"));
            this.btnCreateOrder = ButtonManager.Create(this.FindControl("btnCreateOrder"));
            this.grdCartProduct = (GridView) this.FindControl("grdCartProduct");
            this.litCartMoney = (Literal) this.FindControl("litCartMoney");
            this.litPoint = (Literal) this.FindControl("litPoint");
            this.litTotalMoney = (Literal) this.FindControl("litTotalMoney");
            this.txtMessage = (TextBox) this.FindControl("txtMessage");
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_PageTitle"), HiContext.Current.Context);
            // The two edit links are optional in the skin. btnProStep and btnCreateOrder are wired
            // without a null check, so the skin must provide them.
            if (this.lkbtnEditAddress != null)
            {
                this.lkbtnEditAddress.Click += new EventHandler(this.lkbtnEditAddress_Click);
            }
            if (this.lkbEditMode != null)
            {
                this.lkbEditMode.Click += new EventHandler(this.lkbEditMode_Click);
            }
            this.btnProStep.Click += new EventHandler(this.btnProStep_Click);
            this.btnCreateOrder.Click += new EventHandler(this.btnCreateOrder_Click);
            if (!base.Page.IsPostBack)
            {
                OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(this.orderId);
                // A missing order is tested first, so the property reads after it never run on
                // null. An order that is not temporary or belongs to another user also goes to the
                // cart.
                if ((orderInfo == null) || !orderInfo.IsTemporary || (orderInfo.UserId != this.hiContext.User.UserId))
                {
                    HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"));
                }
                else
                {
                    // Rendering runs only for an order that passed the check; the total shown is
                    // GetTotal formatted as money.
                    this.ShowShippingAddress(orderInfo);
                    this.BindProductData(orderInfo);
                    this.ShowShippingMode(orderInfo);
                    this.litTotalMoney.Text = Formatter.FormatMoney(orderInfo.GetTotal());
                }
            }
        }

        private void btnCreateOrder_Click(object sender, EventArgs e)
        {
            // The order is reloaded and the existence, temporary and owner checks are repeated,
            // because the first-load check does not run on postback.
            OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(this.orderId);
            if ((orderInfo != null) && orderInfo.IsTemporary && (orderInfo.UserId == this.hiContext.User.UserId))
            {
                // TrimEnd with an empty array trims trailing white space only, and the text is
                // HTML-encoded before it is stored as the remark.
                orderInfo.Remark = Globals.HtmlEncode(this.txtMessage.Text.TrimEnd(new char[0]));
                if (PlaceOrderProcessor.SubmitOrder(orderInfo))
                {
                    // These steps run only when SubmitOrder returns true: pay, delete the group
                    // purchase records, raise OrderPaid, then redirect. If SubmitOrder returns
                    // false, the user stays on the page with no message.
                    UserControlPanel.PayForOrder(orderInfo);
                    UserControlPanel.DeleteGroupPurchaseRecords(orderInfo);
                    HiEvents.OrderPaid(orderInfo.OrderId, orderInfo);
                    HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders"));
                }
            }
        }

        private void btnProStep_Click(object sender, EventArgs e)
        {
            // The three back and edit buttons all redirect to groupPurchaseAddress with the same
            // orderId.
            HttpResponse response = HiContext.Current.Context.Response;
            SiteUrlsData data = Globals.GetSiteUrls().UrlData;
            object[] values = new object[] { this.orderId };
            response.Redirect(data.FormatUrl("groupPurchaseAddress", values));
        }

        private void lkbEditMode_Click(object sender, EventArgs e)
        {
            HttpResponse response = HiContext.Current.Context.Response;
            SiteUrlsData data = Globals.GetSiteUrls().UrlData;
            object[] values = new object[] { this.orderId };
            response.Redirect(data.FormatUrl("groupPurchaseAddress", values));
        }

        private void lkbtnEditAddress_Click(object sender, EventArgs e)
        {
            HttpResponse response = HiContext.Current.Context.Response;
            SiteUrlsData data = Globals.GetSiteUrls().UrlData;
            object[] values = new object[] { this.orderId };
            response.Redirect(data.FormatUrl("groupPurchaseAddress", values));
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-SubmmitGroupPurchaseOrder.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void ShowShippingAddress(OrderInfo order)
        {
            // Only GroupBuy orders show the address table; any other type hides both the address
            // and shipping tables.
            if (order.OrderType == OrderType.GroupBuy)
            {
                this.tblAddress.Visible = true;
                this.litShipTo.Text = order.ShipTo;
                // The region control shows the order's region as read-only context next to the
                // address literals.
                this.radlRegion.SelectedRegionId = new int?(order.RegionId);
                this.litAddress.Text = order.Address;
                this.litZipCode.Text = order.ZipCode;
                this.litEmailAddress.Text = order.EmailAddress;
                this.litCellPhone.Text = order.CellPhone;
                this.litTelPhone.Text = order.TelPhone;
            }
            else
            {
                this.tblAddress.Visible = false;
                this.tblShipping.Visible = false;
            }
        }

        private void ShowShippingMode(OrderInfo order)
        {
            // The mode is looked up only to confirm it exists. The name shown comes from the
            // order's ModeName, and nothing is written when the lookup returns null.
            ShippingModeInfo shippingMode = Lanvoza.Common.Order.GetShippingMode(order.ShippingModeId, true);
            if (shippingMode != null)
            {
                this.litShippingModeName.Text = order.ModeName;
            }
        }
    }
}
