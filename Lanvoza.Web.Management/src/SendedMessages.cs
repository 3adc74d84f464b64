/*
 * Shows the sent messages page by page and deletes them either one row at a time or by checked
 * rows. Each message ID is read from the text of the row's lblMessage label and converted to a
 * long. After any deletion BindData reloads the current page; if that page is empty, it queries
 * the page before it.
 */
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SendedMessages)]
    public class SendedMessages : AdminFramedTemplatedWebControl
    {
        private Grid messagesList;
        private Pager pager;
        private Dialog dialogMessage;

        private IButton btnDeleteSelect;

        protected override void AttachChildControls()
        {
            messagesList = FindControl("messagesList") as Grid;
            pager = FindControl("pager") as Pager;
            dialogMessage = FindControl("dialogMessage") as Dialog;

            btnDeleteSelect = ButtonManager.Create(FindControl("btnDeleteSelect"));

            // Single-row deletion is handled in RowDeleting, before the grid performs any
            // data-source delete of its own.
            messagesList.RowDeleting += new GridViewDeleteEventHandler(messagesList_RowDeleted);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            btnDeleteSelect.Click += new EventHandler(btnDeleteSelect_Click);

            if (!Page.IsPostBack)
            {
                // Binding only on first load keeps the checkbox states from view state for
                // btnDeleteSelect_Click on postback.
                BindData();
            }

            // Registered on every request, postbacks included.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void messagesList_RowDeleted(object sender, GridViewDeleteEventArgs e)
        {
            Label lblMessage = (Label)messagesList.Rows[e.RowIndex].FindControl("lblMessage");
            if (lblMessage != null)
            {
                // Convert.ToInt64 throws FormatException if the label does not hold a number.
                Notices.DeleteSendedMessage(Convert.ToInt64(lblMessage.Text));
            }
            BindData();
        }

        private void btnDeleteSelect_Click(object sender, EventArgs e)
        {
            // The IDs of all checked rows are collected and deleted in one
            // Notices.DeleteSendedMessages call.
            IList<long> messagesIds = new List<long>();
            foreach (GridViewRow row in messagesList.Rows)
            {
                CheckBox rememberMe = (CheckBox)row.FindControl("checkboxCol");
                if (rememberMe != null && rememberMe.Checked)
                {
                    Label lblMessage = (Label)row.FindControl("lblMessage");
                    if (lblMessage != null)
                    {
                        messagesIds.Add(Convert.ToInt64(lblMessage.Text));
                    }
                }
            }

            // With no checked rows nothing is deleted and an error message is shown.
            if (messagesIds.Count > 0)
            {
                Notices.DeleteSendedMessages(messagesIds);
                BindData();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendedMessages", "IDS_Message_DeleteSuccess"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendedMessages", "IDS_Message_DeleteFail"), false, true);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            SendedMessageQuery query = new SendedMessageQuery()
            {
                PageIndex = pager.PageIndex
            };
            // The page size is not set here; it comes from the query object and is copied to the
            // pager.
            pager.PageSize = query.PageSize;
            DbQueryResult result = Notices.GetSendedMessages(query);
            // After the last row of a page is deleted, the page comes back empty, so the previous
            // page is queried: deleting the only row on page index 3 shows page index 2.
            if (result.Data.Rows.Count > 0)
            {
                messagesList.DataSource = result.Data;
            }
            else
            {
                query.PageIndex = query.PageIndex - 1;
                result = Notices.GetSendedMessages(query);
                messagesList.DataSource = result.Data;
            }
            messagesList.DataBind();
            // The total comes from whichever query filled the grid, and it is given to both the
            // pager and the grid.
            pager.TotalRecords = messagesList.TotalRecords = result.TotalRecords;
            pager.PageSize = messagesList.PageSize = query.PageSize;
        }
    }
}
