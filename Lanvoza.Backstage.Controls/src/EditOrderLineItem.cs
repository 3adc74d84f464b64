/*
 * Edits the line items of a temporary order named by the "orderId" query value. The grid's row
 * commands change a line's quantity or remove the line through OrderProcessor. Each change is
 * followed by BindProduct, which reloads the order and shows its total and any discount.
 * BindProduct also redirects away when the order is no longer temporary or has no lines left. The
 * create button then moves on to a payment page chosen by the order's type.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;




namespace Lanvoza.Backstage.Controls
{
	[System.Web.UI.ParseChildren(true)]
	public class EditOrderLineItem:AdminFramedTemplatedWebControl
	{
		private CustomGridView grdProducts;
		private IButton btnCreateOrder;
		private Literal lblTotalMoney;
		private Literal litDiscountName;
		private Literal litDiscountValue;
		/// <summary>
		/// Taken from the query string once per request in AttachChildControls. BindProduct reads
		/// the query string itself instead.
		/// </summary>
		private string orderId;

		/// <summary>
		/// 引发Init事件
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnInit ( EventArgs e )
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Sales/Skin-EditOrderLineItem.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit (e);
		}

		/// <summary>
		/// 加载子控件
		/// </summary>
		protected override void AttachChildControls ()
		{
			this.orderId = this.Page.Request.QueryString["orderId"];

			this.grdProducts = this.FindControl("grdProducts") as CustomGridView;
			this.btnCreateOrder = ButtonManager.Create(this.FindControl("btnCreateOrder"));
			this.lblTotalMoney = this.FindControl("lblTotalMoney") as Literal;
			this.litDiscountName = this.FindControl("litDiscountName") as Literal;
			this.litDiscountValue = this.FindControl("litDiscountValue") as Literal;
			btnCreateOrder.Click += new EventHandler(btnCreateOrder_Click);
			this.grdProducts.RowDeleting += new GridViewDeleteEventHandler(grdProducts_RowDeleting);
		    this.grdProducts.RowCommand += new GridViewCommandEventHandler(grdProducts_RowCommand);
			if (!this.Page.IsPostBack)
			{
				BindProduct();
			}
		}

		private void grdProducts_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The row is found through the naming container of the control that raised the
			// command. Its data key is cast to long, so the grid's key must be the SKU ID held as
			// a long.
			int rowIndex = ((GridViewRow)(((Control)e.CommandSource).NamingContainer)).RowIndex;
			long skuId = (long)this.grdProducts.DataKeys[rowIndex].Value;
			if (e.CommandName == "UpdateLine")
			{
				// The row's quantity box is read with Globals.SafeInt, with 0 as its second
				// argument.
				int quantity = Globals.SafeInt(((TextBox) this.grdProducts.Rows[rowIndex].FindControl("txtQuantity")).Text, 0);
			    OrderProcessor.UpdateLineItemQuantity(this.orderId, skuId, quantity);
                BindProduct();
			}
			if (e.CommandName == "Remove")
			{
                OrderProcessor.RemoveLineItem(this.orderId, skuId);
			    BindProduct();
			}
		}

		/// <summary>
		/// Only rebinds the grid; removing a line is done by the "Remove" command above.
		/// </summary>
		private void grdProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
		    BindProduct();
		}

		private void btnCreateOrder_Click(object sender, EventArgs e)
		{
			OrderInfo order = Order.GetOrderInfo(orderId);
			// Card orders go to the card payment page, and every other type goes to the common
			// payment page.
			if(order.OrderType == OrderType.Card)
            {
                this.Page.Response.Redirect(string.Format("SetOrderCardPayment.aspx?orderId={0}", orderId));
            }
			else
			{
                this.Page.Response.Redirect(string.Format("SetOrderCommonPayment.aspx?orderId={0}", orderId));
            }
		}

		private void BindProduct()
		{
			OrderInfo order = Order.GetOrderInfo(this.Page.Request.QueryString["orderId"]);
			if(order != null)
			{
			    // Response.Redirect ends the current response, so a non-temporary order never
			    // reaches the checks or binding below.
			    if(!order.IsTemporary)
                {
                    this.Page.Response.Redirect("ManageOrder.aspx");
                }
				// An order whose last line has been removed is deleted, and the user is sent back
				// to AddOrder.aspx.
				if (order.LineItems.Count == 0)
				{
				    Order.DeleteOrder(order.OrderId);
                    this.Page.Response.Redirect("AddOrder.aspx");
				}
				grdProducts.DataSource = order.LineItems;
				this.grdProducts.DataBind();
				this.lblTotalMoney.Text = Formatter.FormatMoneyForAdmin(order.GetTotal());

                if (!string.IsNullOrEmpty(order.DiscountName))
                {
                    this.litDiscountName.Text = order.DiscountName;
                    // Only the Money and Percent types set the value text; for any other type it
                    // keeps its previous text.
                    switch (order.DiscountValueType)
                    { 
                        case DiscountValueType.Money:
                            this.litDiscountValue.Text = "－" + Formatter.FormatMoneyForAdmin(order.DiscountValue);
                            break;
                        case DiscountValueType.Percent:
                            // Percent discounts are on a scale of ten. An amount of 200 with
                            // DiscountValue 8 gives 200 − 8 / 10 × 200 = 40, shown with a leading
                            // minus sign.
                            this.litDiscountValue.Text = "－" + Formatter.FormatMoneyForAdmin(order.GetAmount() - order.DiscountValue / 10 * order.GetAmount());
                            break;
                    }
                }
			}
			else
			{
				// With no order found, the grid and all three labels are cleared.
				grdProducts.DataSource = null;
				this.grdProducts.DataBind();
				this.lblTotalMoney.Text = string.Empty;
                this.litDiscountName.Text = string.Empty;
                this.litDiscountValue.Text = string.Empty;
			}
		}

	}
}
