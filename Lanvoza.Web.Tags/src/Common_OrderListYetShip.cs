/*
 * Shows the orders returned by Orders.GetYetShipOrders in a DataList from an .ascx skin.
 * AttachChildControls applies the column count and direction on every request. On the first
 * request, BindList asks for those orders using the site's OrderShowDays setting.
 */
using System;
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI.WebControls;

    public class Common_OrderListYetShip : AscxTemplatedWebControl
    {
        private DataList dlstList;
        private RepeatDirection repeatDirection = RepeatDirection.Vertical;
        /// <summary>
        /// Backs RepeatColumns despite its name; the default is one column.
        /// </summary>
        private int repeatRows = 1;

        public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }

        public int RepeatColumns
        {
            get
            {
                return this.repeatRows;
            }
            set
            {
                this.repeatRows = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "/ascx/tags/Default/Skin-Common_OrderListYetShip.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstList = (DataList) this.FindControl("dlstList");
            this.dlstList.RepeatColumns = this.RepeatColumns;
            this.dlstList.RepeatDirection = this.RepeatDirection;
            if (!base.Page.IsPostBack)
            {
                this.BindList();
            }
        }

        private void BindList()
        {
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            // A zero or negative OrderShowDays skips both the query and the binding, so the list
            // stays empty; a value of 7 is passed to GetYetShipOrders as 7.
            if (siteSettings.OrderShowDays > 0)
            {
                this.dlstList.DataSource = Orders.GetYetShipOrders(siteSettings.OrderShowDays);
                this.dlstList.DataBind();
            }
        }
    }
}
