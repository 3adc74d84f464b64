/*
 * Admin page control that lists shipping methods in a grid and lets the user move a method up or
 * down in display order, delete one row, or delete every checked row. AttachChildControls finds
 * the grid and the bulk-delete button, wires their events, and binds data only on the first
 * request. Each change goes through Sales and is followed by BindData, which reloads the list from
 * Sales. The grid's DataKeys hold each row's shipping method id, which every handler reads by row
 * index.
 */
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;
using Lanvoza.Web.Controls;
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using kindeditor.Net;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.ShippingModesSet)]
    [ParseChildren(true)]
    public class ShippingModes : AdminFramedTemplatedWebControl
	{
        private GridView grdShippingModes;
        private IButton lkbDelectCheck;

        protected override void AttachChildControls()
        {
            this.grdShippingModes = (GridView)this.FindControl("grdShippingModes");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));

            // The row handlers are attached only when the template contains a control named
            // grdShippingModes.
            if (grdShippingModes != null)
            {
                this.grdShippingModes.RowCommand += new GridViewCommandEventHandler(this.grdShippingModes_RowCommand);
                this.grdShippingModes.RowDeleting += new GridViewDeleteEventHandler(this.grdShippingModes_RowDeleting);
            }

            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            if (!Page.IsPostBack)
            {
                // After a change, the handlers call BindData themselves so the grid shows the new
                // order or the removed rows.
                this.BindData();
            }
            // Registered on every request, and again in BindData. This keeps select-all working
            // after any rebind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        #region GridView事件

        /// <summary>
        /// 调整显示顺序
        /// </summary>
        private void grdShippingModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // "Sort" commands are ignored. All other commands are resolved to the row that raised
            // them.
            if (e.CommandName == "Sort")
            {
                return;
            }
            // The command source is a control inside a row, so its NamingContainer is that
            // GridViewRow, whose RowIndex then indexes DataKeys.
            GridViewRow row = (GridViewRow)((Control)e.CommandSource).NamingContainer;
            int rowIndex = row.RowIndex;
            switch (e.CommandName)
            {
                case "Fall":
                    // Same limit as in Regions: the last row has index Rows.Count - 1, so it is
                    // not caught by this test.
                    if (rowIndex == grdShippingModes.Rows.Count)
                    {
                        return;
                    }
                    // The key is cast straight to int, which throws if the data key holds any
                    // other type.
                    Sales.DescShippingModeSequence((int)this.grdShippingModes.DataKeys[rowIndex].Value);
                    this.BindData();
                    return;

                case "Rise":
                    // The first row cannot move up, so Rise on index 0 returns without calling
                    // Sales or rebinding.
                    if (rowIndex == 0)
                    {
                        return;
                    }
                    Sales.AscShippingModeSequence((int)this.grdShippingModes.DataKeys[rowIndex].Value);
                    this.BindData();
                    return;
            }
        }

        /// <summary>
        /// 删除配送方式
        /// </summary>
        private void grdShippingModes_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid is rebound only on success. On failure it keeps its current rows and a
            // general error message is shown.
            if (Sales.DeleteShippingMode((int)this.grdShippingModes.DataKeys[e.RowIndex].Value))
            {
                this.BindData();
                ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_Message_Delete_Success") as string, true);
            }
            else
            {
                ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_ErrorMessage_UnKonwError") as string, false);
            }
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            int deletedCount = 0;
            // Each row is deleted with its own call, and only successful deletes add to the count.
            foreach (GridViewRow row in grdShippingModes.Rows)
            {
                // Every row must contain a CheckBox named checkboxCol, or the cast or the Checked
                // read throws.
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    // Convert.ToInt32 with the invariant culture accepts the key whether it is
                    // stored as a number or as numeric text.
                    if (Sales.DeleteShippingMode(Convert.ToInt32(grdShippingModes.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
                    {
                        deletedCount = deletedCount + 1;
                    }
                }
            }
            // A count of 0 means either nothing was checked or every checked delete failed. Both
            // cases show the same message and skip the rebind.
            if (deletedCount == 0)
            {
                ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_ErrorMessage_No_Check") as string, false, true);
            }
            else
            {
                // The count is formatted into the resource string. For example, 3 successful
                // deletes gives the message's "{0}" the value 3.
                ShowMsg(string.Format(CultureInfo.InvariantCulture, System.Web.HttpContext.GetGlobalResourceObject("ShippingModes", "IDS_Message_Delete_Success_Number") as string, deletedCount), true);
                this.BindData();
            }
        }

        /// <summary>
        /// 绑定配送方式
        /// </summary>
        public void BindData()
        {
            // The grid is reloaded from Sales each time, so row indexes line up with the DataKeys
            // of this bind.
            grdShippingModes.DataSource = Sales.GetShippingModes();
            grdShippingModes.DataBind();
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
        #endregion
    }
}
