/*
 * Renders the shopping-cart page and handles its actions. When the page is opened with a productId
 * query value, OnInit adds that product to the cart with its default options and redirects back to
 * the bare cart URL. AttachChildControls finds the skin's controls and wires their events, and
 * binds the cart on first load only. Grid row commands and the clear button change the cart
 * through ShoppingCartProcessor; row commands then rebind. Checkout turns the cart into a
 * temporary order, checks stock, and redirects to the payment or address step for the new order
 * id.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 购物车组件
    /// </summary>
    public class ShoppingCart : TemplatedWebControl
    {
        private Common_ShoppingCart_ProductList grdShoppingCart;
        private FormatedMoneyLabel lblTotalMoney;
        private Panel pnlCart;
        private Literal litNoProduct;
        private Common_ShoppingCart_DiscountName litDiscountName;
        private Common_ShoppingCart_DiscountPirce litDiscountPrice;
        IButton btnClearCart;
        IButton btnCheckout;
        IButton btnShopping;
        protected override void OnInit(EventArgs e)
        {
            // Any non-empty productId in the query string counts as an add-to-cart request,
            // handled before the skin is chosen.
            if (!string.IsNullOrEmpty(Page.Request.QueryString["productId"]))
            {
                

                // The -1 fallback is rejected by the positive check below, so a bad id adds
                // nothing but still redirects.
                int productId = Globals.SafeInt(Page.Request.QueryString["productId"],-1);
                if (productId > 0)
                {

                    ShoppingCartItemInfo cartItem = ShoppingCartHelper.GetCartItem(productId);
                    if (cartItem != null)
                    {
                        //先清空属性集合，再设置默认属性
                        cartItem.Options.Clear();
                        Dictionary<int, ProductLookupListInfo> options = ProductCatalog.GetProductOptions(productId);
                        if (options != null && options.Count > 0)
                        {

                            foreach (ProductLookupListInfo lookupList in options.Values)
                            {

                                if (lookupList.IsDefault)
                                {
                                    // Each default lookup value is turned into a cart option for
                                    // this product; a null result leaves that option off the line.
                                    ShoppingCartItemOptionInfo itemOption = ShoppingCartHelper.GetCartOption(productId, lookupList.CLListId, lookupList.CLLItemId);
                                    if (itemOption != null)
                                    {
                                        cartItem.Options.Add(itemOption);
                                    }
                                }

                            }
                        }
                        // The line is always added with a quantity of one, whatever quantity the
                        // item carried before.
                        cartItem.Quantity = 1;
                        ShoppingCartProcessor.AddLineItem(cartItem);


                    }
                }
                // Redirecting to the cart URL without productId means a page refresh does not add
                // the product again; Response.Redirect also ends the response, so the skin setup
                // below is skipped on this request.
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingcart"));
            }

            // With no SkinName set, the default cart skin file is loaded.
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Skin-ShoppingCart.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdShoppingCart = ((Common_ShoppingCart_ProductList)(this.FindControl("grd_Common_ShoppingCart_ProductList")));
            this.lblTotalMoney = (FormatedMoneyLabel)this.FindControl("lblTotalMoney");
            this.pnlCart = (Panel)this.FindControl("pnlCart");
            this.litNoProduct = (Literal)this.FindControl("litNoProduct");
            litDiscountName = ((Common_ShoppingCart_DiscountName)(this.FindControl("lit_Common_ShoppingCart_DiscountName")));
            litDiscountPrice = ((Common_ShoppingCart_DiscountPirce)(this.FindControl("lit_Common_ShoppingCart_DiscountPirce")));
            this.btnClearCart = ButtonManager.Create(FindControl("btn_Private_ShoppingCart_ClearButton"));
            this.btnShopping = ButtonManager.Create(FindControl("btn_Private_ShoppingCart_ContinueButton"));
            this.btnCheckout = ButtonManager.Create(FindControl("btn_Private_ShoppingCart_Check_Out"));
            // The grid and the checkout button get handlers without a null check, so the skin must
            // contain both; the clear and continue buttons are optional.
            this.grdShoppingCart.RowDataBound += new Common_ShoppingCart_ProductList.DataBindEventHandler(grdShoppingCart_RowDataBound);
            this.grdShoppingCart.RowCommand += new Common_ShoppingCart_ProductList.CommandEventHandler(grdShoppingCart_RowCommand);
            this.btnCheckout.Click += new EventHandler(btnCheckout_Click);
            
            if (this.btnClearCart != null)
            {

                this.btnClearCart.Click += new EventHandler(btnClearCart_Click);
            }
            if (this.btnShopping != null)
            {
                this.btnShopping.Click += new EventHandler(btnShopping_Click);
            }
            
            
            // Only the first load binds here; postbacks rebind inside the row command handlers
            // after changing the cart.
            if (!this.Page.IsPostBack)
            {

                BindCart();
            }
        }

        void grdShoppingCart_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Each row's nested option list is bound to that line item's Options collection.
            Private_ShoppingCart_Option optionList = (Private_ShoppingCart_Option)e.Row.FindControl("grd_Private_ShoppingCart_Option");
            if (optionList != null)
            {
                optionList.DataSource = DataBinder.Eval(e.Row.DataItem, "Options");
                optionList.DataBind();
            }
        }

        void grdShoppingCart_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row is found through the naming container of the control that raised the
            // command.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            // The grid's data key must hold a long SKU id, or this cast fails.
            long skuId = (long)this.grdShoppingCart.DataKeys[rowIndex].Value;
            if (e.CommandName == "btn_Private_ShoppingCart_UpdateNum")
            {

                // Text that is not a number is passed on as a quantity of 0.
                int quantity = Globals.SafeInt(((TextBox)this.grdShoppingCart.Rows[rowIndex].FindControl("txt_Private_ShoppingCart_BuyNum")).Text, 0);
                ShoppingCartProcessor.UpdateLineItemQuantity(skuId, quantity);
                BindCart();
            }

            if (e.CommandName == "btn_Private_ShoppingCart_Delete")
            {

                ShoppingCartProcessor.RemoveLineItem(skuId);
                BindCart();
            }
        }

        void btnShopping_Click(object sender, EventArgs e)
        {
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("home"));
        }

        void btnCheckout_Click(object sender, EventArgs e)
        {
            // The whole current cart is converted; a null order shows the change-error message and
            // stops.
            OrderInfo tempOrder = PlaceOrderProcessor.ConvertShoppingCartToOrder(ShoppingCartProcessor.GetShoppingCart());
            if (tempOrder == null)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_ErrorMessage_Chanage"), false);
                return;
            }
            // Every line whose stock is short is listed, naming the item and OutStockQuantity as
            // the most that can be bought, and no order is created.
            IList<LineItemInfo> outStock = PlaceOrderProcessor.CheckOrderStock(tempOrder);
            if (outStock.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < outStock.Count; i++)
                {
                    sb.Append(Formatter.FormatErrorMessage(string.Format("[{0}]最多只能购买{1}件", outStock[i].ItemDescription, outStock[i].OutStockQuantity)));
                }
                ShowMessage(sb.ToString(), false);
                return;
            }
            // An empty id means the temporary order was not stored, so no redirect happens.
            string orderID = PlaceOrderProcessor.CreateTemporaryOrder(tempOrder);
            if (string.IsNullOrEmpty(orderID))
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_ErrorMessage_Cread"), false);
                return;
            }


            // Recharge orders go to the shipping-address step and all other order types go
            // straight to card payment, both with the new order id.
            if (tempOrder.OrderType == OrderType.Recharge)
            {
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shippingAddress", new object[] { orderID }));
            }
            else
            {
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("cardOrderPayment", new object[] { orderID }));
            }
        }

        void btnClearCart_Click(object sender, EventArgs e)
        {
            ShoppingCartProcessor.ClearShoppingCart();
            // Redirecting back to the cart after clearing rebuilds the page in its empty state.
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"), true);
        }

        private void BindCart()
        {

            ShoppingCartInfo cart = ShoppingCartProcessor.GetShoppingCart();
            // A missing cart and a cart with zero quantity are treated the same: the panel is
            // hidden, the empty message shown and the discount labels cleared.
            if (cart == null || cart.Quantity == 0)
            {
                this.pnlCart.Visible = false;
                this.litNoProduct.Visible = true;
                litNoProduct.Text = (string)HttpContext.GetGlobalResourceObject("ShoppingCart", "IDS_FormField_CartNull");
                if (litDiscountName != null)
                {
                    litDiscountName.Text = string.Empty;
                }
                if (litDiscountPrice != null)
                {
                    litDiscountPrice.Text = string.Empty;
                }

            }
            else
            {
                // Promotions are applied before the grid, total and discount fields are read, so
                // all of them reflect the applied discount.
                PromoteProcessor.ProcessShoppingCart(cart);
                this.pnlCart.Visible = true;
                this.litNoProduct.Visible = false;
                this.grdShoppingCart.DataSource = cart.LineItems;
                this.grdShoppingCart.DataBind();
                this.lblTotalMoney.Money = cart.GetTotal();
                if (!string.IsNullOrEmpty(cart.DiscountName))
                {
                    if (litDiscountName != null)
                    {
                        litDiscountName.Text = cart.DiscountName;
                    }
                    if (this.litDiscountPrice != null)
                    {

                        switch (cart.DiscountValueType)
                        {
                            case DiscountValueType.Rate:
                                // The rate is read in tenths of the amount, and the shown saving
                                // is the amount minus that share of it; a DiscountValue of 10
                                // gives no reduction, and 0 shows the whole amount as the saving.
                                litDiscountPrice.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(cart.GetAmount() - cart.DiscountValue / 10 * cart.GetAmount()));
                                break;

                            case DiscountValueType.Money:
                                // A money discount is shown as the fixed DiscountValue, scaled to
                                // the currency.
                                litDiscountPrice.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(cart.DiscountValue));
                                break;
                        }
                    }
                }
                else
                {
                    // Without a discount name both labels are blanked, so text from an earlier
                    // bind does not remain.
                    if (litDiscountName != null)
                    {
                        litDiscountName.Text = string.Empty;
                    }
                    if (litDiscountPrice != null)
                    {
                        litDiscountPrice.Text = string.Empty;
                    }
                }

            }
        }
    }
}
