/*
 * Lists the price templates of the agent whose id comes from the userId query string. An admin can
 * filter them by name, page through them, edit a row's name and remark in place, and delete one or
 * many. Every handler that changes the listing or the data ends by calling BindAgentPriceTemplets.
 * That method rebuilds the query from the page-size list, the pager index, the grid's sort
 * settings and the name box, so those controls together hold the state of the listing. The child
 * controls must be attached before any binding, because binding reads all of them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheckAttribute(Resource.MarketingValues)]	
	[ParseChildren(true)]
    public class AgentPriceTemplets : AdminFramedTemplatedWebControl
	{
        /// <summary>
        /// The grid's DataKeys hold each row's templet id, and the delete and update handlers read
        /// ids from DataKeys by row index rather than from the row's cells.
        /// </summary>
        private CustomGridView grdAgentPriceTemplet;
        private CurrentPage currentPage;
        /// <summary>
        /// The pager's PageIndex feeds the query and is reset to 0 by the search button, and its
        /// PageSize is copied from dropPageSize on every bind.
        /// </summary>
        private Pager pager;
        private Literal litAgent;
        /// <summary>
        /// The name filter, whose trimmed and HTML-encoded text becomes query.TempletName.
        /// </summary>
        private DefaultButtonTextBox txtTempletName;
        private PageSizeDropDownList dropPageSize;
        private IButton btnQueryAgentPriceTemplet;
        private LinkButton lkbDeleteCheck;
        /// <summary>
        /// Uses the default sales skin unless a SkinName was supplied, and sets it before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-AgentPriceTemplets.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            // Each lookup uses a control ID from the skin. Every ID here must exist there, or the
            // event wiring below throws a NullReferenceException on the null field.
            this.grdAgentPriceTemplet = (CustomGridView)this.FindControl("grdAgentPriceTemplet");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.litAgent = (Literal)this.FindControl("litAgent");
            this.txtTempletName = (DefaultButtonTextBox)this.FindControl("txtTempletName");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.btnQueryAgentPriceTemplet = ButtonManager.Create(this.FindControl("btnQueryAgentPriceTemplet"));
            this.lkbDeleteCheck = (LinkButton)FindControl("lkbDeleteCheck");

            // Handlers are attached on every request, postbacks included, because the grid, pager
            // and buttons raise their events only to handlers that are wired again.
            this.grdAgentPriceTemplet.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAgentPriceTemplet_ReBindData);
            this.grdAgentPriceTemplet.RowEditing += new GridViewEditEventHandler(this.grdAgentPriceTemplet_RowEditing);
            this.grdAgentPriceTemplet.RowUpdating += new GridViewUpdateEventHandler(this.grdAgentPriceTemplet_RowUpdating);
            this.grdAgentPriceTemplet.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAgentPriceTemplet_RowCancelingEdit);
            this.grdAgentPriceTemplet.RowDeleting += new GridViewDeleteEventHandler(this.grdAgentPriceTemplet_RowDeleting);
            this.lkbDeleteCheck.Click += new EventHandler(lkbDeleteCheck_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.btnQueryAgentPriceTemplet.Click += new EventHandler(this.btnQueryAgentPriceTemplet_Click);

            // Only the first load binds here, and on postbacks the grid is rebound by the
            // handlers.
            if (!Page.IsPostBack)
            {
                // 0 is the fallback GetUserId passes to SafeInt, and a request with that value is
                // redirected to the agent management page instead of being bound.
                if (this.GetUserId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgents"));
                }
                else
                {
                    UserAgent agent = SystemServices.Users.GetUserAgent(GetUserId, false);
                    AgentialRankInfo agentialRank = Member.GetAgentialRank(agent.AgentRank.Value);
                    // The stored username is decoded before it is encoded so that an already
                    // encoded name is not encoded twice. For example, 'A&amp;B' decodes to 'A&B'
                    // and is written back as 'A&amp;B'. The agent rank name follows in
                    // parentheses.
                    this.litAgent.Text = Lanvoza.SystemServices.Globals.HtmlEncode(Lanvoza.SystemServices.Globals.HtmlDecode(SystemServices.Users.GetUser(this.GetUserId, false).Username)) + "(" + agentialRank.Name + ")";
                    BindAgentPriceTemplets();
                }
            }

            // The client-side check-all scripts are registered on every request, and
            // BindAgentPriceTemplets registers them again after each rebind.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Deletes the single row whose delete command fired, taking its id from DataKeys at
        /// e.RowIndex. On Success the grid is rebound before the success message is shown. Any
        /// other status leaves the grid untouched and shows the unknown-error message.
        /// </summary>
        void grdAgentPriceTemplet_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            PriceTempletActionStatus deleteStatus = PriceTempletActionStatus.UnknowError;
            int templetId = 0;

            templetId = ((int)grdAgentPriceTemplet.DataKeys[e.RowIndex].Value);

            deleteStatus = SalesManager.DeletePriceTemplet(templetId);

            if (deleteStatus == PriceTempletActionStatus.Success)
            {
                this.BindAgentPriceTemplets();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_Message_DeleteAgentPriceTemplet_Success"), true);
                return;
            }

            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_ErrrorMessage_DeleteAgentPriceTemplet_UnKnowError"), false);

        }

        /// <summary>
        /// Collects the ids of every row whose 'checkboxCol' checkbox is ticked and deletes them in
        /// one SalesManager.DeletePriceTemplets call.
        /// </summary>
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            PriceTempletActionStatus actionStatus = PriceTempletActionStatus.UnknowError;
            CheckBox checkBoxItem;
            int checkNum = 0;
            IList<int> deleteprices = new List<int>();
            foreach (GridViewRow row in grdAgentPriceTemplet.Rows)
            {
                checkBoxItem = (CheckBox)row.FindControl("checkboxCol");
                if (checkBoxItem.Checked)
                {
                    checkNum++;
                    deleteprices.Add((int)grdAgentPriceTemplet.DataKeys[row.RowIndex].Value);
                }
            }
            // checkNum always equals deleteprices.Count, so with nothing ticked no delete call is
            // made and only a warning is shown.
            if (checkNum == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else
            {
                actionStatus = SalesManager.DeletePriceTemplets(deleteprices);
                if (actionStatus == PriceTempletActionStatus.Success)
                {
                    BindAgentPriceTemplets();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_Message_DeleteCheck_Success"), true);
                    return;
                }

                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_ErrorMessage_DeleteCheck_UnKnowError"), false);

            }
        }

        /// <summary>
        /// Setting EditIndex to -1 takes the grid out of edit mode, and the rebind lets it render
        /// the read-only templates again.
        /// </summary>
        private void grdAgentPriceTemplet_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdAgentPriceTemplet.EditIndex = -1;
            BindAgentPriceTemplets();
        }

        /// <summary>
        /// Builds a PriceTempletInfo from the edited row's text boxes, validates it, saves it and
        /// then leaves edit mode.
        /// </summary>
        private void grdAgentPriceTemplet_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            PriceTempletInfo priceTemplet = null;
            PriceTempletActionStatus updateStatus = PriceTempletActionStatus.UnknowError;
            // Parsing with InvariantCulture keeps the id conversion independent of the request
            // culture.
            int templetId = Convert.ToInt32(grdAgentPriceTemplet.DataKeys[e.RowIndex].Value,System.Globalization.CultureInfo.InvariantCulture); 
            TextBox txtTempletName = (TextBox)this.grdAgentPriceTemplet.Rows[e.RowIndex].FindControl("txtEditTempletName");
            TextBox txtTempletRemark = (TextBox)this.grdAgentPriceTemplet.Rows[e.RowIndex].FindControl("txtEditTempletRemark");
            // Name and remark are trimmed and HTML-encoded before validation, so validation and
            // storage both work on the encoded text. For example, 'A&B' becomes 'A&amp;B'.
            string templetName = Globals.HtmlEncode(txtTempletName.Text.Trim().ToString());
            string templetRemark = Globals.HtmlEncode(txtTempletRemark.Text.Trim().ToString());
            priceTemplet = new PriceTempletInfo(templetId, templetName, templetRemark);

            // Enterprise Library validation runs the rules declared for PriceTempletInfo, and
            // every failure message is formatted and joined into one message. The early return
            // keeps the row in edit mode with the entered text.
            ValidationResults results = Validation.Validate<PriceTempletInfo>(priceTemplet);
            if (!results.IsValid)
            {
                string message = string.Empty;

                foreach (ValidationResult result in results)
                {
                    message += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
                return;
            }

            // Only UnknowError produces a message here. For any other status the row leaves edit
            // mode and the grid is rebound from storage.
            updateStatus = SalesManager.UpdatePriceTemplet(priceTemplet);
            if (updateStatus == PriceTempletActionStatus.UnknowError)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AgentPriceTemplets", "IDS_ErrorMessage_EditAgentPriceTemplet_UnKnowError"), false);
            }
            this.grdAgentPriceTemplet.EditIndex = -1;
            BindAgentPriceTemplets();
        }

        private void grdAgentPriceTemplet_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // GridView needs a rebind after EditIndex changes before it renders the edit template
            // for the chosen row.
            this.grdAgentPriceTemplet.EditIndex = e.NewEditIndex;
            BindAgentPriceTemplets();
        }


        /// <summary>
        /// Raised by CustomGridView when it needs its data again, and rebinds with the current
        /// filter, page and sort.
        /// </summary>
        private void grdAgentPriceTemplet_ReBindData(object sender)
        {
        
            this.BindAgentPriceTemplets();
        }

        private void btnQueryAgentPriceTemplet_Click(object sender, EventArgs e)
        {
            // A new search starts on the first page, since the old index may lie beyond the end of
            // the filtered result.
            this.pager.PageIndex = 0;
            this.BindAgentPriceTemplets();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindAgentPriceTemplets();
        }

            
        /// <summary>
        /// Runs one paged query for the agent from GetUserId and refreshes the grid, pager and page
        /// counter from its RecordTable.
        /// </summary>
        public void BindAgentPriceTemplets()
            {
            PriceTempletQuery query = new PriceTempletQuery();
            Pagination pagination = new Pagination();
            RecordTable priceTable = new RecordTable();
            // The drop-down's page size goes to both the query and the pager, so the pager counts
            // pages with the same size as the rows fetched.
            query.Page.PageSize = this.dropPageSize.SelectedValue;
            this.pager.PageSize = this.dropPageSize.SelectedValue;
            query.Page.PageIndex = this.pager.PageIndex;
            // Sort column and direction are taken from the grid, so a rebind keeps the current
            // sort.
            query.Page.SortBy = grdAgentPriceTemplet.SortOrderBy;
            query.Page.SortOrder = grdAgentPriceTemplet.SortOrder;
            // The filter text is encoded the same way RowUpdating encodes names before saving, so
            // a search for 'A&B' is sent as 'A&amp;B'.
            query.TempletName = Globals.HtmlEncode(this.txtTempletName.Text.Trim().ToString());
            priceTable = SalesManager.GetAgentPriceTemplets(this.GetUserId, query);
            grdAgentPriceTemplet.DataSource = priceTable.Items;
            grdAgentPriceTemplet.DataBind();
            // The total record count from the query feeds both the pager and the counter.
            // TotalPages is computed only after the pager has the new total and page size.
            this.pager.TotalRecords = currentPage.TotalRecords = priceTable.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// The agent id from the userId query string is read again on every access, with 0 as the
        /// fallback passed to SafeInt.
        /// </summary>
        protected int GetUserId
        {
            get { return Globals.SafeInt(Page.Request.QueryString["userId"], 0); }
        }
    }
}
