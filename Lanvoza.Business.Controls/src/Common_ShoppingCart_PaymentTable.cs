/*
 * Lists payment modes in a skinned GridView and marks the mode stored on the order named by the
 * OrderId query string. AttachChildControls loads that order, hooks RowDataBound and binds on the
 * first request. Each bound row compares its gateway with the order's, and the Gateway property
 * later reads back whichever radio button is checked.
 */
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using System;
using System.Collections.Generic;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_PaymentTable : TemplatedWebControl
    {
        public const string TagID = "grd_Common_ShoppingCart_PaymentTable";

        private GridView grdPayment;

        public Common_ShoppingCart_PaymentTable()
        {
            // Starts as a new OrderInfo, so the row handler has an order object to compare against
            // even when the query string carries no OrderId.
            order = new OrderInfo();
            base.ID = TagID;
        }

        OrderInfo order;

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Tags/Common_ShoppingCart/Skin-Common_ShoppingCart_PaymentTable.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);


        }

        protected override void AttachChildControls()
        {
            // Without an OrderId in the query string, the order keeps the OrderInfo created in the
            // constructor.
            if (Page.Request.QueryString["OrderId"] != null)
            {
                order = Order.GetOrderInfo(Page.Request.QueryString["OrderId"].ToString());
            }
            grdPayment = (GridView)FindControl("grdPayment");
            // The handler is attached before BindData, so the very first binding already marks the
            // order's gateway.
            grdPayment.RowDataBound += new GridViewRowEventHandler(grdPayment_RowDataBound);
            // Postbacks skip rebinding, so rows and radio states come back from view state and
            // Gateway reads the user's choice.
            if (!Page.IsPostBack)
            {
                BindData();
            }


        }

        public void BindData()
        {
            IList<PaymentModeInfo> modes = UserControlPanel.GetPayments();
            IList<PaymentModeInfo> shownModes = new List<PaymentModeInfo>();
            // Anonymous users and managers are never offered the AdvanceAccount gateway; all other
            // users see every mode.
            if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
            {
                foreach (PaymentModeInfo modeInfo in modes)
                {
                    // This match is case-sensitive, unlike the selection test in the row handler.
                    if (modeInfo.Gateway != "AdvanceAccount")
                    {
                        shownModes.Add(modeInfo);
                    }
                }
            }
            else
            {
                shownModes = modes;
            }
            grdPayment.DataSource = shownModes;
            grdPayment.DataBind();
        }

        private void grdPayment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                string gateway = (string)DataBinder.Eval(e.Row.DataItem, "Gateway");
                // This comparison ignores case and uses the invariant culture. For example, a row
                // Gateway of "ABC" matches an order gateway of "abc", and that row's radButton is
                // checked.
                if (string.Compare(gateway, order.PaymentGateway, true, CultureInfo.InvariantCulture) == 0)
                {
                    GroupRadioButton btn = e.Row.FindControl("radButton") as GroupRadioButton;
                    btn.Checked = true;
                }

            }


        }

        /// <summary>
        /// Returns the data key of the first row whose radButton is checked, or null when no radio
        /// button is checked or the grid has no rows.
        /// </summary>
        public string Gateway
        {
            get
            {
                string id = null;
                GroupRadioButton btn = new GroupRadioButton();
                foreach (GridViewRow row in grdPayment.Rows)
                {
                    btn = (GroupRadioButton)row.FindControl("radButton");
                    if (btn.Checked)
                    {
                        id = (string)grdPayment.DataKeys[row.RowIndex].Value;
                        break;
                    }
                }
                return id;
            }
        }
    }
}
