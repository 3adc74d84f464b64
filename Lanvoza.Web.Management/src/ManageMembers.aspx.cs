/*
 * Admin page for listing, searching, re-ranking, deleting, exporting and upgrading members.
 * AttachChildControls finds the templated controls, wires their events and binds the grid on first
 * load. Later actions that change the data call BindData. BindData rebuilds a UserSearchQuery from
 * the MemberSearch control, the pager and the grid's sort state, then fetches one page. The export
 * handler uses the same search and sort but fetches every row unpaged and writes it straight to
 * the response. Deleting members also removes their accounts from integrated forums. The grid
 * column at index 6 is a rank dropdown shared by BindData and the save handler.
 */
using ASPNET.WebControls;
using Lanvoza.API.Integration;
using Lanvoza.Customers.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.Members)]
    [ParseChildren(true)]
    public class ManageMembers : AdminFramedTemplatedWebControl
    {
        private MemberSearch memberSearch;
        private Pager pager;
        private CustomGridView grdMemberList;
        private IButton lkbDelectCheck;
        private IButton lkbtnSave;
        private IButton btnExport;
        private Dialog dlgToAgent;
        private AgentialRankDropDownList dropAgent;
        private WebCalendar calendrExpires;
        private ExportFieldsCheckBoxList exportFieldsCheckBoxList;
        private ExportFormatRadioButtonList exportFormatRadioButtonList;
        private TextBox txtUserId;
        private IButton btnToAgent;

        protected override void AttachChildControls()
        {
            this.grdMemberList = (CustomGridView) this.FindControl("grdMemberList");
            this.memberSearch = (MemberSearch) this.FindControl("memberSearch");
            this.pager = (Pager) this.FindControl("pager");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lkbtnSave = ButtonManager.Create(this.FindControl("lkbtnSave"));
            this.dlgToAgent = (Dialog) this.FindControl("dlgToAgent");
            // The rank dropdown, expiry calendar, user ID box and the two buttons below are looked
            // up inside the dialog, not the page, so those IDs must exist in the dialog's
            // template.
            this.dropAgent = (AgentialRankDropDownList) this.dlgToAgent.FindControl("dropAgent");
            this.calendrExpires = (WebCalendar) this.dlgToAgent.FindControl("calendrExpires");
            this.txtUserId = (TextBox) this.dlgToAgent.FindControl("txtUserId");
            this.exportFieldsCheckBoxList = (ExportFieldsCheckBoxList) this.FindControl("exportFieldsCheckBoxList");
            this.exportFormatRadioButtonList = (ExportFormatRadioButtonList) this.FindControl("exportFormatRadioButtonList");
            this.btnToAgent = ButtonManager.Create(this.dlgToAgent.FindControl("btnToAgent"));
            this.btnExport = ButtonManager.Create(this.dlgToAgent.FindControl("btnExport"));
            this.memberSearch.ReSearch += new MemberSearch.ReSearchEventHandler(this.memberSearch_ReSearch);
            this.grdMemberList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberList_RowDeleting);
            this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdMemberList_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.lkbtnSave.Click += new EventHandler(this.lkbtnSave_Click);
            this.btnToAgent.Click += new EventHandler(this.btnToAgent_Click);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // Binding only on the first request lets postbacks keep the grid's checkbox and
            // dropdown state for the click handlers to read.
            if (!this.Page.IsPostBack)
            {
                this.dropAgent.DataBind();
                this.BindData();
            }
            // Runs on every request, so the client-side check events are registered even on
            // postbacks that do not rebind the grid.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // With no field chosen a message is shown and no file is written.
            if (this.exportFieldsCheckBoxList.SelectedItem == null)
            {
                this.ShowMsg("请选择需要导出的会员信息", false);
            }
            else
            {
                // values holds the column names used to read each DataRow and texts the matching
                // header captions; both keep the checkbox list order, so header and data columns
                // line up.
                IList<string> values = new List<string>();
                IList<string> texts = new List<string>();
                foreach (ListItem item in this.exportFieldsCheckBoxList.Items)
                {
                    if (item.Selected)
                    {
                        values.Add(item.Value);
                        texts.Add(item.Text);
                    }
                }
                // Same filter and sort as the grid, but GetMembersNoPage returns every matching
                // row instead of one page.
                UserSearchQuery query = this.memberSearch.Item;
                query.SortBy = this.grdMemberList.SortOrderBy;
                query.SortOrder = this.grdMemberList.SortOrder;
                query.IsMemberSearch = true;
                DataTable membersNoPage = MemberManager.GetMembersNoPage(query);
                StringBuilder builder = new StringBuilder();
                // Builds the header line: each caption gets a trailing comma, and at the last
                // caption that comma is swapped for CRLF.
                foreach (string label in texts)
                {
                    builder.Append(label + ",");
                    if (label == texts[texts.Count - 1])
                    {
                        builder = builder.Remove(builder.Length - 1, 1);
                        builder.Append("\r\n");
                    }
                }
                foreach (DataRow row in membersNoPage.Rows)
                {
                    foreach (string fieldName in values)
                    {
                        // Money columns are written unquoted with two decimals, e.g. 1234.5
                        // becomes 1234.50; a DBNull value appends as empty text, leaving an empty
                        // cell.
                        if ((fieldName == "Expenditure") || (fieldName == "Balance"))
                        {
                            if (row[fieldName] == DBNull.Value)
                            {
                                builder.Append(row[fieldName]).Append(",");
                            }
                            else
                            {
                                builder.Append(Convert.ToDouble(row[fieldName]).ToString("F2")).Append(",");
                            }
                        }
                        else
                        {
                            // Every other field is quoted with inner quotes doubled, so A "B" C
                            // becomes "A ""B"" C" and a comma inside it stays within one cell.
                            builder.Append("\"" + row[fieldName].ToString().Replace("\"", "\"\"") + "\"").Append(",");
                        }
                        // At the row's last field the trailing comma is swapped for CRLF, as in
                        // the header.
                        if (fieldName == values[texts.Count - 1])
                        {
                            builder = builder.Remove(builder.Length - 1, 1);
                            builder.Append("\r\n");
                        }
                    }
                }
                // Clearing and then ending the response replaces the page's HTML with the file;
                // Response.End stops the request, so no page output follows the file.
                this.Page.Response.Clear();
                this.Page.Response.Buffer = false;
                // Charset and ContentEncoding are both GB2312, so captions and data are sent as
                // GB2312 bytes.
                this.Page.Response.Charset = "GB2312";
                // Any value other than csv gets the .txt file name and content type.
                if (this.exportFormatRadioButtonList.SelectedValue == "csv")
                {
                    this.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=MemberInfo.csv");
                    this.Page.Response.ContentType = "application/octet-stream";
                }
                else
                {
                    this.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=MemberInfo.txt");
                    this.Page.Response.ContentType = "application/vnd.ms-word";
                }
                this.Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
                this.Page.EnableViewState = false;
                this.Page.Response.Write(builder.ToString());
                this.Page.Response.End();
            }
        }

        private void grdMemberList_ReBindData(object sender)
        {
            this.BindData();
        }

        /// <summary>
        /// Saves a new rank for each checked row, taking the rank from that row's dropdown in the
        /// column at index 6.
        /// </summary>
        private void lkbtnSave_Click(object sender, EventArgs e)
        {
            IDictionary dictionary = new Dictionary<int, int>();
            DropdownColumn column = (DropdownColumn) this.grdMemberList.Columns[6];
            int checkedCount = 0;
            int updatedCount = 0;
            string[] selectedValues = column.SelectedValues;
            // SelectedValues is read in step with the grid rows, so index i gives row i's
            // checkbox, data key and chosen rank.
            for (int i = 0; i < selectedValues.Length; i++)
            {
                if (((CheckBox) this.grdMemberList.Rows[i].FindControl("checkboxCol")).Checked)
                {
                    checkedCount++;
                    int key = (int) this.grdMemberList.DataKeys[i].Value;
                    int rankId = int.Parse(selectedValues[i]);
                    // Maps member ID (the row's data key) to the chosen rank ID.
                    dictionary.Add(key, rankId);
                }
            }
            if (checkedCount == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_Save_No_Check"), false, true);
            }
            else
            {
                updatedCount = MemberManager.UpdateMembersRank(dictionary);
                // Success only when the update count equals the checked count, e.g. 3 checked and
                // 3 updated; with 2 of 3 the failure message shows and the grid is not rebound.
                if (updatedCount == checkedCount)
                {
                    this.BindData();
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Save_Profile_Success"), true);
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_Save_Profile_Fail"), false);
                }
            }
        }

        /// <summary>
        /// Upgrades the member whose ID is typed into the dialog to an agent at the chosen agent
        /// rank, with an expiry date.
        /// </summary>
        private void btnToAgent_Click(object sender, EventArgs e)
        {
            if (!Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.AddAgent))
            {
                // Redirect with endResponse true ends the request here, so the upgrade below runs
                // only for callers holding AddAgent.
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_AccessDenied", Privilege.AddAgent.ToString()), true);
            }
            // With no user ID or no agent rank chosen, the click does nothing and shows no
            // message.
            if (!string.IsNullOrEmpty(this.txtUserId.Text) && this.dropAgent.SelectedValue.HasValue)
            {
                User user = new User();
                user.UserId = Globals.SafeInt(this.txtUserId.Text, 0);
                user.UserRank = new int?(this.dropAgent.SelectedValue.Value);
                DateTime? selectedDate = this.calendrExpires.SelectedDate;
                DateTime now = DateTime.Now;
                // The expiry must lie strictly in the future; a missing date, or one at or before
                // the current time, is rejected and the grid rebound.
                if (!selectedDate.HasValue || selectedDate.Value <= now)
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_MessageError_Time"), false);
                    this.BindData();
                    return;
                }
                // Settings are refreshed before Expires is set on them.
                user.RefreshSettings(new SubSiteSettings());
                user.Settings.Expires = this.calendrExpires.SelectedDate.Value;
                // A starting member rank is created for the new agent only after a successful
                // upgrade.
                if (AgentManager.UpgradeMemberToAgent(user))
                {
                    UserRankInfo userAgentRank = this.ExamplesUserRankInfo(user);
                    MemberManager.CreateMemberRank(userAgentRank);
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_MemberToAgent_Success"), true);
                    this.BindData();
                }
                else
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_MemberToAgent_Error"), false);
                }
            }
        }

        /// <summary>
        /// Builds the starting rank for a newly upgraded agent: a default, member-created,
        /// non-agent rank whose creator is that agent, with a fixed HTML-encoded name, zero points,
        /// an empty description and price settings of SalePrice with operation + and value 0.
        /// </summary>
        private UserRankInfo ExamplesUserRankInfo(User user)
        {
            UserRankInfo userAgentRank = new UserRankInfo();
            userAgentRank.Name = Globals.HtmlEncode("初级会员");
            userAgentRank.CreatorUserId = new int?(user.UserId);
            userAgentRank.Description = "";
            userAgentRank.Point = 0;
            userAgentRank.IsDefault = true;
            userAgentRank.IsMemberCreated = true;
            userAgentRank.IsAgentRank = false;
            userAgentRank.RankId = 0;
            userAgentRank.PriceType = "SalePrice";
            userAgentRank.PriceOperations = "+";
            userAgentRank.PriceValue = 0M;
            return userAgentRank;
        }

        /// <summary>
        /// Deletes the member for the clicked row; if that member no longer loads, nothing is
        /// deleted and no message is shown.
        /// </summary>
        private void grdMemberList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteMembers);
            User user = Users.GetUser((int) this.grdMemberList.DataKeys[e.RowIndex].Value, false);
            if (user != null)
            {
                int deleteResult = Users.DeleteUser(user.UserId);
                // DeleteUser returns 0 on success; any other value shows the generic error and
                // leaves integrated forums alone.
                if (deleteResult != 0)
                {
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_UnKnowError"), false);
                }
                else
                {
                    // For each integration with IsOff and IsUsing set, the member's forum account
                    // is found by username and deleted when one exists (ID above 0).
                    IList<IntegrationForumInfo> list = StoreManager.GetIntegrationForum();
                    foreach (IntegrationForumInfo info in list)
                    {
                        if (info.IsOff && info.IsUsing)
                        {
                            int userID = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).GetUserID(user.Username);
                            if (userID > 0)
                            {
                                IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).DeleteUser(userID);
                            }
                        }
                    }
                    this.BindData();
                    this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
                }
            }
        }

        /// <summary>
        /// Deletes each checked row's member in turn; each user is loaded before its delete so the
        /// username is still there for the forum cleanup.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteMembers);
            int deletedCount = 0;
            foreach (GridViewRow row in this.grdMemberList.Rows)
            {
                if (((CheckBox) row.FindControl("checkboxCol")).Checked)
                {
                    int memberId = Convert.ToInt32(this.grdMemberList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    User user = Users.GetUser(memberId, false);
                    if (Users.DeleteUser(memberId) == 0)
                    {
                        IList<IntegrationForumInfo> list = StoreManager.GetIntegrationForum();
                        foreach (IntegrationForumInfo info in list)
                        {
                            if (info.IsOff && info.IsUsing)
                            {
                                int userID = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).GetUserID(user.Username);
                                if (userID > 0)
                                {
                                    IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).DeleteUser(userID);
                                }
                            }
                        }
                        // Only successful deletes are counted, so if every checked delete fails
                        // the message is the same as with nothing checked.
                        deletedCount++;
                    }
                }
            }
            if (deletedCount == 0)
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else
            {
                this.BindData();
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ManageMembers", "IDS_Message_Delete_Success"), true);
            }
        }

        /// <summary>
        /// The pager has already moved to the new page index, and rebinding fetches that page.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void memberSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts from the first page, since the old page index may be past the
            // end of the new results.
            this.pager.PageIndex = 0;
            this.BindData();
        }

        /// <summary>
        /// Fetches and shows one page of members. The rank column's options are set before DataBind
        /// so each row's dropdown gets them. Page size flows from the search control into the
        /// pager, page index from the pager into the query, and TotalRecords goes back to the
        /// pager.
        /// </summary>
        protected void BindData()
        {
            DropdownColumn column = (DropdownColumn) this.grdMemberList.Columns[6];
            column.DataSource = MemberManager.GetMemberRanks();
            UserSearchQuery item = this.memberSearch.Item;
            this.pager.PageSize = item.PageSize;
            item.PageIndex = this.pager.PageIndex;
            item.SortBy = this.grdMemberList.SortOrderBy;
            item.SortOrder = this.grdMemberList.SortOrder;
            item.IsMemberSearch = true;
            DbQueryResult members = MemberManager.GetMembers(item);
            this.grdMemberList.DataSource = members.Data;
            this.grdMemberList.DataBind();
            this.pager.TotalRecords = members.TotalRecords;
            // Rebinding recreates the rows, so the client check events are registered again for
            // them.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
