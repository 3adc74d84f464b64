/*
 * Drives an admin page that shows a temporary order, named by the orderId query value, so it can
 * be confirmed. The page shows the order's line items, payment charge, points, promotional
 * savings, coupon and gifts. No order is kept in a field: every handler reads it again with
 * Order.GetOrderInfo, changes it through OrderProcessor, and calls BindData to redraw from the
 * stored state. AttachChildControls has to run first, because it fills the control fields from the
 * skin and wires the events. Confirming runs a stock check, then submits the order and moves on to
 * the order list.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
namespace Lanvoza.Backstage.Controls
{
    public class ConfirmCardOrder : AdminFramedTemplatedWebControl
    {


        /// <summary>
        /// Each control field stays null until AttachChildControls looks it up in the skin by id.
        /// </summary>
        private GridView grdShopProduct;
        private Literal lblProductTotalPrice;
        private Literal lblOrderTotalPrice;
        private Literal litPayPrice;
        private Literal lblPaymentName;
        private Literal litPoints;

        private GridView grdGifts;
        private Literal litFeeName;
        private Literal litFeeFreeValue;
        private Literal litDiscountName;
        private Literal lblDiscountValue;

        private Literal litPresentName;
        private Literal litPresentCount;
        private GridView grdPromoteSalesGift;
        private Literal litGiftNull;
        private Literal litSelectGift;

        private IButton btnSetOrder;
        private IButton btnReturn;


        private TextBox txtCoupon;
        private IButton btnCoupon;

        private Literal litConoupName;
        private Literal litConoupValue;


        protected override void OnInit(EventArgs e)
        {
            // Only a null SkinName falls back to the default skin path; any other value, even an
            // empty one, is used as the skin file name.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Sales/Skin-ConfirmCardOrder.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // A missing id leaves its field null, and a control of another type makes the cast
            // throw.
            this.grdShopProduct = (GridView)this.FindControl("grdShopProduct");
            this.lblProductTotalPrice = (Literal)this.FindControl("lblProductTotalPrice");
            this.litPayPrice = (Literal)this.FindControl("litPayPrice");
            this.lblPaymentName = (Literal)this.FindControl("lblPaymentName");
            this.lblOrderTotalPrice = (Literal)this.FindControl("lblOrderTotalPrice");
            this.litPoints = (Literal)this.FindControl("litPoints");

            this.litPresentName = (Literal)this.FindControl("litPresentName");
            this.litPresentCount = (Literal)this.FindControl("litPresentCount");
            this.grdPromoteSalesGift = (GridView)this.FindControl("grdPromoteSalesGift");
            this.litGiftNull = (Literal)this.FindControl("litGiftNull");
            this.litSelectGift = (Literal)this.FindControl("litSelectGift");

            this.grdGifts = (GridView)this.FindControl("grdGifts");
            this.litFeeName = (Literal)this.FindControl("litFeeName");
            this.litFeeFreeValue = (Literal)this.FindControl("litFeeFreeValue");
            this.litDiscountName = (Literal)this.FindControl("litDiscountName");
            this.lblDiscountValue = (Literal)this.FindControl("lblDiscountValue");


            this.btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
            this.btnSetOrder = ButtonManager.Create(this.FindControl("btnSetOrder"));

            this.txtCoupon = (TextBox)this.FindControl("txtCoupon");
            this.btnCoupon = ButtonManager.Create(this.FindControl("btnCoupon"));


            this.litConoupName = (Literal)this.FindControl("litConoupName");
            this.litConoupValue = (Literal)this.FindControl("litConoupValue");

            // Handlers are attached on every request, postbacks included, because a postback event
            // reaches only a handler wired during that request.
            this.btnSetOrder.Click += new EventHandler(this.btnSetOrder_Click);
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            this.btnCoupon.Click += new EventHandler(this.btnCoupon_Click);
            this.grdPromoteSalesGift.RowCommand += new GridViewCommandEventHandler(this.grdPromoteSalesGift_RowCommand);
            this.grdGifts.RowDeleting += new GridViewDeleteEventHandler(this.grdGifts_RowDeleting);

            // Binding happens only on the first load. On a postback, each handler rebinds after
            // its own change, so binding here as well would show the state from before the change.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Goes back to the card payment step and passes the same orderId on unchanged.
            Page.Response.Redirect(string.Format("SetOrderCardPayment.aspx?orderId={0}", Page.Request.QueryString["orderId"]));
        }

        private void btnCoupon_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is ignored and the order is not touched.
            if (string.IsNullOrEmpty(this.txtCoupon.Text.Trim()))
            {
                return;
            }

            // The code is trimmed again before use, so " ABC " is applied as "ABC". BindData then
            // refreshes the coupon labels and the total.
            OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
            OrderProcessor.UseCoupon(order, txtCoupon.Text.Trim());
            BindData();
        }

        private void grdGifts_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is read as the gift id, and the direct cast needs that key to be
            // a boxed int.
            int giftId = (int)grdGifts.DataKeys[e.RowIndex].Value;
            OrderProcessor.RemoveGift(Page.Request.QueryString["orderId"], giftId);

            BindData();
        }

        private void grdPromoteSalesGift_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                int giftId = Convert.ToInt32(e.CommandArgument);
                OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
                // The promotion is found from GetAmount, as in BindPresent, so the limit checked
                // here is the one the page shows.
                PresentInfo presentInfo = order == null ? null : PromoteProcessor.GetPresentGifts(order.GetAmount());
                // If there is no promotion, or the gift count has reached the limit, nothing is
                // added and the page only rebinds. For example, with PresentCount 2 and two gifts
                // already in the order, a third Select is refused.
                if (presentInfo == null || order.Gifts.Count >= presentInfo.PresentCount)
                {
                    BindData();
                    return;
                }
                // A gift already in the order is not added a second time, and in that case the
                // page is not rebound.
                if (CheckGiftInOrder(giftId))
                {

                    // The catalog record is copied into a new order gift, and its sale price
                    // becomes the adjusted price.
                    GiftInfo gift = ProductCatalog.GetGiftDetails(giftId);
                    OrderGiftInfo orderGift = new OrderGiftInfo();
                    orderGift.GiftId = gift.GiftId;
                    orderGift.GiftName = gift.Name;
                    orderGift.CostPrice = gift.CostPrice;
                    orderGift.AdjustedPrice = gift.SalePrice;
                    orderGift.Weight = gift.Weight;

                    OrderProcessor.AddGift(Page.Request.QueryString["orderId"], orderGift);
                    BindData();
                }
            }
        }

        /// <summary>
        /// Reads the stored order again. Returns false when any of its gifts has this giftId and
        /// true otherwise; an order with no gifts returns true at once.
        /// </summary>
        private bool CheckGiftInOrder(int giftId)
        {
            OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"].ToString());
            IList<OrderGiftInfo> gifts = order.Gifts;
            if (gifts.Count == 0)
            {
                return true;
            }
            bool checkResult = true;
            for (int i = 0; i < gifts.Count; i++)
            {
                if (giftId == gifts[i].GiftId)
                {
                    checkResult = false;
                    break;
                }
            }

            return checkResult;
        }

        private void btnSetOrder_Click(object sender, EventArgs e)
        {
            OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
            if (order != null)
            {
                // Each short line item gets one message, "[description] can be bought at most N",
                // where N comes from OutStockQuantity. All the messages are shown together and
                // nothing is submitted.
                IList<LineItemInfo> items = OrderProcessor.CheckOrderStock(order);
                if (items.Count > 0)
                {
                    StringBuilder strmsg = new StringBuilder();
                    for (int i = 0; i < items.Count; i++)
                    {
                        strmsg.Append(Formatter.FormatErrorMessage(string.Format("[{0}]最多只能购买{1}件", items[i].ItemDescription, items[i].OutStockQuantity)));
                    }
                    this.ShowMessage(strmsg.ToString(), false);
                    return;
                }

                // On success the admin goes to the order list. On failure, an error saying the
                // temporary order could not become a formal one is shown.
                if (OrderProcessor.SubmitOrder(order))
                {
                    Page.Response.Redirect("ManageOrder.aspx");
                }
                else
                {
                    this.ShowMsg("临时订单转换成正式订单错误", false);

                }
            }
        }

        /// <summary>
        /// Writes the stored order into the labels and grids. If the order is missing, the page is
        /// left as it is.
        /// </summary>
        private void BindData()
        {
            OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
            if (order == null)
            {
                return;
            }

            // An order that is no longer temporary is not shown for confirmation.
            // Response.Redirect with only a URL ends the response, so the binding below does not
            // run.
            if (!order.IsTemporary)
            {
                Page.Response.Redirect("ManageOrder.aspx");
            }

            grdShopProduct.DataSource = order.LineItems;
            grdShopProduct.DataBind();
            lblProductTotalPrice.Text = Formatter.FormatMoneyForAdmin(order.Amount);
            litPayPrice.Text = Formatter.FormatMoneyForAdmin(order.AdjustedPayCharge);
            lblPaymentName.Text = order.PaymentType;
            litPoints.Text = order.TotalPoints.ToString();

            // The activity saving is the sum of the charges that the activity waives. With freight
            // 10, pay charge 2 and options 5, and with EightFree and OrderOptionFree set, it shows
            // -15. With no activity name, both labels are left untouched.
            if (!string.IsNullOrEmpty(order.ActivityName))
            {
                litFeeName.Text = order.ActivityName;
                decimal effValue = 0;
                if (order.EightFree)
                {
                    effValue += order.AdjustedFreight;
                }
                if (order.ProcedureFeeFree)
                {
                    effValue += order.AdjustedPayCharge;
                }
                if (order.OrderOptionFree)
                {
                    effValue += order.OptionPrice;
                }
                litFeeFreeValue.Text = "-" + Formatter.FormatMoneyForAdmin(effValue);
            }
            if (!string.IsNullOrEmpty(order.DiscountName))
            {
                litDiscountName.Text = order.DiscountName;
                // A Value discount shows DiscountValue as it is. A Scale discount treats
                // DiscountValue as tenths of the amount paid: amount 200 with value 8 shows -(200
                // - 0.8 × 200) = -40.
                switch (order.DiscountValueType)
                {
                    case DiscountValueType.Value:
                        lblDiscountValue.Text = "-" + Formatter.FormatMoneyForAdmin(order.DiscountValue);
                        break;
                    case DiscountValueType.Scale:
                        decimal oldAmounts = order.GetAmount();
                        lblDiscountValue.Text = "-" + Formatter.FormatMoneyForAdmin(oldAmounts - (order.DiscountValue / 10) * oldAmounts);
                        break;
                }
            }

            // BindPresent decides whether the gift choice grid is offered, and BindSelectGifts
            // shows the chosen gifts with their caption.
            BindPresent(order);
            BindSelectGifts(order);
            grdGifts.DataSource = order.Gifts;
            grdGifts.DataBind();
            // The coupon labels are emptied when there is no coupon, so they do not keep text from
            // an earlier binding.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                litConoupName.Text = order.CouponName;
                litConoupValue.Text = "-" + Formatter.FormatMoneyForAdmin(order.CouponValue);
            }
            else
            {
                litConoupName.Text = string.Empty;
                litConoupValue.Text = string.Empty;
            }
            lblOrderTotalPrice.Text = Formatter.FormatMoneyForAdmin(order.GetTotal());
        }

        /// <summary>
        /// The "selected gifts" caption appears only when the bound grid has at least one row.
        /// </summary>
        private void BindSelectGifts(OrderInfo order)
        {
            grdGifts.DataSource = order.Gifts;
            grdGifts.DataBind();
            if (grdGifts.Rows.Count > 0)
            {
                litSelectGift.Text = "选择的礼品";
            }
            else
            {
                litSelectGift.Text = string.Empty;
            }


        }

        /// <summary>
        /// The promotion is looked up by the order's GetAmount. With no matching promotion, neither
        /// the labels nor the choice grid are changed.
        /// </summary>
        private void BindPresent(OrderInfo order)
        {
            PresentInfo presentInfo = PromoteProcessor.GetPresentGifts(order.GetAmount());
            if (presentInfo == null)
                return;


            // The choice grid is bound only while the order holds fewer gifts than the promotion
            // allows. Otherwise the grid is emptied and the labels are not touched.
            if (order.Gifts.Count < presentInfo.PresentCount)
            {
                litPresentName.Text = presentInfo.Name;
                litPresentCount.Text = string.Format("（任选{0}件）", presentInfo.PresentCount);
                grdPromoteSalesGift.DataSource = presentInfo.Gifts;
                grdPromoteSalesGift.DataBind();

            }
            else
            {
                grdPromoteSalesGift.DataSource = null;
                grdPromoteSalesGift.DataBind();
            }
        }

    }
}
