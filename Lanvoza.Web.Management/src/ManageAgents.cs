/*
 * Lists agent accounts in a paged, sortable grid where an administrator can filter them, change
 * their ranks, delete them one at a time or in bulk, and download the filtered set as a text file.
 * AttachChildControls finds the templated child controls and wires their events. Each change of
 * search, page or grid state ends in BindData, which merges the search item, the pager index and
 * the grid sort into one query and rebinds the grid. Deletions also remove the matching user from
 * each integrated forum flagged both IsOff and IsUsing. The class requires the AgentList
 * privilege, and the delete paths also check DeleteAgent.
 */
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
    [ParseChildren(true), PrivilegeCheck(Privilege.AgentList)]
    public class ManageAgents : AdminFramedTemplatedWebControl
    {
        private AgentSearch agentSearch;
        private TextBox txtUserName;
        private ASPNET.WebControls.Pager pager;
        private CustomGridView grdAgentList;
        private ExportFieldsCheckBoxList exportFieldsCheckBoxList;
        private ExportFormatRadioButtonList exportFormatRadioButtonList;

        private IButton lkbDelectCheck;
        private IButton lkbtnSave;
        private IButton btnExport;

        protected override void AttachChildControls()
        {
            this.grdAgentList = (CustomGridView)this.FindControl("grdAgentList");
            this.agentSearch = (AgentSearch)this.FindControl("agentSearch");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lkbtnSave = ButtonManager.Create(this.FindControl("lkbtnSave"));
            // The username box sits inside the search control, so it is looked up through
            // agentSearch rather than through this control.
            this.txtUserName = (TextBox)this.agentSearch.FindControl("txtSearchText");
            this.exportFieldsCheckBoxList = (ExportFieldsCheckBoxList)this.FindControl("exportFieldsCheckBoxList");
            this.exportFormatRadioButtonList = (ExportFormatRadioButtonList)this.FindControl("exportFormatRadioButtonList");
            this.btnExport = ButtonManager.Create(this.FindControl("btnExport"));

            this.agentSearch.ReSearch += new AgentSearch.ReSearchEventHandler(this.agentSearch_ReSearch);
            this.grdAgentList.RowDeleting += new GridViewDeleteEventHandler(this.grdAgentList_RowDeleting);
            this.grdAgentList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAgentList_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.lkbtnSave.Click += new EventHandler(this.lkbtnSave_Click);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);

            // On the first request, an AgentName query-string value fills the search box before
            // the initial bind, so the first list is already filtered by it.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["AgentName"]))
                    this.txtUserName.Text = Page.Request.QueryString["AgentName"];
                this.BindData();
            }
            // This runs on every request, postbacks included, so the checkbox column's client-side
            // check-all behaviour stays registered.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when no field is ticked, so an empty export is refused with a
            // message.
            if (this.exportFieldsCheckBoxList.SelectedItem == null)
            {
                this.ShowMsg("请选择需要导出的会员信息", false);
                return;
            }
            // Both lists are filled in the same pass over the items, so the header at each
            // position labels the field at the same position.
            IList<string> fieldNames = new List<string>();
            IList<string> fieldHeaders = new List<string>();
            foreach (ListItem item in this.exportFieldsCheckBoxList.Items)
            {
                if (item.Selected)
                {
                    fieldNames.Add(item.Value);
                    fieldHeaders.Add(item.Text);
                }
            }
            // The export uses the current search filter and grid sort, but it fetches every
            // matching row without paging.
            UserSearchQuery query = this.agentSearch.Item;
            query.SortBy = this.grdAgentList.SortOrderBy;
            query.SortOrder = this.grdAgentList.SortOrder;
            query.IsAgentSearch = true;
            DataTable membersNoPage = MemberManager.GetMembersNoPage(query);
            StringBuilder builder = new StringBuilder();
            foreach (string header in fieldHeaders)
            {
                builder.Append(header + ",");
                // When the last header is reached, the trailing comma is removed and a CRLF is
                // added to end the header line.
                if (header == fieldHeaders[fieldHeaders.Count - 1])
                {
                    builder = builder.Remove(builder.Length - 1, 1);
                    builder.Append("\r\n");
                }
            }
            foreach (DataRow row in membersNoPage.Rows)
            {
                foreach (string fieldName in fieldNames)
                {
                    // Expenditure and Balance are written unquoted with two decimals, so 12.5
                    // becomes 12.50, and a DBNull value writes nothing and leaves the cell empty.
                    // Every other field is wrapped in double quotes with inner quotes doubled, so
                    // a"b is written as "a""b".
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
                        builder.Append("\"" + row[fieldName].ToString().Replace("\"", "\"\"") + "\"").Append(",");
                    }
                    // Ends the data row after the last selected field. fieldNames and fieldHeaders
                    // always have the same count, so fieldHeaders.Count - 1 indexes the last item of
                    // fieldNames.
                    if (fieldName == fieldNames[fieldHeaders.Count - 1])
                    {
                        builder = builder.Remove(builder.Length - 1, 1);
                        builder.Append("\r\n");
                    }
                }
            }
            // The response is cleared and written with GB2312 as both the charset and the content
            // encoding. The selected format changes only the file name and the content type.
            // Response.End stops the rest of the page from running, so no page markup follows the
            // file.
            Page.Response.Clear();
            Page.Response.Buffer = false;
            Page.Response.Charset = "GB2312";
            if (this.exportFormatRadioButtonList.SelectedValue == "csv")
            {
                Page.Response.AppendHeader("Content-Disposition", "attachment;filename=AgentsInfo.csv");
                Page.Response.ContentType = "application/octet-stream";
            }
            else
            {
                Page.Response.AppendHeader("Content-Disposition", "attachment;filename=AgentsInfo.txt");
                Page.Response.ContentType = "application/vnd.ms-word";
            }
            Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Page.EnableViewState = false;
            Page.Response.Write(builder.ToString());
            Page.Response.End();
        }

        private void grdAgentList_ReBindData(object sender)
        {
            this.BindData();
        }

        private void lkbtnSave_Click(object sender, EventArgs e)
        {
            IDictionary agents = new Dictionary<int, int>();
            // Column 6 is the rank dropdown. SelectedValues is read by position, so entry i is
            // taken to belong to grid row i and to DataKeys[i].
            DropdownColumn column = (DropdownColumn)this.grdAgentList.Columns[6];
            int checkedCount = 0;
            int updatedCount = 0;
            string[] selectedValues = column.SelectedValues;
            for (int i = 0; i < selectedValues.Length; i++)
            {
                CheckBox box = (CheckBox)this.grdAgentList.Rows[i].FindControl("checkboxCol");
                // Only checked rows are added to the map of user id to rank id. int.Parse throws
                // on a non-numeric value, and Dictionary.Add throws on a repeated key.
                if (box.Checked)
                {
                    checkedCount++;
                    int key = (int)this.grdAgentList.DataKeys[i].Value;
                    int value = int.Parse(selectedValues[i]);
                    agents.Add(key, value);
                }
            }
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_Save_No_Check"), false, true);
                return;
            }
            updatedCount = MemberManager.UpdateAgentsRank(agents);
            // The save counts as a success only when the update count equals the checked count
            // exactly. For example, 3 checked and 2 updated shows the failure message and does not
            // rebind the grid.
            if (updatedCount == checkedCount)
            {
                this.BindData();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Save_Profile_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_ErrorMessage_Save_Profile_Fail"), false);
            }
        }

        private void grdAgentList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The DeleteAgent privilege is checked before anything is looked up or deleted.
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteAgent);
            // The user is loaded before the delete so that its Username is still available for the
            // forum lookups after the account is gone.
            User user = Users.GetUser((int)this.grdAgentList.DataKeys[e.RowIndex].Value, false);
            // SafeInt returns 0 when the key does not parse, and the guard below then skips the
            // whole deletion.
            int agentId = Globals.SafeInt(this.grdAgentList.DataKeys[e.RowIndex].Value.ToString(), 0);
            if (agentId > 0)
            {
                // A nonzero result from DeleteUser counts as failure: the handler shows an error
                // and returns without touching the forums.
                if (Users.DeleteUser(agentId) != 0)
                {
                    this.ShowMsg("删除代理商失败，不能删除关联了下属会员的代理商", false);
                    return;
                }
                UserQuery query = new UserQuery {
                    ParentUserId = agentId
                };
                IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
                // For each integrated forum flagged both IsOff and IsUsing, the provider looks up
                // the forum's id for this username. That forum user is deleted only when the id is
                // positive.
                foreach (IntegrationForumInfo info in integrationForum)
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
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Delete_Success"), true);
            }
        }

        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.Roles.CheckPrivilege(Privilege.DeleteAgent);
            // Only agents whose DeleteUser returned 0 are counted. Checked rows whose delete
            // failed are skipped without a message, and their forum accounts are left in place.
            int deletedCount = 0;
            foreach (GridViewRow row in this.grdAgentList.Rows)
            {
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    int userId = Convert.ToInt32(this.grdAgentList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    User user = Users.GetUser(userId, false);
                    if (Users.DeleteUser(userId) == 0)
                    {
                        UserQuery query = new UserQuery {
                            ParentUserId = userId
                        };
                        IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
                        foreach (IntegrationForumInfo info in integrationForum)
                        {
                            if (info.IsOff && info.IsUsing)
                            {
                                int forumUserId = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).GetUserID(user.Username);
                                if (forumUserId > 0)
                                {
                                    IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).DeleteUser(forumUserId);
                                }
                            }
                        }
                        deletedCount++;
                    }
                }
            }
            // A zero count covers both cases: nothing was checked, or every checked delete failed.
            // Otherwise the localized message is formatted with the count, and the grid is
            // rebound.
            if (deletedCount == 0)
            {
                this.ShowMsg("删除代理商失败，不能删除关联了下属会员的代理商或者没有选择要删除的代理商", false, true);
            }
            else
            {
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ManageAgents", "IDS_Message_Delete_Number"), new object[] { deletedCount }), true);
                this.BindData();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // The pager already holds the new index, and BindData copies it into the query.
            this.BindData();
        }

        private void agentSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search starts from the first page, so the old index cannot point past the end
            // of the new result set.
            this.pager.PageIndex = 0;
            this.BindData();
        }

        protected void BindData()
        {
            // The rank list is assigned on every bind so the dropdown column has its choices when
            // the grid rows are bound.
            DropdownColumn column = (DropdownColumn)this.grdAgentList.Columns[6];
            column.DataSource = AgentManager.GetAgentialRanks();
            UserSearchQuery item = this.agentSearch.Item;
            // Page size flows from the search item into the pager, while the page index flows the
            // other way, from the pager into the query.
            this.pager.PageSize = item.PageSize;
            item.PageIndex = this.pager.PageIndex;
            item.SortBy = this.grdAgentList.SortOrderBy;
            item.SortOrder = this.grdAgentList.SortOrder;
            item.IsAgentSearch = true;
            DbQueryResult agents = AgentManager.GetAgents(item);
            this.grdAgentList.DataSource = agents.Data;
            this.grdAgentList.DataBind();
            // TotalRecords lets the pager work out its page count. The client checkbox events are
            // registered again after the rows are rebound.
            this.pager.TotalRecords = agents.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
