/*
 * Lets an admin issue claim codes for one coupon, whose id comes from the couponId query string,
 * to members found through a MemberSearch control. AttachChildControls finds the template controls
 * and wires their events. Search, paging and grid rebinds all go through BindSearCh, which reloads
 * the current page of members. One button sends codes to the checked rows on the visible page and
 * the other to every member the current search matches; both pass the generated codes to
 * Promotion.SendClaimCodes.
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
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.SendCouponToUsers)]
    public class SendCouponToUsers : AdminFramedTemplatedWebControl
    {
        private MemberSearch memberSearch;
        private Pager pager;
        private CustomGridView grdMemberList;
        private LinkButton lbtnSendCouponToUser;
        private LinkButton lbtnSendCouponToSearchUser;

        /// <summary>
        /// The template must contain all five ids; a missing one gives a null that fails when its
        /// event is wired.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.memberSearch = (MemberSearch)this.FindControl("memberSearch");
            this.grdMemberList =(CustomGridView)this.FindControl("grdMemberList");
            this.pager = (Pager)this.FindControl("pager");
            this.lbtnSendCouponToUser =(LinkButton)this.FindControl("lbtnSendCouponToUser");
            this.lbtnSendCouponToSearchUser =(LinkButton)this.FindControl("lbtnSendCouponToSearchUser");
            this.memberSearch.ReSearch += new MemberSearch.ReSearchEventHandler(this.memberSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdMemberList_ReBindData);
            this.lbtnSendCouponToUser.Click += new EventHandler(this.lbtnSendCouponToUser_Click);
            this.lbtnSendCouponToSearchUser.Click += new EventHandler(this.lbtnSendCouponToSearchUser_Click);
            // Only the first request binds here; on postbacks the event handlers rebind after
            // state is restored.
            if (!base.Page.IsPostBack)
            {
                this.BindSearCh();
            }
            // Registered on every request, so the checkbox script is present even when no rebind
            // happens.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearCh();
        }

        private void lbtnSendCouponToUser_Click(object sender, EventArgs e)
        {
            CheckBox checkbox;
            int checkedCount = 0;
            int? userId = null;
            // Coupon id is parsed from the couponId query string, with 0 given as SafeInt's
            // default.
            int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"].ToString(), 0);
            CouponItemInfo item = new CouponItemInfo();
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            foreach (GridViewRow row in this.grdMemberList.Rows)
            {
                // Rows holds only the current grid page, so checked members on other pages are not
                // included.
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox.Checked)
                {
                    // The grid's data key for the row supplies the member id.
                    userId = (int?)this.grdMemberList.DataKeys[row.DataItemIndex].Value;
                    Guid guid = Guid.NewGuid();
                    checkedCount++;
                    // Each code is the first 15 of the 32 hex digits of a fresh Guid with its
                    // dashes removed.
                    item = new CouponItemInfo(couponId, guid.ToString().Replace("-", "").Substring(0, 15), userId, string.Empty, DateTime.Now);
                    couponItems.Add(item);
                }
            }
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_UnCheck"), false, true);
            }
            else
            {
                IList<string> sentCodes = Promotion.SendClaimCodes(couponId, couponItems);
                // The message reports the count of codes SendClaimCodes returned rather than
                // checkedCount.
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { sentCodes.Count }), true);
            }
        }
        /// <summary>
        /// Sends to every member matched by the search form's current criteria, not only the
        /// visible page; an empty match still calls SendClaimCodes with an empty list.
        /// </summary>
        private void lbtnSendCouponToSearchUser_Click(object sender, EventArgs e)
        {
            UserSearchQuery item = this.memberSearch.Item;
            // Set so GetMemberId applies the same member flag that BindSearCh uses for the grid.
            item.IsMemberSearch = true;

            IList<int> userIds = Promotion.GetMemberId(item);
            int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"].ToString(), 0);
            IList<CouponItemInfo> couponItems = new List<CouponItemInfo>();
            foreach (int userId in userIds)
            {
                Guid guid = Guid.NewGuid();
                CouponItemInfo couponItem = new CouponItemInfo(couponId, guid.ToString().Replace("-", "").Substring(0, 15), new int?(userId), string.Empty, DateTime.Now);
                couponItems.Add(couponItem);
            }
            IList<string> sentCodes = Promotion.SendClaimCodes(couponId, couponItems);
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("SendCouponToUsers", "IDS_Message_AddSendCouponToUsers"), new object[] { sentCodes.Count }), true);
        }

        private void memberSearch_ReSearch(object sender, EventArgs e)
        {
            // A new search returns to the first page before rebinding.
            this.pager.PageIndex = 0;
            this.BindSearCh();
        }

        /// <summary>
        /// Page size flows from the search control into the pager, while page index and sort flow
        /// from the pager and grid into the query, which is then flagged as a member search.
        /// </summary>
        protected void BindSearCh()
        {
           
            UserSearchQuery item = this.memberSearch.Item;
            this.pager.PageSize = item.PageSize;
            item.PageIndex = this.pager.PageIndex;
            item.SortBy = this.grdMemberList.SortOrderBy;
            item.SortOrder = this.grdMemberList.SortOrder;
            item.IsMemberSearch = true;
            DbQueryResult mermbers = MemberManager.GetMembers(item);
            this.grdMemberList.DataSource = mermbers.Data;
            this.grdMemberList.DataBind();
            // TotalRecords gives the pager the full match count, not just the rows shown, so it
            // can size its page links.
            this.pager.TotalRecords = mermbers.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void grdMemberList_ReBindData(object sender)
        {
            this.BindSearCh();
        }
    }
}
