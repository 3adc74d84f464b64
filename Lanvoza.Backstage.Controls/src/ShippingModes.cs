/*
 * Shows every shipping mode in a grid, where an administrator can move a mode up or down, delete
 * one, or delete all ticked ones. AttachChildControls wires the handlers on every request but
 * binds only on the first load, so postbacks use the rows and DataKeys restored from view state.
 * Each handler turns a row index into a mode ID through grdShippingModes.DataKeys and calls
 * OrderManager. It then rebinds through BindData so the grid shows the stored order and set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;

using System.Globalization;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;


namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Lists all shipping modes without paging, with reorder, single delete and checked-row delete.
    /// </summary>
    [PrivilegeCheck(Resource.ShippingModes)]
    [ParseChildren(true)]
    public class ShippingModes : AdminFramedTemplatedWebControl
    {
        private GridView grdShippingModes;
        private IButton lkbDelectCheck;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the control replaces the default skin path.
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Logistics/Skin-ShippingModes.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            grdShippingModes = (GridView)this.FindControl("grdShippingModes");
            lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));

            // Grid events are only wired when the skin contains the grid.
            if (grdShippingModes != null)
            {
                grdShippingModes.RowCommand += new GridViewCommandEventHandler(grdShippingModes_RowCommand);
                this.grdShippingModes.RowDeleting += new GridViewDeleteEventHandler(this.grdShippingModes_RowDeleting);

            }
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);

            if (!this.Page.IsPostBack)
            {
                this.BindData();
            }
            // Registered on every request. BindData registers it again after a rebind.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }

        #region GridView Events

        private void grdShippingModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sort comes from the header row, which has no data key to read.
            if (e.CommandName != "Sort")
            {

                // For a button inside a data row, the naming container is that GridViewRow, and
                // its RowIndex is the index into DataKeys.
                GridViewRow currentRow = (GridViewRow)((Control)e.CommandSource).NamingContainer;
                int rowIndex = currentRow.RowIndex;
                switch (e.CommandName)
                { 
                  case "Fall":
                        if (rowIndex == grdShippingModes.Rows.Count)
                        {
                            return;
                        }
                        // Fall passes the current row's mode ID and then rebinds, so the rows and
                        // DataKeys follow the new sequence.
                        OrderManager.DescShippingModeSequence((int)(grdShippingModes.DataKeys[rowIndex].Value));
                        BindData();
                        break;
                    case "Rise":
                        // The first row cannot move up.
                        if (rowIndex == 0)
                        {
                            return;
                        }
                        // Rise makes the same call as Fall, but with the row above. For rowIndex 2
                        // it passes row 1's mode ID, not the clicked row's ID.
                        OrderManager.DescShippingModeSequence((int)(grdShippingModes.DataKeys[rowIndex - 1].Value));
                        BindData();
                        break;
                    default:
                        break;
                } 

               
            }
        }

        private void grdShippingModes_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The (int) cast unboxes the key, so the key must be a boxed int. If the delete fails,
            // the grid is not rebound and stays as it was.
            if (OrderManager.DeleteShippingMode((int)this.grdShippingModes.DataKeys[e.RowIndex].Value))
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_ErrorMessage_UnKonwError"), false);
            }

        }

        /// <summary>
        /// Each checked mode is deleted on its own. Only successful deletes are counted, and the
        /// grid is rebound only when at least one succeeded.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            int checkedCount = 0;

            foreach (GridViewRow row in this.grdShippingModes.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    // Convert.ToInt32 accepts any convertible key type, while the other handlers
                    // unbox with an (int) cast.
                    int id = Convert.ToInt32(this.grdShippingModes.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);

                    if (OrderManager.DeleteShippingMode(id))
                    {
                        checkedCount += 1;
                    }
                }
            }

            // A failed delete is not counted. If boxes were ticked but every delete failed, the
            // same message shows as when nothing was ticked.
            if (checkedCount > 0)
            {
                // The resource string takes the count as its placeholder, e.g. 3 for three deleted
                // modes.
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_Message_Delete_Success_Number"), checkedCount), true);
                this.BindData();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_ErrorMessage_No_Check"), false, true);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Rereads every mode on each call.
        /// </summary>
        public void BindData()
        {
            // Binding rebuilds Rows and DataKeys from stored data, so the row indices that the
            // next postback sends match the current order.
            grdShippingModes.DataSource = Lanvoza.Common.Order.GetShippingModes();
            grdShippingModes.DataBind();

            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }
        #endregion
    }
}
