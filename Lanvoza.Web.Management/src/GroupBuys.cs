/*
 * Admin list page for group buys, supporting keyword search, paging, sorting, reordering and bulk
 * delete. The keyword, page index, page size and sort values live in the query string: search,
 * paging and delete redirect to a new URL instead of rebinding in place, and BindGroupBuys builds
 * its GroupBuyQuery from those values. Rise and Fall row commands change the display order and
 * rebind directly, as does the grid's ReBindData event.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Collections.Generic;
namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 团购首页
    /// </summary>

    [ParseChildren(true), PrivilegeCheck(Privilege.GroupBuyMgr)]
    public class GroupBuys : AdminFramedTemplatedWebControl
    {
        private TextBox txtSearchText;
        private CustomGridView grdGroupBuys;
        private Pager pager;
        private IButton btnDelete;
        private IButton btnSearch;

        /// <summary>
        /// 页面初始化时触发
        /// </summary>
        protected override void AttachChildControls()
        {
            txtSearchText = (TextBox)FindControl("txtSearchText");
            grdGroupBuys = (CustomGridView)FindControl("grdGroupBuys");
            btnDelete = ButtonManager.Create(FindControl("btnDelete"));
            pager = (Pager)FindControl("pager");
            btnSearch = ButtonManager.Create(FindControl("btnSearch"));

            pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            btnSearch.Click += new EventHandler(this.btnSearch_Click);
            btnDelete.Click += new EventHandler(this.btnDelete_Click);

            // Sort commands are passed over, since the row lookup below is only for commands
            // raised from inside a data row.
            grdGroupBuys.RowCommand += (sender, e) =>
            {
                if (e.CommandName != "Sort")
                {
                    // The clicked control's naming container is its grid row; that row's index
                    // selects the matching DataKeys entry, which holds the group-buy id.
                    int rowIndex = (((GridViewRow)(((Control)(e.CommandSource)).NamingContainer)).RowIndex);
                    int groupBuyId = (int)grdGroupBuys.DataKeys[rowIndex].Value;
                    if (e.CommandName == "Fall")  //下降
                    {
                        if (rowIndex < grdGroupBuys.Rows.Count)
                        {
                            // Fall sends SortAction.Desc and Rise sends SortAction.Asc; the grid
                            // is rebound straight away so the new order shows.
                            Promotion.UpdateGroupBuyDisplaySequence(groupBuyId, SortAction.Desc);
                            BindGroupBuys();
                        }
                    }
                    else if (e.CommandName == "Rise") //上升
                    {
                        if (rowIndex >= 0)
                        {
                            Promotion.UpdateGroupBuyDisplaySequence(groupBuyId, SortAction.Asc);
                            BindGroupBuys();
                        }
                    }
                }
            };

            // Rebinds with the current query-string values, without a redirect.
            grdGroupBuys.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdGroupBuys_ReBindData);

            // Sort values from the URL are set on the grid before the first bind, so BindGroupBuys
            // passes them into the query.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrder"]))
                    grdGroupBuys.SortOrder = Page.Request.QueryString["SortOrder"];
                if (!string.IsNullOrEmpty(Page.Request.QueryString["SortOrderBy"]))
                    grdGroupBuys.SortOrderBy = Page.Request.QueryString["SortOrderBy"];
                BindGroupBuys();
            }
            // Registered on every request, not just the first.
            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// 删除指定id的团购
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Collects the ids of checked rows; rows without a checkboxCol control are skipped by
            // the null test.
            IList<int> groupBuyList = new List<int>();

            foreach (GridViewRow row in grdGroupBuys.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("checkboxCol");
                if (chk != null && chk.Checked)
                {
                    int groupBuyId = (int)grdGroupBuys.DataKeys[row.RowIndex].Value;
                    groupBuyList.Add(groupBuyId);
                }
            }

            // With nothing checked, a message is shown and Promotion is not called.
            if (groupBuyList.Count == 0)
            {
                ShowMsg("请选择要删除的团购活动", false);
                return;
            }

            // The returned count is shown to the user: three checked rows that all delete give a
            // count of 3. A count above zero reloads the list through a redirect.
            int rowsOfdeleted = Promotion.DeleteGroupBuy(groupBuyList);
            if (rowsOfdeleted > 0)
            {
                ShowMsg(string.Format("成功删除{0}条团购活动", rowsOfdeleted), true);
                ReBindGroupBuys();      //重新绑定
            }
            else
            {
                ShowMsg("删除失败", false, true);
            }

        }

        void grdGroupBuys_ReBindData(object sender)     //重新绑定团购
        {
            BindGroupBuys();
        }

        /// <summary>
        /// 绑定团购
        /// </summary>
        private void BindGroupBuys()
        {
            // Every search value comes from the query-string properties, not from posted controls.
            GroupBuyQuery query = new GroupBuyQuery();
            query.Keywords = ProductName;
            query.Page.PageSize = PageSize;
            // The chained assignment keeps the pager's page index equal to the one sent in the
            // query.
            query.Page.PageIndex = pager.PageIndex = PageIndex;
            query.Page.SortOrder = grdGroupBuys.SortOrder;
            query.Page.SortBy = grdGroupBuys.SortOrderBy;

            DbQueryResult groupBuyResult = Promotion.GetGroupBuyList(query);

            grdGroupBuys.DataSource = groupBuyResult.Data;
            grdGroupBuys.DataBind();
            // The pager gets the total and the page size so it can work out how many pages there
            // are.
            pager.TotalRecords = groupBuyResult.TotalRecords;
            pager.PageSize = query.Page.PageSize;
            // Writes the keyword back into the search box, so after a redirect it shows the filter
            // in use.
            txtSearchText.Text = ProductName;
        }


        /// <summary>
        /// 搜索指定商品
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Apostrophes are stripped and the text URL-encoded before it goes into the
            // admin_GroupBuys URL; the current page index is added to it as well.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_GroupBuys",
               Page.Server.UrlEncode(txtSearchText.Text.Replace("'", "")) + "&pageIndex=" + pager.PageIndex));
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // A page change also goes through the redirect, so the keyword stays in the URL.
            ReBindGroupBuys();
        }

        private void ReBindGroupBuys() //重新绑定团购
        {
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_GroupBuys",
               Page.Server.UrlEncode(txtSearchText.Text.Replace("'", "")) + "&pageIndex=" + pager.PageIndex));
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get
            {
                // A missing or empty value becomes an empty string, so Keywords is never null.
                if (string.IsNullOrEmpty(Page.Request.QueryString["productName"]))
                {
                    return string.Empty;
                }
                return Page.Request.QueryString["productName"];
            }
        }

        public int PageIndex
        {
            get
            {
                // Page index defaults to 1, both when absent and as the fallback passed to
                // SafeInt.
                if (string.IsNullOrEmpty(Page.Request.QueryString["pageIndex"]))
                {
                    return 1;
                }
                return Globals.SafeInt(Page.Request.QueryString["pageIndex"], 1);
            }
        }

        public int PageSize
        {
            get
            {
                // Page size defaults to 10 in the same way.
                if (string.IsNullOrEmpty(Page.Request.QueryString["PageSize"]))
                {
                    return 10;
                }
                return Globals.SafeInt(Page.Request.QueryString["PageSize"], 10);
            }
        }
    }
}
