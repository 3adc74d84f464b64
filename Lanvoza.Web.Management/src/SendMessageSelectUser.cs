/*
 * Second step of sending a message: members are searched by name, rank and account status, shown
 * in a paged, sortable grid, and sent the title and content carried in the query string. BindData
 * builds a UserSearchQuery from the filter controls, the pager and the grid's sort settings, binds
 * the page and updates the pager total. Sending to checked rows reads user IDs from the grid,
 * while sending to all runs the same query through MemberManager.GetMembersNoPage. Both send paths
 * build parallel sender and receiver lists and pass them to Notices.SendMessage in one call.
 */
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.Components.Validation;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SendMessage)]
    public class SendMessageSelectUser : AdminFramedTemplatedWebControl
    {
        private TextBox txtSearchUserName;
        private PageSizeDropDownList dropPageSize;
        private AccountStatusDropDownList dropAccountStatus;
        private UserRankDropDownList dropMemberRank;

        private CustomGridView userList;
        private Pager pager;

        private IButton btnSearchButton;
        private IButton btnPreviousStep;
        private IButton btnSendSelect;
        private IButton btnSendAll;

        protected override void AttachChildControls()
        {
            txtSearchUserName = (TextBox)this.FindControl("txtSearchUserName");
            dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            // The template control ID here is "AccountStatusDropDownList", not the field name.
            dropAccountStatus = (AccountStatusDropDownList)this.FindControl("AccountStatusDropDownList");
            dropMemberRank = (UserRankDropDownList)this.FindControl("dropMemberRank");

            userList = (CustomGridView)this.FindControl("userList");
            pager = (Pager)this.FindControl("pager");

            btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            btnPreviousStep = ButtonManager.Create(this.FindControl("btnPreviousStep"));
            btnSendSelect = ButtonManager.Create(this.FindControl("btnSendSelect"));
            btnSendAll = ButtonManager.Create(this.FindControl("btnSendAll"));

            userList.Sorting += new GridViewSortEventHandler(userList_Sorting);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);

            btnSearchButton.Click += new EventHandler(btnSearchButton_Click);
            btnPreviousStep.Click += new EventHandler(btnPreviousStep_Click);
            btnSendSelect.Click += new EventHandler(btnSendSelect_Click);
            btnSendAll.Click += new EventHandler(btnSendAll_Click);

            // The two filter lists are bound before BindData so their SelectedValue is set for the
            // first query.
            if (!Page.IsPostBack)
            {
                dropAccountStatus.DataBind();
                dropMemberRank.DataBind();
                BindData();
            }
        }

        /// <summary>
        /// Rebinds with the grid's current SortOrderBy and SortOrder, which BindData reads.
        /// </summary>
        private void userList_Sorting(object sender, GridViewSortEventArgs e)
        {
            BindData();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // A new search starts again from the first page, so a narrower filter cannot leave the
            // pager beyond the last page.
            pager.PageIndex = 0;
            BindData();
        }

        private void btnPreviousStep_Click(object sender, EventArgs e)
        {
            // Sends Title and Content back to the first step; any "~" line-break markers stay in
            // the text passed back.
            Page.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_SendMessage", new object[] { Page.Server.UrlEncode(this.Title), Page.Server.UrlEncode(this.Content) }));
        }

        /// <summary>
        /// Each checked row yields one SendMessageInfo and one ReceiveMessageInfo with the same
        /// addressee, title and content, added at the same position in both lists.
        /// </summary>
        private void btnSendSelect_Click(object sender, EventArgs e)
        {
            IList<SendMessageInfo> sends = new List<SendMessageInfo>();
            IList<ReceiveMessageInfo> receives = new List<ReceiveMessageInfo>();

            foreach (GridViewRow row in userList.Rows)
            {
                CheckBox rememberMe = (CheckBox)row.FindControl("checkboxCol");
                // Rows without the checkbox or the user ID label are skipped rather than throwing.
                if (rememberMe != null && rememberMe.Checked)
                {
                    Label lblUserId = (Label)row.FindControl("lblUserId");
                    if (lblUserId != null)
                    {
                        SendMessageInfo send = new SendMessageInfo();
                        ReceiveMessageInfo receive = new ReceiveMessageInfo();

                        // The user ID comes from the hidden label's text in the row and is
                        // converted by Globals.SafeInt with 0 as the second argument.
                        send.AddresseeId = receive.AddresseeId = Globals.SafeInt(lblUserId.Text, 0);
                        // "~" markers and quotes are removed before encoding, so a title sent as
                        // "Hi~there" is stored as "Hithere".
                        send.Title = receive.Title = Globals.HtmlEncode(this.Title.Replace("~", "").Replace("'", ""));
                        send.PublishContent = receive.PublishContent = Globals.HtmlEncode(this.Content.Replace("~", "").Replace("'", ""));

                        sends.Add(send);
                        receives.Add(receive);
                    }
                }
            }

            // With no checked rows nothing is sent and only the error message is shown.
            if (sends.Count > 0)
            {
                Notices.SendMessage(sends, receives);

                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessageSelectUser", "IDS_SuccessMessage_SendMessages"), true);
                BindData();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessageSelectUser", "IDS_ErrorMessage_SendMessages"), false);
            }
        }

        private void btnSendAll_Click(object sender, EventArgs e)
        {
            IList<SendMessageInfo> sends = new List<SendMessageInfo>();
            IList<ReceiveMessageInfo> receives = new List<ReceiveMessageInfo>();

            // The query is built the same way as in BindData, but recipients come from the query
            // result rather than from checked rows.
            UserSearchQuery query = new UserSearchQuery()
            {
                UserName = txtSearchUserName.Text,
                RankId = dropMemberRank.SelectedValue,
                Status = dropAccountStatus.SelectedValue
            };
            pager.PageSize = query.PageSize = dropPageSize.SelectedValue;
            query.PageIndex = pager.PageIndex;
            query.SortBy = userList.SortOrderBy;
            query.SortOrder = userList.SortOrder;
            DataTable dt = MemberManager.GetMembersNoPage(query);
            foreach (DataRow row in dt.Rows)
            {
                SendMessageInfo send = new SendMessageInfo();
                ReceiveMessageInfo receive = new ReceiveMessageInfo();

                // The "Hi_UserId" column is cast with (int), so it has to hold an int value.
                send.AddresseeId = receive.AddresseeId = (int)row["Hi_UserId"];
                // Only "~" is removed here; on the path from SendMessage, single quotes were
                // already removed before the redirect.
                send.Title = receive.Title = Globals.HtmlEncode(this.Title.Replace("~", ""));
                send.PublishContent = receive.PublishContent = Globals.HtmlEncode(this.Content.Replace("~", ""));

                sends.Add(send);
                receives.Add(receive);
            }

            if (sends.Count > 0)
            {
                Notices.SendMessage(sends, receives);

                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessageSelectUser", "IDS_SuccessMessage_SendMessages"), true);
                BindData();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendMessageSelectUser", "IDS_ErrorMessage_SendMessages"), false);
            }
        }

        /// <summary>
        /// Called on first load, after sorting, paging, searching and sending, so the grid always
        /// reflects the current filters, page and sort.
        /// </summary>
        private void BindData()
        {
            UserSearchQuery query = new UserSearchQuery()
            {
                UserName = txtSearchUserName.Text,
                RankId = dropMemberRank.SelectedValue,
                Status = dropAccountStatus.SelectedValue
            };
            // The same page size goes to the pager and to the query, so the pager's page count
            // matches the rows returned.
            pager.PageSize = query.PageSize = dropPageSize.SelectedValue;
            query.PageIndex = pager.PageIndex;
            query.SortBy = userList.SortOrderBy;
            query.SortOrder = userList.SortOrder;

            DbQueryResult result = MemberManager.GetMembers(query);
            userList.DataSource = result.Data;
            userList.DataBind();
            // The pager gets the total across all pages from the query result, not from the number
            // of rows bound.
            pager.TotalRecords = result.TotalRecords;
            // Runs after every bind, since each bind rebuilds the rows and their checkboxes.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        public string Title
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["Title"]))
                {
                    return Page.Request.QueryString["Title"];
                }
                return string.Empty;
            }
        }

        public string Content
        {
            get
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["Content"]))
                {
                    return Page.Request.QueryString["Content"];
                }
                return string.Empty;
            }
        }
    }
}
