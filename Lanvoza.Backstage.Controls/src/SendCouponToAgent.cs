/*
 * Admin control that issues claim codes for one coupon to agents. The recipients are either the
 * agents ticked on the current grid page or every agent matching the current search. BindSearCh is
 * the single path that fills the grid. It copies the page size from the search criteria into the
 * pager and the page index and sort from the pager and grid into the query, fetches one page
 * through MemberManager.GetAgents and updates both paging displays. Search, page-change and
 * grid-rebind events all lead back to it. Both send handlers build one item per agent with a fresh
 * GUID claim code and pass the items to SalesManager.SendClaimCodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// MethodBase 发送优惠券给经销商
    /// </summary>
    [PrivilegeCheck(Resource.Backstage_SendCouponToUsers)]
    [System.Web.UI.ParseChildren(true)]
    public class SendCouponToAgent : AdminFramedTemplatedWebControl
    {
        private AgentSearch agentSearch;
        private Pager pager;
        private CurrentPage currentPage;
        private CustomGridView grdAgentList;
        private LinkButton lbtnSendCouponToUser;
        private LinkButton lbtnSendCouponToSearchUser;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-SendCouponToAgent.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.agentSearch = (AgentSearch)FindControl("agentSearch");
            this.grdAgentList = (CustomGridView)FindControl("grdAgentList");
            this.pager = (Pager)FindControl("pager");
            this.currentPage = (CurrentPage)FindControl("currentPage");
            this.lbtnSendCouponToUser = (LinkButton)FindControl("lbtnSendCouponToUser");
            this.lbtnSendCouponToSearchUser = (LinkButton)FindControl("lbtnSendCouponToSearchUser");
            // Events are wired on every request, before the first-load check, so postbacks from
            // the search, pager, grid and buttons reach their handlers.
            this.agentSearch.ReSearch += new AgentSearch.ReSearchEventHandler(agentSearch_ReSearch);
            this.grdAgentList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdAgentList_ReBindData);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.lbtnSendCouponToUser.Click += new EventHandler(lbtnSendCouponToUser_Click);
            this.lbtnSendCouponToSearchUser.Click += new EventHandler(lbtnSendCouponToSearchUser_Click);
            if (!this.Page.IsPostBack)
            {
                // The first load needs couponId and binds the first page. On postbacks the grid
                // rows come back from view state, which the tick-based send relies on.
                if (this.Page.Request.QueryString["couponId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                BindSearCh();
            }
            // The client check-all script is registered on every request, because a postback may
            // render the grid without rebinding it.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }     

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearCh();
        }

        private void lbtnSendCouponToUser_Click(object sender, EventArgs e)
        {
            CheckBox chkControl;
            int selectedCount = 0;//标记是否有选择
            int? userId;//选择的用户Id
            userId = null;
            // A couponId that does not parse becomes 0.
            int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
            CouponItemInfo couponItem = new CouponItemInfo();
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            foreach (GridViewRow row in grdAgentList.Rows)//从每行取得该行是否选择.
            {
                // The agent id comes from the grid's data key for the row. It is parsed for every
                // row but used only when that row's checkbox is ticked.
                userId = int.Parse(grdAgentList.DataKeys[row.DataItemIndex].Value.ToString(), CultureInfo.InvariantCulture);
                chkControl = (CheckBox)row.FindControl("checkboxCol");
                if (chkControl.Checked == true)
                {
                    Guid claimcode = Guid.NewGuid();
                    selectedCount += 1;
                    couponItem = new CouponItemInfo(couponId, claimcode.ToString(), userId, string.Empty, System.DateTime.Now.ToUniversalTime());
                    couponItems.Add(couponItem);
                }
            }
            // If nothing is ticked, a warning is shown and nothing is sent.
            if (selectedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_UnCheck"), false,true);
                return;
            }
            IList<string> claimCoupon;
            claimCoupon = SalesManager.SendClaimCodes(couponId, couponItems);
            // The reported count is the number of codes that SendClaimCodes returns, not the
            // number of ticked rows.
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), claimCoupon.Count),true);            
            
        }

        private void lbtnSendCouponToSearchUser_Click(object sender, EventArgs e)
        {
            AgentQuery querymodel = this.agentSearch.Item;
            // Uses the current search criteria rather than the grid, so matching agents on other
            // pages are included as well.
            IList<int> idList = SalesManager.GetAgentId(querymodel);
            int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            // An empty id list still leads to a SendClaimCodes call with no items.
            foreach (int userId in idList)
            {                
                Guid claimcode = Guid.NewGuid();
                CouponItemInfo couponItem = new CouponItemInfo(couponId, claimcode.ToString(), userId, string.Empty, System.DateTime.UtcNow);
                couponItems.Add(couponItem);
            }
            IList<string> claimCoupon;
            claimCoupon = SalesManager.SendClaimCodes(couponId, couponItems);
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), claimCoupon.Count), true);            
           
        }

        private void agentSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search restarts at the first page, so an index left over from an earlier
            // result is not applied to the new one.
            this.pager.PageIndex = 0;
            this.BindSearCh();
        }

        protected void BindSearCh()
        {
            AgentQuery query = this.agentSearch.Item;
            // The search control supplies the page size, the pager the index and the grid the
            // sort, so each paging or sort change is carried into the query.
            this.pager.PageSize = query.PageSize;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdAgentList.SortOrderBy;
            query.SortOrder = this.grdAgentList.SortOrder;
            RecordSet<int, Lanvoza.SystemServices.User> records = MemberManager.GetAgents(query);
            this.grdAgentList.DataSource = records.Items;
            this.grdAgentList.DataBind();
            // TotalRecords is set on the pager before CalculateTotalPages runs, so the page count
            // reflects the result just fetched.
            this.pager.TotalRecords = this.currentPage.TotalRecords = records.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }

        private void grdAgentList_ReBindData(object sender)
        {
            this.BindSearCh();
        }


    }
}
