/*
 * Lets a user view and change the shipping mode of the order given by the orderId query string.
 * The grid lists the shipping modes available for the order's payment gateway, and the mode the
 * order currently uses is marked as its rows bind. The edit button reads the checked radio button
 * through SelectMode, recalculates freight and saves the new mode. The return button redirects to
 * the order details page for the same order id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Tags;
using Lanvoza.SystemServices;
using IButton = Lanvoza.Web.Controls.IButton;
namespace Lanvoza.Web.Components
{
    public class MondifyShippingMode : UserTemplatedWebControl
    {
        private GridView grdShippingMode;
        private IButton btnEditMode;
        private IButton btnReturn;
        /// <summary>
        /// Read from the query string on every request, so the redirect and the handlers all work
        /// on the same order.
        /// </summary>
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "User/Skin-MondifyShippingMode.html";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.orderId = this.Page.Request.QueryString["orderId"];
            this.grdShippingMode = (GridView)FindControl("grdShippingMode");
            this.btnEditMode = ButtonManager.Create(FindControl("btnEditMode"));
            this.btnReturn = ButtonManager.Create(FindControl("btnReturn"));
            // The edit button starts hidden. On first load it is shown only when the order's
            // PaymentStatus is handanPay.
            this.btnEditMode.Visible = false;
            this.grdShippingMode.RowDataBound += new GridViewRowEventHandler(this.grdShippingMode_RowDataBound);

            if (!Page.IsPostBack)
            {
                OrderInfo order = Orders.GetOrderInfo(this.orderId);
                if (order.PaymentStatus == PaymentStatus.handanPay)
                {
                    this.btnEditMode.Visible = true;
                }
                this.BindShippingMode(order);
                
            }
            this.btnEditMode.Click += new EventHandler(this.btnEditMode_Click);
            if (btnReturn != null)
            {
                btnReturn.Click+=new EventHandler(btnReturn_Click);
            }
        }

        void btnReturn_Click(object sender, EventArgs e)
        {
            HttpContext.Current.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { this.orderId }));
        }

        void grdShippingMode_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The order is fetched again for every data row, so a row's radio button is
                // checked only when its ModeId equals the order's current ShippingModeId.
                OrderInfo order = Orders.GetOrderInfo(this.orderId);
                if (order != null)
                {
                    int modeId = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "ModeId"), CultureInfo.InvariantCulture);
                    if (modeId == order.ShippingModeId)
                    {
                        Lanvoza.Web.Controls.GroupRadioButton radioButton = e.Row.FindControl("radioButton") as Lanvoza.Web.Controls.GroupRadioButton;
                        radioButton.Checked = true;
                    }
                }
            }
        }


        private void btnEditMode_Click(object sender, EventArgs e)
        {
            OrderInfo order = Orders.GetOrderInfo(this.orderId);
            ShippingModeInfo selectMode = this.SelectMode;
            if ((order != null) && (selectMode != null))
            {
                // The order is saved only when it allows the MANAGER_MODIFY_ADDRESS action and the
                // checked mode differs from its current one. Otherwise nothing happens and no
                // message is shown.
                if (order.CheckAction(OrderActions.MANAGER_MODIFY_ADDRESS) && (selectMode.ModeId != order.ShippingModeId))
                {
                    order.ShippingModeId = selectMode.ModeId;
                    order.ModeName = selectMode.Name;
                    int weight = order.Weight;
                    // Freight is recalculated by the new mode from the order's RegionId and total
                    // weight and stored as AdjustedFreight.
                    order.AdjustedFreight = selectMode.CalcFreight(order.RegionId, weight);
                    // After a successful update the grid is rebound so the check mark follows the
                    // saved mode. When the update fails, no message is shown.
                    if (Lanvoza.SalesManagement.Components.Orders.UpdateOrderShippingMode(order))
                    {
                        this.BindShippingMode(order);
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Message_Update"), true);
                    }
                }
            }
        }

        public ShippingModeInfo SelectMode
        {

            get
            {
                // Returns the first row whose radio button is checked and reloads that mode by the
                // row's DataKey. When no row is checked it returns null, and the edit handler then
                // does nothing.
                ShippingModeInfo info2 = null;
                Lanvoza.Web.Controls.GroupRadioButton radioButton = new Lanvoza.Web.Controls.GroupRadioButton();
                foreach (GridViewRow row in this.grdShippingMode.Rows)
                {
                    radioButton = (Lanvoza.Web.Controls.GroupRadioButton)row.FindControl("radioButton");
                    if (radioButton.Checked)
                    {
                        info2 = Sales.GetShippingMode((int)this.grdShippingMode.DataKeys[row.RowIndex].Value, true);
                        break;
                    }
                }
                return info2;
            }
        }

        private void BindShippingMode(OrderInfo order)
        {
            // Modes are listed per payment gateway, so the choices depend on the order's
            // PaymentGateway.
            this.grdShippingMode.DataSource = Sales.GetShippingModes(order.PaymentGateway);
            this.grdShippingMode.DataBind();
        }
    }
}
