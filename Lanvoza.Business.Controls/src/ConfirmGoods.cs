/*
 * Lets a buyer confirm that an order's goods have arrived. First load shows the site name. When an
 * OrderId is present, it checks the status against the buyer-confirm rule, disables the button if
 * the check fails, and fills the shipping summary. An unknown order throws
 * ResourceNotFoundException. The button handler asks UserControlPanel to confirm receipt for the
 * current user, raises the order-finished event on success, and redirects to a success or failure
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
	public class ConfirmGoods : UserTemplatedWebControl
	{ 
		private Label lblSettingsName, lblShipTo, lblRegion, lblAddress, lblZipcode, lblTellPhone, lblPhone, lblPaymentType, lblModeName;
		private Literal litOrderItem;
		private Button btnConfirmGoods;

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-ConfirmGoods.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.lblSettingsName = (Label)this.FindControl("lblSettingsName");
			this.lblShipTo = (Label)this.FindControl("lblShipTo");
			this.lblRegion = (Label)this.FindControl("lblRegion");
			this.lblAddress = (Label)this.FindControl("lblAddress");
			this.lblZipcode = (Label)this.FindControl("lblZipcode");
			this.lblTellPhone = (Label)this.FindControl("lblTellPhone");
			this.lblPhone = (Label)this.FindControl("lblPhone");
			this.lblPaymentType = (Label)this.FindControl("lblPaymentType");
			this.lblModeName = (Label)this.FindControl("lblModeName");
			this.litOrderItem = (Literal)this.FindControl("litOrderItem");
			this.btnConfirmGoods = (Button)this.FindControl("btnConfirmGoods");
			// Attached on every request so the click can be raised on postback.
			this.btnConfirmGoods.Click += new EventHandler(this.btnConfirmGoods_Click);

			if (!Page.IsPostBack)
			{
				this.lblSettingsName.Text = HiContext.Current.SiteSettings.SiteName;
				if (Page.Request.QueryString["OrderId"] != null)
				{
					string orderId = Page.Request.QueryString["OrderId"].ToString();
					string orderStatu = Lanvoza.Common.Order.GetCurrentOrderStatu(orderId);

					// Enum.Parse throws on status text that names no OrderStatus member.
					if (!StatusToActionMapper.IsAllowBuyerAction((OrderStatus)System.Enum.Parse(typeof(OrderStatus), orderStatu), OrderActions.BUYER_CONFIRM_GOODS))
					{
						btnConfirmGoods.Enabled = false;
					}

					OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
					if (order == null)
					{
						throw new ResourceNotFoundException();
					}

					this.BindShippingAddress(order);
				}
			}
		}

		private void btnConfirmGoods_Click(object sender, EventArgs e)
		{
			string orderId = Page.Request.QueryString["OrderId"].ToString();
			User user = HiContext.Current.User;
			if (UserControlPanel.ConfirmGoods(orderId, user.UserId, user.Username))
			{
				// The order is read again after confirmation, so OrderFinished gets the order as
				// it stands after the change.
				OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
				HiEvents.OrderFinished(order.OrderId, order);
 
				// ReferOk gets three values: the success message with the order id filled in, a
				// second message, and the order-list URL as the onward link. Passing false to
				// Redirect lets the rest of the request run instead of ending it at once.
				Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk", new object[] { string.Format((string)HttpContext.GetGlobalResourceObject("ConfirmGoods", "IDS_Message_Success"), orderId), (string)HttpContext.GetGlobalResourceObject("ConfirmGoods", "IDS_Message_Success_bak"), Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders") }), false);
			}
			else
			{
				Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse", new object[] { string.Format((string)HttpContext.GetGlobalResourceObject("ConfirmGoods", "IDS_Message_NoSuccess"), orderId), (string)HttpContext.GetGlobalResourceObject("ConfirmGoods", "IDS_Message_NoSuccess_bak") }), false);
			}
		}

		private void BindShippingAddress(OrderInfo order)
		{
			this.lblShipTo.Text = order.ShipTo;
			this.lblRegion.Text = order.ShippingRegion;
			this.lblAddress.Text = order.Address;
			this.lblZipcode.Text = order.ZipCode;
			this.lblTellPhone.Text = order.TelPhone;
			this.lblPhone.Text = order.CellPhone;
			this.lblPaymentType.Text = order.PaymentType;
			this.lblModeName.Text = order.ModeName;
			
			// Here the total is scaled by CurrencyManager and formatted by Formatter.FormatMoney
			// before it goes into the resource pattern.
			this.litOrderItem.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ConfirmGoods", "IDS_Literal_ConfirmGoods"), new object[] { order.OrderId, Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal())) });
		}
	}
}
