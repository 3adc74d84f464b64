/*
 * Shows the current user's group purchases in three lists by status: under way, succeeded and
 * failed. Checked items from the succeeded list can be turned into an order.
 * BindGroupPurchaseProducts hides each list that is null or empty, and the create-order button
 * appears only with the succeeded list. On click, the selected product ids and quantities become
 * cart items, then a cart, then a temporary order. The user is then redirected to the address page
 * for group-buy orders or to the order submit page otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Collections.Generic;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class MyGroupPurchase : UserTemplatedWebControl
	{
        private Common_MyGroupBuy_GroupBuyList1 rptInGroupPurchase;
        private Common_MyGroupBuy_GroupBuyList2 rptOKGroupPurchase;
        private Common_MyGroupBuy_GroupBuyList3 rptOverGroupPurchase;
        private HiddenField serverTimes;
        private Label lblSettingsName;
        private IButton btnCreateOrder;
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MyGroupPurchase.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
            this.rptInGroupPurchase = (Common_MyGroupBuy_GroupBuyList1)FindControl("list_Common_MyGroupBuy_GroupBuyList1");
            this.rptOKGroupPurchase = (Common_MyGroupBuy_GroupBuyList2)FindControl("list_Common_MyGroupBuy_GroupBuyList2");
            this.rptOverGroupPurchase = (Common_MyGroupBuy_GroupBuyList3)FindControl("list_Common_MyGroupBuy_GroupBuyList3");
            this.serverTimes = (HiddenField)FindControl("serverTimes");
            this.lblSettingsName = (Label)FindControl("lblSettingsName");
            this.btnCreateOrder = ButtonManager.Create(FindControl("btnCreateOrder"));
            // The ticks count from midnight of year one, so the hours, minutes and seconds of this
            // span give the local time of day; whole days are dropped.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
            // Milliseconds since local midnight in whole seconds. At 13:05:20 it is 46800000 +
            // 300000 + 20000 = 47120000. This is rewritten into the hidden field on every request.
            int times = ts.Hours * 3600 * 1000 + ts.Minutes * 60 * 1000 + ts.Seconds * 1000;
            this.serverTimes.Value = times.ToString();
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyGroupPurchase", "IDS_PageTitle"), HiContext.Current.Context);
            // The site name label is optional in the skin; the other controls are cast and used
            // without a null check.
            if (lblSettingsName != null)
            {
                lblSettingsName.Text = HiContext.Current.SiteSettings.SiteName;
            }
            // Wired on every request so the postback click reaches the handler.
            this.btnCreateOrder.Click += new EventHandler(btnCreateOrder_Click);
			if (!this.Page.IsPostBack)
			{
				// Anonymous visitors and managers go to login; passing true ends the request
				// before any binding.
				if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
				{
                    base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[]
					{
						base.Page.Request.RawUrl
					}), true);
				}
                this.BindGroupPurchaseProducts();
			}	
		}

        private void btnCreateOrder_Click(object sender, EventArgs e)
        {
            // Keys are product ids and values are the quantities chosen in the succeeded list.
            // Each id is loaded as a group-purchase cart item and given its quantity.
            Dictionary<int, int> productIdList = this.rptOKGroupPurchase.ProductIdList;
            // An empty selection shows the no-selection message and creates nothing.
            if (productIdList.Count == 0)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("MyGroupPurchase", "IDS_ErrorMessage_NoCheck"), false);
            }
            else
            {
                IList<ShoppingCartItemInfo> cartItems = new List<ShoppingCartItemInfo>();
                foreach (int key in productIdList.Keys)
                {
                    ShoppingCartItemInfo cartItemGroupPurchase = ShoppingCartHelper.GetCartItemGroupPurchase(key);
                    cartItemGroupPurchase.Quantity = productIdList[key];
                    cartItems.Add(cartItemGroupPurchase);
                }
                // Cart, order and temporary order are built in that order, and only the id from
                // CreateTemporaryOrder decides success.
                ShoppingCartInfo shoppingCart = ShoppingCartProcessor.GetShoppingCart(cartItems);
                OrderInfo orderInfo = PlaceOrderProcessor.ConvertShoppingCartToOrder(shoppingCart);
                string orderId = PlaceOrderProcessor.CreateTemporaryOrder(orderInfo);
                // A null or empty id counts as failure and keeps the user on this page with an
                // error message.
                if (string.IsNullOrEmpty(orderId))
                {
                    this.ShowMessage("创建订单失败", false);
                }
                else
                {
                    // The order type set during conversion picks the next page; both URLs carry
                    // the new order id.
                    if (orderInfo.OrderType == OrderType.GroupBuy)
                    {
                        HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseAddress", new object[] { orderId }));
                    }
                    else
                    {
                        HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("submmitGroupPurchaseOrder", new object[] { orderId }));
                    }
                }
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindGroupPurchaseProducts()
        {
            // Three separate queries, one per status, each feeding its own list.
            IList<GroupPurchaseRecordsInfo> underWayRecords = UserControlPanel.GetGroupPurchaseProduct(GroupPurchaseStatus.UnderWay);
            IList<GroupPurchaseRecordsInfo> okRecords = UserControlPanel.GetGroupPurchaseProduct(GroupPurchaseStatus.OK);
            IList<GroupPurchaseRecordsInfo> failedRecords = UserControlPanel.GetGroupPurchaseProduct(GroupPurchaseStatus.Failed);
            if ((underWayRecords != null) && (underWayRecords.Count != 0))
            {
                this.rptInGroupPurchase.Visible = true;
                this.rptInGroupPurchase.DataSource = underWayRecords;
                this.rptInGroupPurchase.DataBind();
            }
            else
            {
                this.rptInGroupPurchase.Visible = false;
            }
            // The create-order button follows the succeeded list's visibility, since only those
            // items can be ordered.
            if ((okRecords != null) && (okRecords.Count != 0))
            {
                this.btnCreateOrder.Visible = true;
                this.rptOKGroupPurchase.Visible = true;
                this.rptOKGroupPurchase.DataSource = okRecords;
                this.rptOKGroupPurchase.DataBind();
            }
            else
            {
                this.btnCreateOrder.Visible = false;
                this.rptOKGroupPurchase.Visible = false;
            }
            // Failed purchases are only listed; nothing on this page acts on them.
            if ((failedRecords != null) && (failedRecords.Count != 0))
            {
                this.rptOverGroupPurchase.Visible = true;
                this.rptOverGroupPurchase.DataSource = failedRecords;
                this.rptOverGroupPurchase.DataBind();
            }
            else
            {
                this.rptOverGroupPurchase.Visible = false;
            }
        }
	}
}
