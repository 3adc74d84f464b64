/*
 * Lists shipping modes from Order.GetShippingModes in a skinned GridView and checks the row
 * matching the ShippingModeId of the order named by the OrderId query string. AttachChildControls
 * loads the order, hooks RowDataBound and binds on the first request. ShippingModeId then reads
 * back the checked row's key.
 */
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_ShippingModeTable : TemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_ShippingModeTable";

        private GridView grdShippingMode;


        /// <summary>
        /// Unlike most controls here, this class has no ID override, so a page may replace TagID.
        /// </summary>
        public Common_ShoppingCart_ShippingModeTable()
        {
            // A new OrderInfo lets the row handler compare rows even without an OrderId in the
            // query string.
            order = new OrderInfo();
            base.ID = TagID;
        }

        OrderInfo order;

        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_ShippingModeTable.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {
            if (Page.Request.QueryString["OrderId"] != null)
            {
                order = Order.GetOrderInfo(Page.Request.QueryString["OrderId"].ToString());
            }

            grdShippingMode = (GridView)FindControl("grdShippingMode");
            grdShippingMode.RowDataBound += new GridViewRowEventHandler(grdShippingMode_RowDataBound);

            // Postbacks keep the grid's rows from view state, so the user's selection survives for
            // ShippingModeId.
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void grdShippingMode_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // ModeId is converted using the invariant culture, so a string value such as "3"
                // also equals a ShippingModeId of 3.
                int modeId = System.Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "ModeId"), CultureInfo.InvariantCulture);

                if (modeId == order.ShippingModeId)
                {
                    GroupRadioButton btn = e.Row.FindControl("radioButton") as GroupRadioButton;
                    btn.Checked = true;
                }
            }

        }

        public void BindData()
        {
            grdShippingMode.DataSource = Order.GetShippingModes();
            grdShippingMode.DataBind();
        }

        /// <summary>
        /// Null means no row's radioButton is checked; otherwise this is the first checked row's
        /// data key, which must be a boxed int for the cast to succeed.
        /// </summary>
        public int? ShippingModeId
        {
            get
            {
                int? modeId = null;
                GroupRadioButton btn;
                foreach (GridViewRow row in grdShippingMode.Rows)
                {
                    btn = (GroupRadioButton)row.FindControl("radioButton");
                    if (btn.Checked)
                    {
                        modeId = (int)grdShippingMode.DataKeys[row.RowIndex].Value;
                        break;
                    }
                }
                return modeId;
            }

        }
    }
}
