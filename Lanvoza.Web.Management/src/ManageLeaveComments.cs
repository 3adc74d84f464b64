/*
 * Lets an administrator moderate visitor leave comments: switch the feature on or off, reply to
 * comments, and delete comments or replies. Replies and deletes go through client callbacks that
 * re-render the list without a full postback. The two radio buttons post back and save
 * EnableLeaveComment to the site settings, and show or hide the list panel to match. Each
 * successful data change ends in BindList, followed by rendering the list into the callback
 * output. Sort column and direction are kept in ViewState and are set once from the query string
 * on the first request.
 */
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.LeaveList)]
    public class ManageLeaveComments : AdminFramedTemplatedWebControl
    {
        private TemplatedList dlstLeaveComments;
        private ASPNET.WebControls.Pager pager;
        private Dialog DialogLeaveComment;
        private ASPNET.WebControls.CallBack CB_dlstLeaveComments;
        private ASPNET.WebControls.CallBack CB_Pager;
        private HtmlInputText txtLeaveId;
        private HtmlGenericControl divLeaveComments;
        private RadioButton radiobtnOpenLeave;
        private RadioButton radiobtnCloseLeave;

        protected override void AttachChildControls()
        {
            this.CB_dlstLeaveComments = (ASPNET.WebControls.CallBack)this.FindControl("CB_dlstLeaveComments");
            this.CB_Pager = (ASPNET.WebControls.CallBack)this.FindControl("CB_Pager");
            this.dlstLeaveComments = (TemplatedList)this.FindControl("dlstLeaveComments");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.DialogLeaveComment = (Dialog)this.FindControl("DialogLeaveComment");
            this.divLeaveComments = (HtmlGenericControl)this.FindControl("divLeaveComments");

            // The hidden id box is inside the dialog's content, so it is found through
            // DialogLeaveComment.Content.
            this.txtLeaveId = (HtmlInputText)this.DialogLeaveComment.Content.FindControl("txtLeaveId");

            this.radiobtnOpenLeave = (RadioButton)this.FindControl("radiobtnOpenLeave");
            this.radiobtnCloseLeave = (RadioButton)this.FindControl("radiobtnCloseLeave");

            this.radiobtnOpenLeave.CheckedChanged += new EventHandler(this.radiobtnOpenLeave_CheckedChanged);
            this.radiobtnCloseLeave.CheckedChanged += new EventHandler(this.radiobtnCloseLeave_CheckedChanged);
            this.CB_dlstLeaveComments.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_dlstLeaveComments_Callbak);
            this.CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callbak);
            this.dlstLeaveComments.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.dlstLeaveComments_CallBackReBindData);
            if (!Page.IsPostBack)
            {
                // The initial state comes from the site settings: exactly one radio button is
                // checked, and the list panel is visible only when comments are enabled.
                this.txtLeaveId.Style.Add("display", "none");
                SiteSettings masterSettings = HiContext.Current.SiteSettings;
                this.radiobtnCloseLeave.AutoPostBack = true;
                this.radiobtnOpenLeave.AutoPostBack = true;
                this.radiobtnOpenLeave.Checked = masterSettings.EnableLeaveComment;
                this.radiobtnCloseLeave.Checked = !masterSettings.EnableLeaveComment;
                this.divLeaveComments.Visible = masterSettings.EnableLeaveComment;
                // Sort values from the query string are stored through the ViewState-backed
                // properties, so later callbacks and rebinds reuse them.
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrderBy"]))
                {
                    this.SortOrderBy = Page.Request.QueryString["SortOrderBy"];
                }
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrder"]))
                {
                    this.SortOrder = Page.Request.QueryString["SortOrder"];
                }
                this.BindList();
            }
        }

        private void dlstLeaveComments_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            // The list is rebound and its markup written straight into the callback output, so the
            // client can replace the list.
            this.BindList();
            this.dlstLeaveComments.RenderControl(e.Output);
        }


        public void radiobtnOpenLeave_CheckedChanged(object sender, EventArgs e)
        {
            // The handler acts only when this button is the one now checked, so the setting is
            // written once per switch.
            if (this.radiobtnOpenLeave.Checked)
            {
                SiteSettings masterSettings = HiContext.Current.SiteSettings;
                masterSettings.EnableLeaveComment = true;
                SiteSettingsManager.Save(masterSettings);
                // Enabling shows the panel and rebinds it, so it holds current data.
                this.divLeaveComments.Visible = true;
                this.BindList();
            }
        }

        public void radiobtnCloseLeave_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radiobtnCloseLeave.Checked)
            {
                SiteSettings masterSettings = HiContext.Current.SiteSettings;
                masterSettings.EnableLeaveComment = false;
                SiteSettingsManager.Save(masterSettings);
                // Disabling only hides the panel; the list is not rebound.
                this.divLeaveComments.Visible = false;
            }
        }

        public void CB_dlstLeaveComments_Callbak(object sender, CallBackEventArgs e)
        {
            // The list's own callback handling runs before the action named in Parameters[0] is
            // dispatched.
            this.dlstLeaveComments.CallBackTrigger((ASPNET.WebControls.CallBack)sender, e);
            if (e.Parameters[0] == "ReplyRefer")
            {
                // Missing parameters become empty strings, which the checks below reject.
                string postid = string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1];
                string title = string.IsNullOrEmpty(e.Parameters[2]) ? string.Empty : e.Parameters[2];
                string content = string.IsNullOrEmpty(e.Parameters[3]) ? string.Empty : e.Parameters[3];
                bool valid = true;
                // The limits are measured in bytes under Encoding.Default, not in characters. The
                // title must be non-empty and at most 100 bytes, the content non-empty and at most
                // 3000 bytes, and a post id must be present.
                if (Encoding.Default.GetByteCount(title) > 100 || string.IsNullOrEmpty(title))
                {
                    valid = false;
                }
                if (Encoding.Default.GetByteCount(content) > 3000 || string.IsNullOrEmpty(content))
                {
                    valid = false;
                }
                if (string.IsNullOrEmpty(postid))
                {
                    valid = false;
                }
                if (valid)
                {
                    // Title and content are HTML-encoded before they are stored, and the reply is
                    // attributed to the current user. A non-numeric post id becomes 0.
                    LeaveCommentReplyInfo info = new LeaveCommentReplyInfo {
                        ReplyTitle = Globals.HtmlEncode(title),
                        ReplyContent = Globals.HtmlEncode(content),
                        LeaveId = Globals.SafeInt(postid, 0),
                        UserId = HiContext.Current.User.UserId
                    };
                    // The list is re-rendered only when the insert succeeds; an invalid or failed
                    // reply writes nothing to the callback output.
                    if (Notices.InsertLeaveCommentReply(info))
                    {
                        this.BindList();
                        this.dlstLeaveComments.RenderControl(e.Output);
                    }
                }
            }
            else if (e.Parameters[0] == "LeaveDelete")
            {
                string leaveId = string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1];
                // An id that does not parse becomes 0 through SafeInt. As with replies, output is
                // written only when the delete reports success.
                if (Notices.DeleteLeaveComment(Globals.SafeInt(leaveId, 0)))
                {
                    this.BindList();
                    this.dlstLeaveComments.RenderControl(e.Output);
                }
            }
            else if (e.Parameters[0] == "ReplyDelete")
            {
                string strreplyId = string.IsNullOrEmpty(e.Parameters[1]) ? string.Empty : e.Parameters[1];
                if (Notices.DeleteLeaveCommentReply(Globals.SafeInt(strreplyId, 0)))
                {
                    this.BindList();
                    this.dlstLeaveComments.RenderControl(e.Output);
                }
            }
        }

        public void CB_Pager_Callbak(object sender, CallBackEventArgs e)
        {
            // Only the pager is re-rendered, with its current state; the list is not rebound.
            this.pager.RenderControl(e.Output);
        }

        private void BindList()
        {
            LeaveCommentQuery query = new LeaveCommentQuery();
            // The page index comes from the pager, while the page size comes from the query's
            // default and is pushed to the pager.
            query.PageIndex = this.pager.PageIndex;
            this.pager.PageSize = query.PageSize;
            query.SortOrder = this.SortOrder;
            query.SortBy = this.SortOrderBy;
            DbQueryResult leaveComments = Notices.GetLeaveComments(query);
            // When the requested page returns no rows, for example after its only comment was
            // deleted, the previous page is fetched instead so the list is not left empty.
            if (((DataSet)leaveComments.Data).Tables[0].Rows.Count > 0)
            {
                this.dlstLeaveComments.DataSource = leaveComments.Data;
            }
            else
            {
                query.PageIndex = this.pager.PageIndex - 1;
                leaveComments = Notices.GetLeaveComments(query);
                this.dlstLeaveComments.DataSource = leaveComments.Data;
            }
            this.dlstLeaveComments.DataBind();
            // Totals and page size are copied to both controls. The pager then takes its index
            // back from the list so the two agree after a step back.
            this.pager.TotalRecords = this.dlstLeaveComments.TotalRecords = leaveComments.TotalRecords;
            this.pager.PageSize = this.dlstLeaveComments.PageSize = query.PageSize;
            this.pager.PageIndex = this.dlstLeaveComments.PageIndex;
        }

        public string SortOrderBy
        {
            get
            {
                // Returns an empty string rather than null when no sort has been set.
                if (this.ViewState["SortOrderBy"] == null)
                {
                    return string.Empty;
                }
                return (string)this.ViewState["SortOrderBy"];
            }
            set
            {
                this.ViewState["SortOrderBy"] = value;
            }
        }

        public string SortOrder
        {
            get
            {
                if (this.ViewState["SortOrder"] == null)
                {
                    return string.Empty;
                }
                return (string)this.ViewState["SortOrder"];
            }
            set
            {
                this.ViewState["SortOrder"] = value;
            }
        }
    }
}
