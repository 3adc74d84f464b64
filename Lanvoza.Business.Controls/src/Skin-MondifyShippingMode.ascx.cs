/*
 * Lets a buyer change the shipping mode of the order named by the orderId query string. On first
 * load it binds every shipping mode into the grid, checks the radio button of the order's current
 * mode while rows bind, and shows the edit button only for two status codes. The edit click reads
 * the first checked row, checks that the order status allows a buyer shipping change, and
 * recomputes the freight from the region and weight. It then saves the order and rebinds the grid.
 * OrderValue calls Order.GetOrderInfo on every access and keeps nothing between calls.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Data;
using System.Web.UI.WebControls;
using System.Globalization;

namespace Lanvoza.Business.Controls
{
	public class MondifyShippingMode : UserTemplatedWebControl
	{
        private GridView grdShippingMode;
        private IButton btnEditMode;
        private IButton btnReturn;

        protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MondifyShippingMode.ascx";
			}
			else
			{
                this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}


		protected override void AttachChildControls()
		{
            this.grdShippingMode = (GridView)FindControl("grdShippingMode");
            this.btnEditMode = ButtonManager.Create(FindControl("btnEditMode"));
            this.btnReturn = ButtonManager.Create(FindControl("btnReturn"));
            // Hidden on every request here; only the first-load status check below can make it
            // visible.
            this.btnEditMode.Visible = false;
            // Attached before BindShippingMode runs, so the current mode gets checked during that
            // same DataBind.
            this.grdShippingMode.RowDataBound += new GridViewRowEventHandler(grdShippingMode_RowDataBound);
            PageTitle.AddTitle((string)HttpContext.GetGlobalResourceObject("MondifyShippingMode", "IDS_PageTitle"), HiContext.Current.Context);
            if (!this.Page.IsPostBack)
            {
                if (this.Page.Request.QueryString["orderId"] != null)
                {
                    string orderId = this.Page.Request.QueryString["orderId"].ToString();
                    // A present orderId with no matching order stops the page with an exception
                    // instead of showing an empty form.
                    if (this.OrderValue == null)
                    {
                        throw new ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("MondifyShippingMode", "IDS_ErrorMessage_OrderNull"), orderId));
                    }
                    switch (this.OrderValue.StatusCode)
                    {
                        // Only these two status codes expose the edit button; any other status
                        // leaves it hidden.
                        case "WAIT_SELLER_CONFIRM_TRADE":
                        case "WAIT_BUYER_PAY":
                            this.btnEditMode.Visible = true;
                            break;
                    }
                }
                // Binding happens only when the page is not a postback, so a click handler reads
                // the rows it finds in the grid rather than a fresh list.
                this.BindShippingMode();
            }
            // Wired on every request without a null check, unlike btnReturn below.
            this.btnEditMode.Click += new EventHandler(this.btnEditMode_Click);
            if (this.btnReturn != null)
            {
                this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            }
        }

        /// <summary>
        /// 默认配领货方式选中项
        /// </summary>
        void grdShippingMode_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (this.OrderValue != null)
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        // The row's ModeId is read with the invariant culture and compared against
                        // the order's stored ShippingModeId.
                        int modeId = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "ModeId"), CultureInfo.InvariantCulture);
                        if (modeId == this.OrderValue.ShippingModeId)
                        {
                            GroupRadioButton rbSelect = e.Row.FindControl("radioButton") as GroupRadioButton;
                            rbSelect.Checked = true;
                        }
                        break;
                }
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Without an orderId the click does nothing.
            if (Page.Request.QueryString["orderId"] != null)
            {
                string orderId = Page.Request.QueryString["orderId"].ToString();
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { orderId }));
            }
        }

        private void btnEditMode_Click(object sender, EventArgs e)
        {
            // The order is read once so the field changes and the save act on the same object.
            OrderInfo order = this.OrderValue;
            ShippingModeInfo modeInfo = this.SelectMode;
            if (order == null || modeInfo == null)
            {
                return;
            }
            // StatusCode must be the exact name of an OrderStatus member for Enum.Parse to
            // succeed.
            if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), order.StatusCode), OrderActions.BUYER_CHNAGE_SHIPPING))
            {
                // Choosing the mode the order already has saves nothing and shows no message.
                if (modeInfo.ModeId != order.ShippingModeId)
                {
                    order.ShippingModeId = modeInfo.ModeId;
                    order.ModeName = modeInfo.Name;
                    // 更新运费时，连同产品重量一起计算
                    int totalWeight = order.Weight;
                    // Example: a mode change recomputes AdjustedFreight from the new mode's rate
                    // for the order's RegionId and the order's total Weight.
                    order.AdjustedFreight = modeInfo.CalcFreight(order.RegionId, totalWeight);

                    // 保存订单运送方式的修改
                    if (UserControlPanel.UpdateOrderShippingMode(order))
                    {
                        // 重新绑定到“订单运送方式修改”页，以便显示更新运费值
                        this.BindShippingMode();
                        // The success message and the rebind happen only when
                        // UpdateOrderShippingMode returns true.
                        ShowMessage((string)HttpContext.GetGlobalResourceObject("MondifyShippingMode", "IDS_Message_Update"), true);
                    }
                }
            }
        }

        
        /// <summary>
        /// 获取订单信息
        /// </summary>
        public OrderInfo OrderValue
        {
            get
            {
                if (this.Page.Request.QueryString["orderId"] != null)
                {
                    string orderId = this.Page.Request.QueryString["orderId"].ToString();
                    return Order.GetOrderInfo(orderId);
                }
                return null;
            }
        }

        /// <summary>
        /// 返回选中配送方式
        /// </summary>
        public ShippingModeInfo SelectMode
        {
            get
            {
                ShippingModeInfo shippingModeInfo = null;
                GroupRadioButton radioButton = new GroupRadioButton();
                // Rows are scanned in grid order, and the first checked one wins.
                foreach (GridViewRow row in grdShippingMode.Rows)
                {
                    radioButton = (GroupRadioButton)row.FindControl("radioButton");
                    if (radioButton.Checked)
                    {
                        // The grid's DataKeys must hold a boxed int ModeId for this cast to work.
                        shippingModeInfo = Order.GetShippingMode((int)this.grdShippingMode.DataKeys[row.RowIndex].Value, true);
                        break;
                    }
                }
                // Returns null when no row is checked, which makes the edit click a no-op.
                return shippingModeInfo;

            }
        }
        /// <summary>
        /// 绑定配送方式列表
        /// </summary>
        void BindShippingMode()
        {
            this.grdShippingMode.DataSource = Order.GetShippingModes();
            this.grdShippingMode.DataBind();
        }
	}
}
