/*
 * Admin control that issues claim codes for one coupon to members. The recipients are either the
 * members ticked on the visible grid page or every member matching the search criteria. BindSearCh
 * fills the grid: it merges page size, page index and sort into the query, loads one page through
 * MemberManager.GetMembers and updates the pager and page display. Search, page-change and
 * grid-rebind events all call it. Each send handler creates one item per member with a new GUID
 * claim code and passes the batch to SalesManager.SendClaimCodes, then reports the number of codes
 * returned.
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
    /// MethodBase 发送优惠券给会员
    /// </summary>

    [PrivilegeCheck(Resource.Backstage_SendCouponToUsers)]
    [System.Web.UI.ParseChildren(true)]
    public class SendCouponToUsers : AdminFramedTemplatedWebControl
    {
        private MemberSearch memberSearch;
        private Pager pager;
        private CurrentPage currentPage;
        private CustomGridView grdMemberList;
        private LinkButton lbtnSendCouponToUser;
        private LinkButton lbtnSendCouponToSearchUser;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-SendCouponToUsers.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.memberSearch = (MemberSearch)FindControl("memberSearch");
            this.grdMemberList = (CustomGridView)FindControl("grdMemberList");
            this.pager = (Pager)FindControl("pager");
            this.currentPage = (CurrentPage)FindControl("currentPage");
            this.lbtnSendCouponToUser = (LinkButton)FindControl("lbtnSendCouponToUser");
            this.lbtnSendCouponToSearchUser = (LinkButton)FindControl("lbtnSendCouponToSearchUser");
            // Handlers are attached on every request, ahead of the first-load branch, so events
            // raised on a postback are dispatched.
            this.memberSearch.ReSearch += new MemberSearch.ReSearchEventHandler(memberSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdMemberList_ReBindData);
            this.lbtnSendCouponToUser.Click += new EventHandler(lbtnSendCouponToUser_Click);
            this.lbtnSendCouponToSearchUser.Click += new EventHandler(lbtnSendCouponToSearchUser_Click);
            if (!this.Page.IsPostBack)
            {
                // Without couponId the first request stops with ResourceNotFoundException;
                // otherwise the first page of members is bound.
                if (this.Page.Request.QueryString["couponId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                BindSearCh();
            }
            // Registered on every request because the grid may render from view state without
            // passing through BindSearCh.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }     

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearCh();
        }

        private void lbtnSendCouponToUser_Click(object sender, EventArgs e)
        {
            CheckBox chkControl;
            int selectedID = 0;//标记是否有选择
            int? userId;//选择的用户Id
            userId = null;
            // An unparsable couponId is sent as 0.
            int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
            CouponItemInfo couponItem = new CouponItemInfo();
            IList<CouponItemInfo> list = new List<CouponItemInfo>();
            foreach (GridViewRow rows in grdMemberList.Rows)//从每行取得该行是否选择.
            {
                // Each row's member id is read from the grid's DataKeys, but only rows with a
                // ticked checkCol checkbox become coupon items.
                userId = int.Parse(grdMemberList.DataKeys[rows.DataItemIndex].Value.ToString(), CultureInfo.InvariantCulture);
                chkControl = (CheckBox)rows.FindControl("checkboxCol");
                if (chkControl.Checked == true)
                {
                    Guid claimcode = Guid.NewGuid();

                    selectedID += 1;
                    couponItem = new CouponItemInfo(couponId, claimcode.ToString(), userId, string.Empty, System.DateTime.Now.ToUniversalTime());
                    list.Add(couponItem);
                }
            }
            // With no ticked row a warning is shown and SendClaimCodes is not called.
            if (selectedID == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_UnCheck"), false,true);
                return;
            }
            IList<string> claimCoupon;
            claimCoupon = SalesManager.SendClaimCodes(couponId, list);
            // The message shows the count of claim codes returned by SendClaimCodes.
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), claimCoupon.Count),true);            
            
        }

        private void lbtnSendCouponToSearchUser_Click(object sender, EventArgs e)
        {
            MemberQuery querymodel = this.memberSearch.Item;
            // Recipients come from SalesManager.GetMemberId for the current criteria, so members
            // beyond the visible page are included.
            IList<int> idList = SalesManager.GetMemberId(querymodel);
            int couponId = Globals.SafeInt(this.Page.Request.QueryString["couponId"].ToString(), 0);
            IList<CouponItemInfo> list = new List<CouponItemInfo>();
            // No ticked-row check applies here; every returned id gets an item, and an empty list
            // sends an empty batch.
            foreach (int userId in idList)
            {
                Guid claimcode = Guid.NewGuid();
                CouponItemInfo couponItem = new CouponItemInfo(couponId, claimcode.ToString(), userId, string.Empty, System.DateTime.UtcNow);
                list.Add(couponItem);
            }
            IList<string> claimCoupon;
            claimCoupon = SalesManager.SendClaimCodes(couponId, list);
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), claimCoupon.Count), true);            
           
        }

        private void memberSearch_ReSearch(object sender, EventArgs e)
        {
            // Resetting to page 0 keeps a new search from opening on a page index taken from the
            // previous result.
            this.pager.PageIndex = 0;
            this.BindSearCh();
        }

        protected void BindSearCh()
        {
            MemberQuery query = this.memberSearch.Item;
            // Page size comes from the criteria, page index from the pager, and sort field and
            // direction from the grid's current state.
            this.pager.PageSize = query.PageSize;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdMemberList.SortOrderBy;
            query.SortOrder = this.grdMemberList.SortOrder;
            RecordSet<int, Lanvoza.SystemServices.User> records = MemberManager.GetMembers(query);
            this.grdMemberList.DataSource = records.Items;
            this.grdMemberList.DataBind();
            // Both the pager and the page display receive the same total; the pager then derives
            // the page count shown by currentPage.
            this.pager.TotalRecords = this.currentPage.TotalRecords = records.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
        }

        private void grdMemberList_ReBindData(object sender)
        {
            this.BindSearCh();
        }
    }
}
