/*
 * Shows the shopper's temporary order as an editable cart: it loads a skin, binds the order named
 * by the orderId query value to a grid, and shows its total. Row commands change a line's quantity
 * or remove the line, and then rebind. The clear button deletes the order, and checkout first
 * checks stock and then redirects. Every handler reloads the order and acts only if
 * IsCurrentUserCart accepts it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 购物车编辑控件
    /// </summary>
    public class EditShoppingCart : TemplatedWebControl
    {
        private Common_ShoppingCart_ProductList grdShoppingCart;
        private FormatedMoneyLabel lblTotalMoney;
        private Panel pnlCart;
        private Literal litNoProduct;
        private IButton btnClearCart;
        private IButton btnCheckout;

        /// <summary>
        /// Read from the query string on each request and shared by every handler; it may be null.
        /// </summary>
        private string orderId;
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnInit(EventArgs e)
        {
            // With no skin name set, the default shop skin is used.
            if (SkinName == null)
            {
                ExternalSkinFileName = "Shop/Skin-EditShoppingCart.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);            
        }
        #endregion

        /// <summary>
        /// Only the clear button may be absent from the skin; the grid and checkout button are used
        /// without null checks.
        /// </summary>
        protected override void AttachChildControls()
        {
            orderId = Page.Request.QueryString["orderId"];
            grdShoppingCart = (Common_ShoppingCart_ProductList)FindControl("grd_Common_ShoppingCart_ProductList");
            lblTotalMoney = (FormatedMoneyLabel)FindControl("lblTotalMoney");
            pnlCart = (Panel)FindControl("pnlCart");
            litNoProduct = (Literal)FindControl("litNoProduct");
            btnClearCart = ButtonManager.Create(FindControl("btn_Private_ShoppingCart_ClearButton"));
            btnCheckout = ButtonManager.Create(FindControl("btn_Private_ShoppingCart_Check_Out"));


           grdShoppingCart.RowDataBound += new Common_ShoppingCart_ProductList.DataBindEventHandler(grdShoppingCart_RowDataBound);
            grdShoppingCart.RowCommand += new Common_ShoppingCart_ProductList.CommandEventHandler(grdShoppingCart_RowCommand);
            btnCheckout.Click += new EventHandler(btnCheckout_Click);
            if (btnClearCart != null)
                btnClearCart.Click += new EventHandler(btnClearCart_Click);
            // Binding happens only on the first request; on postbacks the handlers rebind after
            // they change the order.
            if (!Page.IsPostBack)
            {
                LoadOrderData();
            }
        }


       

        private void grdShoppingCart_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
            // Each row's option control, if present, is bound to that row's LookupListItems.
            Private_ShoppingCart_Option dropdownFreight = (Private_ShoppingCart_Option)e.Row.FindControl("grd_Private_ShoppingCart_Option");
            if (dropdownFreight != null)
            {
                dropdownFreight.DataSource = DataBinder.Eval(e.Row.DataItem, "LookupListItems");
                dropdownFreight.DataBind();
            }
        }

        private void grdShoppingCart_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (!IsCurrentUserCart(Order.GetOrderInfo(orderId)))
                return;

            // The row is found from the naming container of the control that raised the command,
            // and its data key must be a long SKU id.
            int index = ((GridViewRow)(e.CommandSource as Control).NamingContainer).RowIndex;
            long skuId = (long)grdShoppingCart.DataKeys[index].Value;
            if (e.CommandName == "btn_Private_ShoppingCart_UpdateNum")
            {

                int quantity = Globals.SafeInt(((TextBox)grdShoppingCart.Rows[index].FindControl("txt_Private_ShoppingCart_BuyNum")).Text, 0);

                //修改数量
                PlaceOrderProcessor.UpdateLineItemQuantity(orderId, skuId, quantity);
                // Rebinding after the change recalculates promotions and the total.
                LoadOrderData();
            }
            if (e.CommandName == "btn_Private_ShoppingCart_Delete")
            {
                //删除商品
                PlaceOrderProcessor.RemoveLineItem(orderId, skuId);
                LoadOrderData();
            }
        }




        private void btnCheckout_Click(object sender, EventArgs e)
        {
            OrderInfo orderInfo = Order.GetOrderInfo(orderId);

            if (!IsCurrentUserCart(orderInfo))
                return;

            //判断订单是否有效
            IList<LineItemInfo> lineItems = PlaceOrderProcessor.CheckOrderStock(orderInfo);

            // Each returned line exceeds stock; for two such lines, two formatted "at most N
            // items" messages are joined into one message, and checkout stops.
            if (lineItems.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < lineItems.Count; i++)
                {
                    sb.Append(Formatter.FormatErrorMessage(string.Format("[{0}]最多只能购买{1}件", lineItems[i].ItemDescription, lineItems[i].OutStockQuantity)));
                }
                ShowMessage(sb.ToString(), false);
                return;
            }            

            // Store orders go on to pick a shipping address; all other types go straight to
            // payment.
            if (orderInfo.OrderType == OrderType.OnStore)
            {
                //跳转收货地址选择页面
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderInfo.OrderId }));
            }
            else
            {
                //转向支付页面
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("cardOrderPayment", new object[] { orderInfo.OrderId }));
            }
            
        }

        private void btnClearCart_Click(object sender, EventArgs e)
        {
            if (IsCurrentUserCart(Order.GetOrderInfo(orderId)))
                Order.DeleteOrder(orderId);
            // The redirect runs even when the cart is not the user's, so nothing is deleted but
            // the page still returns to the cart.
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"), true);
        }

        internal static bool IsCurrentUserCart(OrderInfo orderInfo)
        {
            // A missing order, a non-temporary order or another user's order all return false, so
            // handlers never change placed or foreign orders.
            return orderInfo != null && orderInfo.IsTemporary && orderInfo.UserId == HiContext.Current.User.UserId;
        }

        #region Data Load

        /// <summary>
        /// 载入订单数据
        /// </summary>
        private void LoadOrderData()
        {
            // If the order is not the user's, the method returns before any binding, and the grid
            // and total stay unbound.
            OrderInfo orderInfo = Order.GetOrderInfo(orderId);

            //防止购物车丢失
            if (!IsCurrentUserCart(orderInfo))
                return;

            //重新进行促销计算
            PromoteProcessor.ProcessOrder(orderInfo);            
            
            grdShoppingCart.DataSource = orderInfo.LineItems;
            grdShoppingCart.DataBind();

            lblTotalMoney.Money = orderInfo.GetTotal();
        }
        #endregion
    }
}
