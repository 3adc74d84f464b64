/*
 * Works like the SendCouponToUsers page but for agent members, with its own filter fields in place
 * of a MemberSearch control. Search, paging and grid rebinds all go through BindMermberAgents.
 * That method builds a UserSearchQuery from the text boxes, status list, page-size list, pager and
 * grid sort, then loads one page of members. The selection button sends claim codes to the checked
 * rows on the visible page. The other button rebuilds the same query, loads the unpaged result as
 * a DataTable and sends a code for each of its rows.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Controls;
    using Lanvoza.Customers.Components;
    using Lanvoza.Promotions.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.SendCouponToUsers)]
    public class SendCouponToUsersForAgent : AdminFramedTemplatedWebControl
    {
        private TextBox txtUserName;
        private TextBox txtAgentName;
        private AccountStatusDropDownList dropUserStateList;
        private PageSizeDropDownList dropPageSize;
        private IButton btnSearchButton;
        private CustomGridView grdMemberList;
        private Pager pager;
        private LinkButton lbtnSendCouponToUser;
        private LinkButton lbtnSendCouponToSearchUser;

        protected override void AttachChildControls()
        {
            this.txtUserName = (TextBox)this.FindControl("txtUserName");
            this.txtAgentName = (TextBox)this.FindControl("txtAgentName");
            this.dropUserStateList = (AccountStatusDropDownList)this.FindControl("dropUserStateList");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            // ButtonManager.Create wraps the found control as an IButton so its Click can be wired
            // below.
            this.btnSearchButton = ButtonManager.Create(this.FindControl("btnSearchButton"));
            this.grdMemberList = (CustomGridView)this.FindControl("grdMemberList");
            this.pager = (Pager)this.FindControl("pager");
            this.lbtnSendCouponToUser = (LinkButton)this.FindControl("lbtnSendCouponToUser");
            this.lbtnSendCouponToSearchUser = (LinkButton)this.FindControl("lbtnSendCouponToSearchUser");

            this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
            this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdMemberList_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lbtnSendCouponToUser.Click += new EventHandler(this.lbtnSendCouponToUser_Click);
            this.lbtnSendCouponToSearchUser.Click += new EventHandler(this.lbtnSendCouponToSearchUser_Click);
            if (!base.Page.IsPostBack)
            {
                // The status list is bound before the first search because BindMermberAgents reads
                // its SelectedValue.
                if (this.dropUserStateList != null)
                {
                    this.dropUserStateList.DataBind();
                }
                this.BindMermberAgents();
            }
        }
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindMermberAgents();
        }

        private void lbtnSendCouponToUser_Click(object sender, EventArgs e)
        {
            CheckBox checkbox;
            int checkedCount = 0;
            int? userId = null;
            // Coupon id is parsed from the couponId query string, with 0 given as SafeInt's
            // default.
            int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"], 0);
            CouponItemInfo item;
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            foreach (GridViewRow row in this.grdMemberList.Rows)
            {
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                // Rows holds only the current page, so selections on other pages are not sent.
                if (checkbox.Checked)
                {
                    Guid guid = Guid.NewGuid();
                    checkedCount++;
                    userId = (int?)this.grdMemberList.DataKeys[row.DataItemIndex].Value;
                    // Each code is the first 15 of the 32 hex digits of a new Guid with its dashes
                    // removed.
                    item = new CouponItemInfo(couponId, guid.ToString().Replace("-", "").Substring(0, 15), userId, string.Empty, DateTime.Now);
                    couponItems.Add(item);
                }
            }
            // With nothing checked no codes are generated, and only the warning from the shared
            // SendCouponToUsers resource class is shown.
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_UnCheck"), false, true);
            }
            else
            {
                IList<string> sentCodes = Promotion.SendClaimCodes(couponId, couponItems);
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { sentCodes.Count }), true);
            }
        }

        /// <summary>
        /// Builds the query field by field as BindMermberAgents does, so the recipients follow the
        /// current filter fields.
        /// </summary>
        private void lbtnSendCouponToSearchUser_Click(object sender, EventArgs e)
        {
            UserSearchQuery item = new UserSearchQuery();
            // Names are HTML-encoded before going into the query, matching the encoding
            // BindMermberAgents applies for the grid.
            item.AgentName = Globals.HtmlEncode(this.txtAgentName.Text);
            item.UserName = Globals.HtmlEncode(this.txtUserName.Text);
            item.Status = this.dropUserStateList.SelectedValue;
            // This also updates the pager's page size as a side effect.
            item.PageSize = this.pager.PageSize = this.dropPageSize.SelectedValue;
            item.PageIndex = this.pager.PageIndex;
            item.SortBy = this.grdMemberList.SortOrderBy;
            item.SortOrder = this.grdMemberList.SortOrder;
            item.IsAgentMemberSearch = true;
            // Each returned row's hi_UserId column is converted to the member id.
            DataTable table = MemberManager.GetMembersNoPage(item);

            IList<int> userIds = new List<int>();
            foreach (DataRow row in table.Rows)
            {
                userIds.Add(Convert.ToInt32(row["hi_UserId"]));
            }
            int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"], 0);
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            foreach (int userId in userIds)
            {
                Guid guid = Guid.NewGuid();
                CouponItemInfo couponItem = new CouponItemInfo(couponId, guid.ToString().Replace("-", "").Substring(0, 15), new int?(userId), string.Empty, DateTime.Now);
                couponItems.Add(couponItem);
            }
            // An empty table still reaches SendClaimCodes with an empty list; the message shows
            // the count it returns.
            IList<string> sentCodes = Promotion.SendClaimCodes(couponId, couponItems);
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { sentCodes.Count }), true);
        }
        private void btnSearchButton_Click(object sender, EventArgs e)
        {
            // A new search restarts at the first page.
            this.pager.PageIndex = 0;
            this.BindMermberAgents();
        }

        private void grdMemberList_ReBindData(object sender)
        {
            this.BindMermberAgents();
        }
        protected void BindMermberAgents()
        {
            // Column 4 must be a DropdownColumn; its DataSource is reset to the agent member ranks
            // before each DataBind.
            DropdownColumn column = (DropdownColumn)this.grdMemberList.Columns[4];
            column.DataSource = MemberManager.GetAgentMemberRanks();
            UserSearchQuery item = new UserSearchQuery();
            item.AgentName = Globals.HtmlEncode(this.txtAgentName.Text);
            item.UserName = Globals.HtmlEncode(this.txtUserName.Text);
            item.Status = this.dropUserStateList.SelectedValue;
            // The page-size list drives both the pager and the query, e.g. choosing 20 sets both
            // to 20.
            item.PageSize = this.pager.PageSize = this.dropPageSize.SelectedValue;
            item.PageIndex = this.pager.PageIndex;
            item.SortBy = this.grdMemberList.SortOrderBy;
            item.SortOrder = this.grdMemberList.SortOrder;
            // This page sets IsAgentMemberSearch where SendCouponToUsers sets IsMemberSearch.
            item.IsAgentMemberSearch = true;
            DbQueryResult mermbers = MemberManager.GetMembers(item);

            this.grdMemberList.DataSource = mermbers.Data;
            this.grdMemberList.DataBind();
            // The full match count lets the pager size its page links.
            this.pager.TotalRecords = mermbers.TotalRecords;
            // Re-registered after each bind so the checkbox column script covers the new rows.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);

        }

    }
}
