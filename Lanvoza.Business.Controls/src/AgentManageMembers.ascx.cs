/*
 * Shows the current agent's members in a paged, sortable grid, filtered by AgentMemberSearch. It
 * supports deleting one row, deleting all checked rows, and saving the rank and price template
 * chosen in each checked row. BindData is the one path that loads the grid. It fills the rank and
 * price-template dropdown columns and builds a MemberQuery from the search control, pager and grid
 * sort. It then updates the pager and the page counter. Every handler that changes data, page or
 * filter ends by calling it. Grid columns 5 and 6 are fixed positions shared by BindData and
 * lkbtnSave_Click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class AgentManageMembers : AgentTemplatedWebControl
    {
        /// <summary>
        /// Supplies the MemberQuery through Item and raises ReSearch when the filter changes.
        /// </summary>
        private AgentMemberSearch agentMemberSearch;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;

        /// <summary>
        /// DataKeys holds each row's user ID; columns 5 and 6 are the rank and price-template
        /// DropdownColumns.
        /// </summary>
        private CustomGridView grdMemberList;

        /// <summary>
        /// 删除选择的登录名按钮
        /// </summary>
        private IButton lkbDelectCheck;

        /// <summary>
        /// 保存会员等级和折扣的按钮
        /// </summary>
        private IButton lkbtnSave;
        ///   <summary>
        /// 设置皮肤文件
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Agent/Skin-AgentManageMembers.ascx";
            else
                ExternalSkinFileName = SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdMemberList = (CustomGridView)this.FindControl("grdMemberList");
            this.agentMemberSearch = (AgentMemberSearch)this.FindControl("agentMemberSearch");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.lkbtnSave = ButtonManager.Create(this.FindControl("lkbtnSave"));

            //加载事件
            if (this.agentMemberSearch != null)
                this.agentMemberSearch.ReSearch += new AgentMemberSearch.ReSearchEventHandler(this.agentMemberSearch_ReSearch);
            if (this.grdMemberList != null)
            {
                this.grdMemberList.RowDeleting += new GridViewDeleteEventHandler(this.grdMemberList_RowDeleting);
                this.grdMemberList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdMemberList_ReBindData);
            }
            if (this.pager != null)
                this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

            // These two are subscribed without a null check, unlike the lookups above, so the skin
            // must contain both buttons.
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.lkbtnSave.Click += new EventHandler(this.lkbtnSave_Click);

            //第一次请求时，初始化控件
            if (!Page.IsPostBack)
            {
                // The agent check sits inside the first-request branch only.
                if (!HiContext.Current.User.IsAgent)
                    throw new AccessDeniedException();
                this.BindData();
            }
            // Runs on every request; BindData repeats the call after each rebind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        //重新绑定数据
        void grdMemberList_ReBindData(object sender)
        {
            this.BindData();
        }
        /// <summary>
        /// 统一设置会员等级
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void lkbtnSave_Click(object sender, EventArgs e)
        {
            // Pairs each checked row's user ID with its rank ID and price-template ID. The loop
            // runs over gradeIds.Length and matches index i to grid row i and DataKeys[i]. The
            // rank goes through int.Parse, which throws on non-numeric text. The template goes
            // through Globals.SafeInt with a default of 0. Example: rows 0 and 2 checked with
            // gradeIds {"3","1","5"} yields {user0:3, user2:5}.
            IDictionary userGrades = new Dictionary<int, int>();
            IDictionary userPriceTemplets = new Dictionary<int, int>();
            CheckBox cbCreate;
            DropdownColumn gradeColumn = ((DropdownColumn)grdMemberList.Columns[5]);

            DropdownColumn priceTempletColumn = ((DropdownColumn)grdMemberList.Columns[6]);

            int CheckNumber = 0; //选择的数量
            int resultNumber = 0; //修改成功的数量

            string[] gradeIds = gradeColumn.SelectedValues;
            string[] priceTempletIds = priceTempletColumn.SelectedValues;

            for (int i = 0; i < gradeIds.Length; i++)
            {
                cbCreate = (CheckBox)this.grdMemberList.Rows[i].FindControl("checkboxCol");
                if (cbCreate.Checked)
                {
                    CheckNumber += 1;
                    int UserId = (int)this.grdMemberList.DataKeys[i].Value;
                    int GradeId = int.Parse(gradeIds[i]);
                    userGrades.Add(UserId, GradeId);
                    //折扣信息
                    int DiscountId = Globals.SafeInt(priceTempletIds[i], 0);
                    userPriceTemplets.Add(UserId, DiscountId);
                }
            }
            if (CheckNumber == 0)
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_ErrorMessage_Save_No_Check") as string, false);
                return;
            }
            // Success means the rank count returned equals the number of checked rows; the
            // price-template update's result does not enter this test. The grid is rebound only on
            // success.
            resultNumber = Member.UpdateMemberRanks(userGrades);

            //更新会员折扣设置
            Member.UpdateMemberPriceTemplets(userPriceTemplets);
            if (resultNumber == CheckNumber)
            {
                this.BindData();
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_Message_Save_Profile_Success") as string, true);
            }
            else
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_ErrorMessage_Save_Profile_Fail") as string, false);

            }
        }
        /// <summary>
        /// 删除GRID行数据
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        void grdMemberList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // A result of 0 counts as success. Any other value shows the unknown-error text and
            // leaves the grid unrebound.
            int error = Users.DeleteUser((int)this.grdMemberList.DataKeys[e.RowIndex].Value);
            if (error != 0)
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_ErrorMessage_UnKnowError") as string, false);
                return;
            }
            this.BindData();
            this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_Message_Delete_Success") as string, true);
        }

        /// <summary>
        /// 删除多个用户
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox cbCreate;
            int number = 0;

            // number counts only successful deletions, so "nothing checked" and "every delete
            // failed" both end in the No_Check message. Example: 3 checked with 1 failure shows
            // the success text, with 2 users deleted.
            foreach (GridViewRow theRow in this.grdMemberList.Rows)
            {
                cbCreate = (CheckBox)theRow.FindControl("checkboxCol");
                if (cbCreate.Checked)
                {
                    int userId = Convert.ToInt32(this.grdMemberList.DataKeys[theRow.RowIndex].Value, CultureInfo.InvariantCulture);

                    Users.GetUser(userId, false);
                    int error = Users.DeleteUser(userId);
                    if (error == 0)
                    {
                        number++;
                    }
                }
            }

            if (number == 0)
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_ErrorMessage_No_Check") as string, false);
                return;
            }
            this.BindData();
            this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentManageMembers", "IDS_Message_Delete_Success") as string, true);
        }

        /// <summary>
        /// page翻页事件
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // BindData reads the new pager.PageIndex into the query.
            this.BindData();
        }

        /// <summary>
        /// 处理用户搜索事件
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void agentMemberSearch_ReSearch(object sender, EventArgs e)
        {
            //重置Pager
            pager.PageIndex = 0;
            // Because BindData copies pager.PageIndex into the query, the zero set above makes a
            // new search start at its first page.
            this.BindData();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        protected void BindData()
        {
            // Both dropdown sources are set before the grid's DataBind, so each row's dropdowns
            // have options to show.
            DropdownColumn gradeColumn = (DropdownColumn)this.grdMemberList.Columns[5];
            gradeColumn.DataSource = AgentControlPanel.GetMemberRanks();
            DropdownColumn dropColumn = (DropdownColumn)this.grdMemberList.Columns[6];
            dropColumn.DataSource = AgentControlPanel.GetPriceTemplets();
            // PageSize flows from the query to the pager, while PageIndex flows from the pager to
            // the query. ParentUserId is always overwritten with the current agent's ID, so the
            // search input cannot list another parent's members.
            MemberQuery query = agentMemberSearch.Item;
            pager.PageSize = query.PageSize;
            query.PageIndex = pager.PageIndex;
            query.SortBy = grdMemberList.SortOrderBy;
            query.SortOrder = grdMemberList.SortOrder;
            query.ParentUserId = HiContext.Current.User.UserId;
            RecordSet<int, UserMember> recordSet = Users.GetMembers(query);
            this.grdMemberList.DataSource = recordSet.Items;
            this.grdMemberList.DataBind();
            //设置会分页的总记录
            pager.TotalRecords = currentPage.TotalRecords = recordSet.TotalRecords;
            //设置pager的总页数
            currentPage.TotalPages = pager.CalculateTotalPages();
            // The counter shows the same page index the pager used for this query.
            currentPage.PageIndex = pager.PageIndex;
            // Registered again after the grid is rebound, as AttachChildControls does on each
            // request.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
