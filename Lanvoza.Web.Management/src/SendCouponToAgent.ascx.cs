/*
 * Admin control that sends the coupon named by the couponId query parameter to agents. A search
 * control supplies the query for a paged, sortable agent grid. Either the checked rows or all
 * agents matching the current search each get one new Guid claim code, and the reported count is
 * the size of the list that Promotion.SendClaimCodes returns. Searches, page changes and grid
 * rebind requests all go through BindAgents, which copies paging and sort state into the query
 * before fetching.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(ResourceObject.SendRushAct)]
    public class SendCouponToAgent : AdminFramedTemplatedWebControl
    {
        private AgentSearch agentSearch;
        private Pager pager;
        private CustomGridView grdAgentList;
        private LinkButton lbtnSendCouponToUser;
        private LinkButton lbtnSendCouponToSearchUser;

        /// <summary>
        /// 相关控件绑定
        /// </summary>
        protected override void AttachChildControls()
        {
            this.agentSearch = (AgentSearch)FindControl("agentSearch");


            this.grdAgentList = (CustomGridView)FindControl("grdAgentList");
            this.pager = (Pager)FindControl("pager");
            this.lbtnSendCouponToUser = (LinkButton)FindControl("lbtnSendCouponToUser");
            this.lbtnSendCouponToSearchUser = (LinkButton)FindControl("lbtnSendCouponToSearchUser");
            // These handlers are attached on every request so that postback events reach them.
            this.agentSearch.ReSearch += new AgentSearch.ReSearchEventHandler(this.agentSearch_ReSearch);
            this.grdAgentList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAgentList_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lbtnSendCouponToUser.Click += new EventHandler(lbtnSendCouponToUser_Click);
            this.lbtnSendCouponToSearchUser.Click += new EventHandler(lbtnSendCouponToSearchUser_Click);
            // Agents are bound only on first load. Later binds come from searches, paging or grid
            // rebind requests.
            if (!Page.IsPostBack)
            {
                this.BindAgents();
            }
        }
        /// <summary>
        ///pager 页码索引改变事件
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindAgents();
        }
        /// <summary>
        /// 发送优惠券到选中的分销商
        /// </summary>
        void lbtnSendCouponToUser_Click(object sender, EventArgs e)
        {
            int cbCount = 0;
            int? agentId = null;
            // A missing or unparsable couponId becomes 0, the fallback given to SafeInt.
            int couponId = Globals.SafeInt(Page.Request.QueryString["couponId"], 0);
            CouponItemInfo couponItem;
            IList<CouponItemInfo> couponList = new List<CouponItemInfo>();
            foreach (GridViewRow row in grdAgentList.Rows)
            {
                CheckBox checkRow = (CheckBox)row.FindControl("checkboxCol");
                if (checkRow.Checked)
                {
                    // Each selected agent gets its own new Guid string as its claim code, so codes
                    // never repeat within a send.
                    Guid id = Guid.NewGuid();
                    cbCount++;
                    // The row's data key is read as a nullable int agent id.
                    agentId = (int?)grdAgentList.DataKeys[row.DataItemIndex].Value;
                    couponItem = new CouponItemInfo(couponId, id.ToString(), agentId, string.Empty, DateTime.Now);
                    couponList.Add(couponItem);
                }
            }

            // With no checked row, nothing is sent and a warning is shown instead.
            if (cbCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_UnCheck"), false, true);
            }
            else
            {
                IList<string> result = Promotion.SendClaimCodes(couponId, couponList);
                // The count shown comes from the list SendClaimCodes returns, not from cbCount, so
                // it reports what that call gave back.
                ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { result.Count }), true);
            }
        }
        /// <summary>
        /// 发送优惠券到查询到的分销商
        /// </summary>
        void lbtnSendCouponToSearchUser_Click(object sender, EventArgs e)
        {
            // Targets the agents that GetAgentId returns for the search control's current query,
            // whatever rows are checked on screen.
            UserSearchQuery query = this.agentSearch.Item;
            IList<int> agentIdList = Promotion.GetAgentId(query);
            int couponId = Globals.SafeInt(Page.Request.QueryString["couponId"], 0);
            IList<CouponItemInfo> couponList = new List<CouponItemInfo>();
            foreach (int agentId in agentIdList)
            {
                Guid id = Guid.NewGuid();
                CouponItemInfo couponItem = new CouponItemInfo(couponId, id.ToString(), agentId, string.Empty, DateTime.Now);
                couponList.Add(couponItem);
            }
            // Unlike the checked-row path, there is no empty check here, so SendClaimCodes is
            // called even when no agent matches.
            IList<string> result = Promotion.SendClaimCodes(couponId, couponList);
            ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { result.Count }), true);
        }

        private void agentSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search restarts at the first page so that the old page index is not applied to
            // a different result set.
            this.pager.PageIndex = 0;
            this.BindAgents();
        }

        /// <summary>
        /// 绑定分销商
        /// </summary>
        protected void BindAgents()
        {
            UserSearchQuery query = this.agentSearch.Item;
            // Page size comes from the query, while the page index and sort order come from the
            // pager and grid, so all three stay in step.
            this.pager.PageSize = query.PageSize;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdAgentList.SortOrderBy;
            query.SortOrder = this.grdAgentList.SortOrder;
            query.IsAgentSearch = true;
            DbQueryResult users = AgentManager.GetAgents(query);
            this.grdAgentList.DataSource = users.Data;
            this.grdAgentList.DataBind();
            // The pager needs TotalRecords to compute how many pages exist.
            this.pager.TotalRecords = users.TotalRecords;
            // Check-box client script is re-registered after every bind so that select-all works
            // on the new rows.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void grdAgentList_ReBindData(object sender)
        {
            this.BindAgents();
        }


    }
}
