/*
 * Lets a signed-in buyer close one of their orders, named by the OrderId query value. On first
 * load it checks the order's status against the buyer-close rule and disables the button if
 * closing is not allowed. It then fills the item list and the shipping summary from the order. On
 * postback the button handler picks a reason, asks UserControlPanel to cancel the order for the
 * current user, and reports the outcome through ShowMessage. A first load with no OrderId is sent
 * back to the user's order list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls 
{
	public class CancelOrder : UserTemplatedWebControl
	{
		/// <summary>
		/// Each field is looked up by the same ID in the skin during AttachChildControls, and later
		/// code assumes the skin supplies it.
		/// </summary>
		private Label lblShipTo, lblRegion, lblAddress, lblZipcode, lblTellPhone, lblPhone, lblPaymentType, lblModeName;
		private Common_OrderManage_OrderItems dlstOrderItems;
		private CloseOrderReasonsRadioButtonList radioCloseRoderReasons;
		private Literal litOrderItem;
		private TextBox txtCancelReasons;
		private Button btnCloseOrder;
		
		protected override void OnInit(EventArgs e)
		{
			// Falls back to the built-in skin when no SkinName is configured.
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-CancelOrder.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.lblShipTo = (Label)this.FindControl("lblShipTo");
			this.lblRegion = (Label)this.FindControl("lblRegion");
			this.lblAddress = (Label)this.FindControl("lblAddress");
			this.lblZipcode = (Label)this.FindControl("lblZipcode");
			this.lblTellPhone = (Label)this.FindControl("lblTellPhone");
			this.lblPhone = (Label)this.FindControl("lblPhone");
			this.lblPaymentType = (Label)this.FindControl("lblPaymentType");
			this.lblModeName = (Label)this.FindControl("lblModeName");
			this.dlstOrderItems = (Common_OrderManage_OrderItems)this.FindControl("list_Common_OrderManage_OrderItems");
			this.radioCloseRoderReasons = (CloseOrderReasonsRadioButtonList)this.FindControl("radioCloseRoderReasons");
			this.litOrderItem = (Literal)this.FindControl("litOrderItem");
			this.txtCancelReasons = (TextBox)this.FindControl("txtCancelReasons");
			this.btnCloseOrder = (Button)this.FindControl("btnCloseOrder");

			// Wired on every request, postbacks included, because ASP.NET raises the click only
			// for handlers attached during that request.
			this.btnCloseOrder.Click += new EventHandler(this.btnCloseOrder_Click);

			if (!Page.IsPostBack)
			{
				if (Page.Request.QueryString["OrderId"] == null)
				{
					this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders"));
				}
				else
				{
					string OrderId = Page.Request.QueryString["OrderId"].ToString();
					string orderStatu = Lanvoza.Common.Order.GetCurrentOrderStatu(OrderId);

					// Enum.Parse throws if the stored status text names no OrderStatus member. A
					// status that forbids BUYER_CLOSE still shows the order but disables closing.
					if (!StatusToActionMapper.IsAllowBuyerAction((OrderStatus)System.Enum.Parse(typeof(OrderStatus), orderStatu), OrderActions.BUYER_CLOSE))
					{
						btnCloseOrder.Enabled = false;
					}

					this.BindOrderItem(OrderId);
					this.BindShippingAddress(OrderId);
				}
			}
		}

		private void btnCloseOrder_Click(object sender, EventArgs e)
		{
			string orderId = string.Empty;
			if (Page.Request.QueryString["OrderId"] != null)
			{
				orderId = Page.Request.QueryString["OrderId"].ToString();
			}
			User user = HiContext.Current.User;
			string reason = string.Empty;

			// A selected preset reason wins over the free text, and the text box is read only when
			// no radio item is selected. With both empty the user sees the null-reason message and
			// nothing is cancelled.
			if (string.IsNullOrEmpty(this.radioCloseRoderReasons.SelectedValue))
			{
				if (string.IsNullOrEmpty(this.txtCancelReasons.Text)) 
				{
					this.ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Null"), false);
					return;
				}
				reason = this.txtCancelReasons.Text;
			}
			else
			{
				reason = this.radioCloseRoderReasons.SelectedItem.Text;
			}

			// The bool result picks the success or the error message.
			if (UserControlPanel.CancelOrder(orderId, user.UserId, user.Username, reason))
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Success"), true);
				
			}
			else
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Error"), false);
			}
		}

		private void BindOrderItem(string orderId)
		{
			OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
			if (order != null)
			{
				this.dlstOrderItems.DataSource = order.LineItems;
				this.dlstOrderItems.DataBind();
			}
		}

		private void BindShippingAddress(string orderId)
		{
			OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
			this.lblShipTo.Text = order.ShipTo;
			this.lblRegion.Text = order.ShippingRegion;
			this.lblAddress.Text = order.Address;
			this.lblZipcode.Text = order.ZipCode;
			this.lblTellPhone.Text = order.TelPhone;
			this.lblPhone.Text = order.CellPhone;
			this.lblPaymentType.Text = order.PaymentType;
			this.lblModeName.Text = order.ModeName;
			// The total is formatted with "N2" in the invariant culture, so 1234.5 shows as
			// 1,234.50 whatever the request culture.
			this.litOrderItem.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Literal_CloseOrder"), new object[] { order.OrderId, order.GetTotal().ToString("N2", System.Globalization.CultureInfo.InvariantCulture) });
		}
	}
}
