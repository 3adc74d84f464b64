/*
 * Checkout step where the buyer enters consignee details and picks a shipping mode, a payment
 * gateway and order options for the temporary order named by the orderId query string. On the
 * first request the form is prefilled from that order, and choosing a saved address replaces the
 * fields with that address. The next-step button validates the three choices and re-checks that
 * the order is still temporary and owned by the current user. It then writes the encoded fields
 * and options into the order, saves shipping, payment and options, and redirects to the submit
 * page. The previous-step button returns to cart editing.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.API;


namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ShippingAddress : TemplatedWebControl
	{
		private Panel pnlOptions;
		private Common_ShoppingCart_ConsigneeList radlAddress;
		private RegionsSelectWithDropDownList dropRegions;
		private IButton btnProStep;
		private IButton btnNextStep;
		private Common_ShoppingCart_ConsigneeName txtShipTo;
		private Common_ShoppingCart_ConsigneeAddress txtAddress;
		private Common_ShoppingCart_ConsigneePostCode txtZipcode;
		private Common_ShoppingCart_ConsigneeEmail txtEmailAddress;
		private Common_ShoppingCart_ConsigneeHandSet txtCellPhone;
		private Common_ShoppingCart_ConsigneeTel txtTelPhone;
		private Common_ShoppingCart_ShippingModeTable shippingModeForm;
		private Common_ShoppingCart_PaymentTable payment;
		private Common_OrderOptions orderOptions;
		/// <summary>
		/// Captured when the control is constructed; its UserId is compared with the order's owner
		/// in both ownership checks.
		/// </summary>
		private HiContext hiContext = HiContext.Current;
		/// <summary>
		/// Taken as is from the query string in AttachChildControls and reused by loading, saving
		/// and the back button.
		/// </summary>
		private string orderId;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Shop/Skin-ShippingAddress.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.orderId = this.Page.Request.QueryString["orderId"];
			this.pnlOptions = (Panel)this.FindControl("pnlOptions");
			this.radlAddress = (Common_ShoppingCart_ConsigneeList)this.FindControl("radl_Common_ShoppingCart_ConsigneeList");
			this.dropRegions = (RegionsSelectWithDropDownList)this.FindControl("dropRegions");
			this.btnProStep = ButtonManager.Create(this.FindControl("btnProStep"));
			this.btnNextStep = ButtonManager.Create(this.FindControl("btnNextStep"));
			this.txtShipTo = (Common_ShoppingCart_ConsigneeName)this.FindControl("txt_Common_ShoppingCart_ConsigneeName");
			this.txtAddress = (Common_ShoppingCart_ConsigneeAddress)this.FindControl("txt_Common_ShoppingCart_ConsigneeAddress");
			this.txtZipcode = (Common_ShoppingCart_ConsigneePostCode)this.FindControl("txt_Common_ShoppingCart_ConsigneePostCode");
			this.txtEmailAddress = (Common_ShoppingCart_ConsigneeEmail)this.FindControl("txt_Common_ShoppingCart_ConsigneeEmail");
			this.txtCellPhone = (Common_ShoppingCart_ConsigneeHandSet)this.FindControl("txt_Common_ShoppingCart_ConsigneeHandSet");
			this.txtTelPhone = (Common_ShoppingCart_ConsigneeTel)this.FindControl("txt_Common_ShoppingCart_ConsigneeTel");
			// The saved-address list is bound on every request, before its SelectedIndexChanged
			// handler is attached.
			this.radlAddress.DataBind();
			this.radlAddress.SelectedIndexChanged += new EventHandler(this.radlAddress_SelectedIndexChanged);
			this.shippingModeForm = (Common_ShoppingCart_ShippingModeTable)this.FindControl("grd_Common_ShoppingCart_ShippingModeTable");
			this.payment = (Common_ShoppingCart_PaymentTable)this.FindControl("grd_Common_ShoppingCart_PaymentTable");
			this.orderOptions = (Common_OrderOptions)this.FindControl("list_Common_OrderOptions");
			this.btnProStep.Click += new EventHandler(this.btnProStep_Click);
			this.btnNextStep.Click += new EventHandler(this.btnNextStep_Click);
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_PageTitle"), HiContext.Current.Context);
			// Order options and order data are only loaded on the first request; later requests
			// keep the posted field values.
			if (!this.Page.IsPostBack)
			{
				this.orderOptions.DataSource = Order.GetUsableOrderLookupLists();
				this.orderOptions.DataBind();
				this.LoadOrderData();
			}
		}

		private void LoadOrderData()
		{
			OrderInfo orderInfo = Order.GetOrderInfo(this.orderId);
			// A missing order leaves the form empty without a redirect. A found order that is no
			// longer temporary or belongs to another user sends the buyer back to the cart.
			if (orderInfo == null)
				return;
			if ((!orderInfo.IsTemporary) || (orderInfo.UserId != hiContext.User.UserId))
			{
				HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"));
			}
			else
			{
				// Stored fields are HTML-encoded, so they are decoded before going into the text
				// boxes; btnNextStep_Click encodes them again on save.
				this.txtShipTo.Text = Globals.HtmlDecode(orderInfo.ShipTo);
				this.txtAddress.Text = Globals.HtmlDecode(orderInfo.Address);
				this.dropRegions.SelectedRegionId = new int?(orderInfo.RegionId);
				this.txtEmailAddress.Text = Globals.HtmlDecode(orderInfo.EmailAddress);
				this.txtZipcode.Text = Globals.HtmlDecode(orderInfo.ZipCode);
				this.txtTelPhone.Text = Globals.HtmlDecode(orderInfo.TelPhone);
				this.txtCellPhone.Text = Globals.HtmlDecode(orderInfo.CellPhone);
				// Each saved option is mapped back to its lookup item by LookupItemId. Items that
				// are no longer found are skipped, so the preselection can be shorter than the
				// saved list.
				if ((orderInfo.OrderOptions != null) && (orderInfo.OrderOptions.Count > 0))
				{
					IList<OrderLookupItemInfo> list = new List<OrderLookupItemInfo>();
					foreach (OrderOptionInfo option in orderInfo.OrderOptions)
					{
						OrderLookupItemInfo item = Order.GetOrderLookupItem(option.LookupItemId);
						if (item != null)
						{
							list.Add(item);
						}
					}
					this.orderOptions.SelectedOptions = list;
				}
			}
		}

		private void radlAddress_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A selection that yields no saved address leaves all fields unchanged.
			ShippingAddressInfo userShippingAddress = UserControlPanel.GetUserShippingAddress(this.radlAddress.SelectedValue);
			if (userShippingAddress != null)
			{
				this.txtShipTo.Text = Globals.HtmlDecode(userShippingAddress.ShipTo);
				this.txtAddress.Text = Globals.HtmlDecode(userShippingAddress.Address);
				this.txtZipcode.Text = Globals.HtmlDecode(userShippingAddress.Zipcode);
				this.txtEmailAddress.Text = Globals.HtmlDecode(userShippingAddress.EmailAddress);
				this.txtCellPhone.Text = Globals.HtmlDecode(userShippingAddress.CellPhone);
				this.txtTelPhone.Text = Globals.HtmlDecode(userShippingAddress.TelPhone);
				this.dropRegions.SelectedRegionId = new int?(userShippingAddress.RegionId);
			}
		}

		private void btnNextStep_Click(object sender, EventArgs e)
		{
			// Checks run in this order and stop at the first failure, showing one message:
			// shipping mode, then payment gateway, then order options.
			if (!this.shippingModeForm.ShippingModeId.HasValue)
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_ErrorMessage_NoSelectShippingMode"), false);
			}
			else if (string.IsNullOrEmpty(this.payment.Gateway))
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_ErrorMessage_NoSelectPayment"), false);
			}
			else if (!this.orderOptions.Validate())
			{
				this.ShowMessage((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_ErrorMessage_NoOption"), false);
			}
			else
			{
				// The order is reloaded at submit time, so its temporary state and owner are
				// checked again at that point.
				OrderInfo orderInfo = Order.GetOrderInfo(this.orderId);
				if ((orderInfo == null) || (!orderInfo.IsTemporary) || (orderInfo.UserId != hiContext.User.UserId))
				{
					HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"));
					return;
				}
				orderInfo.ShipTo = Globals.HtmlEncode(this.txtShipTo.Text);
				orderInfo.Address = Globals.HtmlEncode(this.txtAddress.Text);
				// The region id is only replaced when one is selected, while ShippingRegion is
				// always overwritten.
				if (this.dropRegions.SelectedRegionId != null)
				{
					orderInfo.RegionId = this.dropRegions.SelectedRegionId.Value;
				}
				orderInfo.ShippingRegion = this.dropRegions.SelectedRegions;
				orderInfo.EmailAddress = Globals.HtmlEncode(Globals.HtmlEncode(this.txtEmailAddress.Text));
				orderInfo.ZipCode = Globals.HtmlEncode(this.txtZipcode.Text);
				orderInfo.TelPhone = Globals.HtmlEncode(this.txtTelPhone.Text);
				orderInfo.CellPhone = Globals.HtmlEncode(this.txtCellPhone.Text);
				orderInfo.ShippingModeId = this.shippingModeForm.ShippingModeId.Value;
				// ModeName and PaymentType are copied from the looked-up modes only when those are
				// found; otherwise they keep their earlier values.
				ShippingModeInfo shippingMode = Order.GetShippingMode(orderInfo.ShippingModeId, false);
				if (shippingMode != null)
				{
					orderInfo.ModeName = shippingMode.Name;
				}
				orderInfo.PaymentGateway = this.payment.Gateway;
				PaymentModeInfo paymentMode = Order.GetPaymentMode(orderInfo.PaymentGateway);
				if (paymentMode != null)
				{
					orderInfo.PaymentType = paymentMode.Name;
				}
				// Options are rebuilt from scratch, so a choice cleared in the form is removed
				// from the order.
				orderInfo.OrderOptions.Clear();
				IList<OrderLookupItemInfo> selectedOptions = this.orderOptions.SelectedOptions;
				if ((selectedOptions != null) && (selectedOptions.Count > 0))
				{
					foreach (OrderLookupItemInfo selectedOption in selectedOptions)
					{
						OrderLookupListInfo orderLookupList;
						OrderOptionInfo item = new OrderOptionInfo();
						item.AdjustedPrice = 0M;
						// Items without AppendMoney add 0. Fixedrate adds AppendMoney as is, and
						// any other mode treats it as a percentage of the order amount. Example:
						// AppendMoney 5 on an amount of 200 gives 200 * (5 / 100) = 10.
						if (selectedOption.AppendMoney != null)
						{
                          if (selectedOption.CalculateMode.Value == (int)CalculateModeTypes.Fixedrate)
							{
                              item.AdjustedPrice = selectedOption.AppendMoney.Value;
							}
							else
							{
                              item.AdjustedPrice = orderInfo.GetAmount() * (selectedOption.AppendMoney.Value / 100M);
							}
						}

						item.CustomerDescription = selectedOption.UserInputContent;
						item.CustomerTitle = selectedOption.UserInputTitle;
						item.ItemDescription = selectedOption.Name;
						orderLookupList = Order.GetOrderLookupList(selectedOption.LookupListId);
						if (orderLookupList != null)
						{
							item.ListDescription = orderLookupList.Name;
						}

						item.LookupItemId = selectedOption.LookupItemId;
						item.LookupListId = selectedOption.LookupListId;
						item.OrderId = orderInfo.OrderId;
						orderInfo.OrderOptions.Add(item);
					}
				}
				// All three saves finish before the redirect, which ends the request.
				PlaceOrderProcessor.SaveShippingInfo(orderInfo);
				PlaceOrderProcessor.SavePaymentInfo(orderInfo);
				PlaceOrderProcessor.SaveOptions(orderInfo);
				HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("submitOrder", orderInfo.OrderId));
			}
		}

		private void btnProStep_Click(object sender, EventArgs e)
		{
			// Returns to cart editing with the same orderId without saving anything entered on
			// this page.
			HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("editShoppingCart", this.orderId));
		}
	}
}
