/*
 * Inbox for site messages that shows received messages in a paged grid. Reply, delete and
 * mark-as-read go through client callbacks, and a postback button deletes the checked rows.
 * BindData queries Notices.GetReceivedMessages with the grid's page and sort settings and passes
 * the totals to the pager. Each action ends by calling BindData, and each callback then renders
 * the grid into its output. A dialog holds a second callback that uses BindDateReply to list the
 * replies already sent for one received message.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;



namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 收件箱
    /// </summary>
    [PrivilegeCheck(Privilege.MyReceiveMessage)]
    public class ReceivedMessages : AdminFramedTemplatedWebControl
    {
        private CallBack GridCallBack;
        private CallBack PagerCallBack;
        private CallBack CB_MessageReply;
        private TemplatedList dlstMessageReply;
        private Grid messagesList;
        private Pager pager;
        private Dialog dialogMessage;
        private IButton btnDeleteSelect;

        /// <summary>
        /// 包含子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            this.GridCallBack = (CallBack)this.FindControl("GridCallBack");
            this.PagerCallBack = (CallBack)this.FindControl("PagerCallBack");
            this.messagesList = (Grid)this.FindControl("messagesList");
            this.pager = (Pager)this.FindControl("pager");
            this.dialogMessage = (Dialog)this.FindControl("dialogMessage");
            this.btnDeleteSelect = ButtonManager.Create(this.FindControl("btnDeleteSelect"));
            // The reply list sits inside the callback panel, which sits inside the dialog, so it
            // is found through both Content containers.
            this.CB_MessageReply = (CallBack)this.dialogMessage.Content.FindControl("CB_MessageReply");
            this.dlstMessageReply = (TemplatedList)this.CB_MessageReply.Content.FindControl("dlstMessageReply");
            this.messagesList.CallBackReBindData += new CallBackReBindDataEventHandler(this.messagesList_CallBackReBindData);
            this.PagerCallBack.Callback += new CallBack.CallbackEventHandler(this.PagerCallBack_Callback);
            this.GridCallBack.Callback += new CallBack.CallbackEventHandler(this.GridCallBack_Callback);
            this.CB_MessageReply.Callback += new CallBack.CallbackEventHandler(this.CB_MessageReply_Callback);
            this.btnDeleteSelect.Click += new EventHandler(btnDeleteSelect_Click);

            if (!Page.IsPostBack)
            {
                // Sort settings from the query string apply only on the first load; later requests
                // keep the grid's own state.
                if (!string.IsNullOrEmpty(this.Page.Request.QueryString["SortOrderBy"]))
                    this.messagesList.SortOrderBy = this.Page.Request.QueryString["SortOrderBy"];
                if (!string.IsNullOrEmpty(this.Page.Request.QueryString["SortOrder"]))
                    this.messagesList.SortOrder = this.Page.Request.QueryString["SortOrder"];

                this.BindData();
                // The reply list is bound once on first load with a fixed id; later ids arrive
                // through CB_MessageReply.
                this.BindDateReply(4);
            }
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Every checked row is deleted, with each message id read from the row's lblMessage label.
        /// Rows that lack the check box or the label are skipped.
        /// </summary>
        void btnDeleteSelect_Click(object sender, EventArgs e)
        {
            IList<long> Messageids = new List<long>();
            foreach (GridViewRow row in this.messagesList.Rows)
            {
                CheckBox cbox = (CheckBox)row.FindControl("checkboxCol");
                if (cbox != null && cbox.Checked)
                {
                    Label lb = (Label)row.FindControl("lblMessage");
                    if (lb != null)
                    {
                        Messageids.Add(Convert.ToInt64(lb.Text));
                    }
                }
            }
            // With nothing checked, no delete runs and a failure message is shown; the grid is
            // rebound in both cases.
            if (Messageids.Count > 0)
            {
                Notices.DeleteReceiedMessages(Messageids);
                ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("ReceiveMessages", "IDS_Message_DeleteSuccess"), true);
            }
            else
            {
                ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("ReceiveMessages", "IDS_Message_DeleteFail"), false, true);
            }
            BindData();
        }

        private void CB_MessageReply_Callback(object sender, CallBackEventArgs e)
        {
            // Parameters[1] carries the received message id. The reply list is rebound for that id
            // and rendered as the callback response.
            BindDateReply(Convert.ToInt64(e.Parameters[1]));
            dlstMessageReply.RenderControl(e.Output);
        }
        private void GridCallBack_Callback(object sender, CallBackEventArgs e)
        {
            // The grid's own callback handling runs first. Parameters[0] then selects the action,
            // and the later entries hold its arguments.
            this.messagesList.CallBackTrigger((CallBack)sender, e);

            //回复站内短信
            if (e.Parameters[0] == "MessageRefer")
            {
                //站内短信ID
                long ReceiveMessageId = Convert.ToInt64(string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1]);
                //标题
                string Title = string.IsNullOrEmpty(e.Parameters[2]) ? string.Empty : e.Parameters[2];
                //内容
                string PublishContent = string.IsNullOrEmpty(e.Parameters[3]) ? string.Empty : e.Parameters[3];
                //发件人
                string AddresseeId = string.IsNullOrEmpty(e.Parameters[4]) ? string.Empty : e.Parameters[4];

                #region 数据验证
                bool CanReply = true;
                // The limits count bytes in the system default encoding, not characters. A title
                // over 100 bytes, content over 3000 bytes, or either one empty blocks the reply.
                if (System.Text.Encoding.Default.GetByteCount(Title) > 100 || string.IsNullOrEmpty(Title))
                {
                    CanReply = false;
                }

                if (System.Text.Encoding.Default.GetByteCount(PublishContent) > 3000 || string.IsNullOrEmpty(PublishContent))
                {
                    CanReply = false;
                }
                // A zero id leaves no message to reply to.
                if (ReceiveMessageId == 0)
                    CanReply = false;

                #endregion

                if (CanReply)
                {
                    SendMessageInfo sendMessage = new SendMessageInfo();
                    // Tildes and single quotes are removed before HTML encoding, and SafeInt turns
                    // a non-numeric addressee id into 0.
                    sendMessage.Title = Globals.HtmlEncode(Title.Replace("~", "").Replace("'", ""));
                    sendMessage.PublishContent = Globals.HtmlEncode(PublishContent.Replace("~", "").Replace("'", ""));
                    sendMessage.ReceiveMessageId = ReceiveMessageId;
                    sendMessage.AddresseeId = Globals.SafeInt(AddresseeId, 0);
                    Notices.ReplyMessage(sendMessage);
                }
                // The grid is rebound and returned even when validation blocked the reply, so the
                // client still receives fresh markup.
                this.BindData();
                this.messagesList.RenderControl(e.Output);
            }
            //删除消息
            else if (e.Parameters[0] == "MessageDelete")
            {
                string MessageId = string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1];
                // SafeInt turns a missing or non-numeric id into 0 before the delete.
                Notices.DeleteReceivedMessage(Globals.SafeInt(MessageId, 0));
                BindData();
                this.messagesList.RenderControl(e.Output);
            }

            else if (e.Parameters[0] == "MessageIsRead")
            {
                string MessageId = string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1];
                // The message is marked as read, and then the refreshed grid is returned.
                Notices.PostMessageIsRead(Globals.SafeInt(MessageId, 0));
                BindData();
                this.messagesList.RenderControl(e.Output);
            }

        }
        private void messagesList_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.BindData();
            this.messagesList.RenderControl(e.Output);
        }

        private void dlstMessageReply_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.BindData();
            this.dlstMessageReply.RenderControl(e.Output);
        }

        private void PagerCallBack_Callback(object sender, CallBackEventArgs e)
        {
            // Only the pager is rendered; no data is queried.
            this.pager.RenderControl(e.Output);
        }

        private void BindData()
        {
            ReceivedMessageQuery query = new ReceivedMessageQuery();
            query.PageIndex = this.messagesList.PageIndex;
            this.pager.PageSize = query.PageSize;
            query.SortBy = this.messagesList.SortOrderBy;
            query.SortOrder = this.messagesList.SortOrder;
            query.LookUserId = 0;
            DbQueryResult result = Notices.GetReceivedMessages(query);
            // When the current page comes back empty, for example after the last message on page 3
            // is deleted, the query runs again for the previous page so the grid still shows rows.
            if (result.Data.Rows.Count > 0)
                this.messagesList.DataSource = result.Data;
            else
            {
                query.PageIndex = this.messagesList.PageIndex - 1;
                result = Notices.GetReceivedMessages(query);
                this.messagesList.DataSource = result.Data;
            }
            this.messagesList.DataBind();
            // The total count and the page size go to both the grid and the pager so that their
            // page counts agree.
            this.pager.TotalRecords = this.messagesList.TotalRecords = result.TotalRecords;
            this.pager.PageSize = this.messagesList.PageSize = query.PageSize;
            this.pager.PageIndex = this.messagesList.PageIndex;
        }

        private void BindDateReply(long messageId)
        {
            // Loads the messages that were sent in reply to the given received message.
            DbQueryResult result = Notices.GetSendedMessagesForReceivedMessage(messageId);
            dlstMessageReply.DataSource = result.Data;
            dlstMessageReply.DataBind();
        }
    }
}
