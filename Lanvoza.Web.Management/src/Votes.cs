/*
 * Lists votes page by page with a name filter, and lets an administrator add a vote with its
 * options, edit a vote's name and maximum choices inline, delete one or many votes, and run a
 * per-vote IsBackup command. BindVote builds a VoteQuery from the filter text, the page-size list
 * and the pager, fetches one page plus the total count and binds the DataList. Each bound item
 * then fetches its vote's options and fills a nested grid with rounded percentages. Every handler
 * that changes data or paging ends by calling BindVote, so the list is redrawn from the store.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.StoreManagement.Components;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using System.Globalization;
namespace Lanvoza.Web.Management
{ 
	/// <summary>
	/// 投票管理页面
	/// </summary>
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Privilege.MessageLog)]
	public class Votes : AdminFramedTemplatedWebControl
	{
        private DefaultButtonTextBox txtVoteName;
        private PageSizeDropDownList dropPageSize;
        private DataList dlstVote;
        private Pager pager;
        private Literal litAddVote;
        private Label lblVoteId;
        private DefaultButtonTextBox txtAddVoteName;
        private CheckBox checkIsBackup;
        private TextBox txtMaxCheck;
        private TextBox txtValues;
        private Button btnQueryVote;
        private Button btnAddVote;
        private ImageLinkButton lkbDeleteCheck;


        protected override void AttachChildControls()
        {
            txtVoteName = (DefaultButtonTextBox)FindControl("txtVoteName");
            dropPageSize = (PageSizeDropDownList)FindControl("dropPageSize");
            dlstVote = (DataList)FindControl("dlstVote");
            pager = (Pager)FindControl("pager");
            litAddVote = (Literal)FindControl("litAddVote");
            lblVoteId = (Label)FindControl("lblVoteId");
            txtAddVoteName = (DefaultButtonTextBox)FindControl("txtAddVoteName");
            checkIsBackup = (CheckBox)FindControl("checkIsBackup");
            txtMaxCheck = (TextBox)FindControl("txtMaxCheck");
            txtValues = (TextBox)FindControl("txtValues");
            btnQueryVote = (Button)FindControl("btnQueryVote");
            btnAddVote = (Button)FindControl("btnAddVote");
            lkbDeleteCheck = (ImageLinkButton)FindControl("lkbDeleteCheck");

            this.dlstVote.ItemDataBound += new DataListItemEventHandler(this.dlstVote_ItemDataBound);
            this.dlstVote.EditCommand += new DataListCommandEventHandler(this.dlstVote_EditCommand);
            this.dlstVote.DeleteCommand += new DataListCommandEventHandler(this.dlstVote_DeleteCommand);
            this.dlstVote.UpdateCommand += new DataListCommandEventHandler(this.dlstVote_UpdateCommand);
            this.dlstVote.CancelCommand += new DataListCommandEventHandler(this.dlstVote_CancelCommand);
            this.dlstVote.ItemCommand += new DataListCommandEventHandler(this.dlstVote_ItemCommand);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.btnQueryVote.Click += new EventHandler(this.btnQueryVote_Click);
            this.btnAddVote.Click += new EventHandler(this.btnAddVote_Click);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);

            if (!Page.IsPostBack)
            {
				// On postbacks the list is not refetched here; only handlers that change data or
				// paging call BindVote.
				this.BindVote();
			}
            // The check-box client script is registered on every request, and again inside
            // BindVote after each bind.
            CheckBoxColumn.RegisterClientCheckEvents(Page, this.Page.Form.ClientID);

		}

        #region Item Data bound
        //数据绑定事件
        private void dlstVote_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer, separator and edit items are skipped, so the item being edited gets
            // no nested option grid.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Each listed vote costs two more store calls here, one for the vote's total and
                // one for its options.
                long voteId = Convert.ToInt64(dlstVote.DataKeys[e.Item.ItemIndex]);
                VoteInfo voteInfo = StoreManager.GetVoteById(voteId);
                IList<VoteItemInfo> voteItem = StoreManager.GetVoteItems(voteId);
                for (int i = 0; i < voteItem.Count; i++)
                {
                    if (voteInfo.VoteCounts != 0)
                    {
                        // The share is rounded to two decimals by formatting with "F" and parsing
                        // it back: 2 of 3 votes gives 66.666... and is stored as 66.67.
                        decimal percentage = (decimal)voteItem[i].ItemCount / voteInfo.VoteCounts * 100;
                        voteItem[i].Percentage = Globals.SafeDecimal(percentage.ToString("F",CultureInfo.InvariantCulture), 0);
                    }
                    else
                    {
                        voteItem[i].Percentage = 0;
                    }

                }

                GridView grdVoteItem = (GridView)e.Item.FindControl("grdVoteItem");
                // When the template has no nested grid, the options are still fetched but not
                // shown.
                if (grdVoteItem != null)
                {
                    grdVoteItem.DataSource = voteItem;
                    grdVoteItem.DataBind();
                }
            }
        }

        #endregion
        
        
        #region DataList操作 CURD

        /// <summary>
        /// 切换页码
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindVote();
        }

        /// <summary>
        /// 进入修改状态
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void dlstVote_EditCommand(object sender, DataListCommandEventArgs e)
        {
            // The row only switches to its edit template once the list is rebound.
            this.dlstVote.EditItemIndex = e.Item.ItemIndex;
            this.BindVote();
        }

        /// <summary>
        /// 更新投票
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void dlstVote_UpdateCommand(object sender, DataListCommandEventArgs e)
        {
            VoteInfo voteInfo = new VoteInfo();
            voteInfo.VoteId = Convert.ToInt64(dlstVote.DataKeys[e.Item.ItemIndex]);
            voteInfo.VoteName = Globals.HtmlEncode(((TextBox)e.Item.FindControl("txtVoteName")).Text.Trim());
            voteInfo.MaxCheck = Globals.SafeInt(((TextBox)e.Item.FindControl("txtMaxCheck")).Text.Trim(),0);
           
            // The 100-character limit is checked on the HTML-encoded name; for MaxCheck, 0 is
            // passed as SafeInt's second argument.
            if (voteInfo.VoteName.Length > 100)
            {
                ShowMsg("投票调查的标题，长度限制在100个字符以内", false);
                return;
            }

            // The length check comes first, then updates are refused once the vote has votes; both
            // early returns leave the item in edit mode.
            if (StoreManager.VoteCounts(voteInfo.VoteId) > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UpdateVote_Start"), false, true);
                return;
            }

            int result = StoreManager.UpdateVote(voteInfo);
            if (result <= 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UpdateVote_Error"), false);
            }
            // Edit mode is closed even when the update reports that no rows changed.
            this.dlstVote.EditItemIndex = -1;
            this.BindVote();
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void dlstVote_CancelCommand(object sender, DataListCommandEventArgs e)
        {
            this.dlstVote.EditItemIndex = -1;
            this.BindVote();
        }

        /// <summary>
        /// 删除投票
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void dlstVote_DeleteCommand(object sender, DataListCommandEventArgs e)
        {
            long voteId = Convert.ToInt64(dlstVote.DataKeys[e.Item.ItemIndex]);
            // The list is rebound only when the store reports at least one row deleted; on failure
            // the items stay as drawn and only the error shows.
            if (StoreManager.DeleteVote(voteId) > 0)
            {
                this.BindVote();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Error"), false);
            }
        }

        /// <summary>
        /// 设置首页
        /// </summary>
        /// <param name="source">事件对象</param>
        /// <param name="e">参数</param>
        private void dlstVote_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // ItemCommand is raised for every command of the list, edit and delete included, so
            // only the IsBackup name is handled here.
            if (e.CommandName == "IsBackup")
            {
                long voteId = Convert.ToInt64(dlstVote.DataKeys[e.Item.ItemIndex]);
                // The result of SetVoteIsBackup is not checked; the list is rebound regardless.
                StoreManager.SetVoteIsBackup(voteId);
                this.BindVote();
            }
        }
        
        #endregion


        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            int succeedCount = 0;

            int count = 0;
            CheckBox checkbox;
            // Only items of the current page are scanned; each checked item is deleted by its own
            // call and counted apart from successes.
            foreach (DataListItem item in dlstVote.Items)
            {
                checkbox = (CheckBox)item.FindControl("checkboxCol");
                if (checkbox.Checked)
                {
                    count++;
                    if (StoreManager.DeleteVote(Convert.ToInt64(dlstVote.DataKeys[item.ItemIndex])) > 0)
                        succeedCount++;
                }
            }
            // count separates "nothing checked" from "every delete failed"; e.g. four items
            // checked with three deleted reports 3 in the success message.
            if (count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UnCheck"), false, true);
                return;
            }
            if (succeedCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Error"), false);
                return;
            }

            this.BindVote();
            this.ShowMsg(string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Success"), new object[] { succeedCount }), true);
        }

        private void btnQueryVote_Click(object sender, EventArgs e)
        {
            // A new search returns to page 1, so an old page index cannot point past the filtered
            // results.
            pager.PageIndex = 1;
            this.BindVote();
        }


        private void btnAddVote_Click(object sender, EventArgs e)
        {
            VoteInfo voteInfo = new VoteInfo();
            voteInfo.VoteName = Globals.HtmlEncode(txtAddVoteName.Text.Trim());
            voteInfo.IsBackup = checkIsBackup.Checked;
            // 1 is passed as SafeInt's second argument here, where the update path passes 0.
            voteInfo.MaxCheck = Globals.SafeInt(txtMaxCheck.Text.Trim(),1);
            IList<VoteItemInfo> voteItems = null;
            // With no option text, VoteItems stays null and CreateVote receives a vote without an
            // options list.
            if (!string.IsNullOrEmpty(txtValues.Text.Trim()))
            {
                voteItems = new List<VoteItemInfo>();
                string s = txtValues.Text.Trim().Replace("\r\n", "\n");
                // Line breaks are normalised to \n and then split through '*', so an asterisk in
                // the text also separates options: "Red\r\nBlue*Green" gives three options.
                string[] temp = s.Replace("\n", "*").Split('*');
                for (int i = 0; i < temp.Length; i++)
                {
                    VoteItemInfo voteItemInfo = new VoteItemInfo();
                    voteItemInfo.VoteItemName = temp[i];
                    voteItems.Add(voteItemInfo);
                }
            }

            voteInfo.VoteItems = voteItems;

            int result = StoreManager.CreateVote(voteInfo);
            // The form fields are reset only after a successful create, so a failed add keeps the
            // input.
            if (result > 0)
            {
                this.BindVote();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_AddVote_Success"), true);
                txtAddVoteName.Text = string.Empty;
                checkIsBackup.Checked = false;
                txtMaxCheck.Text = string.Empty;
                txtValues.Text = string.Empty;

            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_AddVote_Error"), false);
            }
        }

        /// <summary>
        /// 绑定投票列表
        /// </summary>
        private void BindVote()
        {
            VoteQuery query = new VoteQuery();
            // Single quotes are removed from the filter text before it reaches the query.
            query.VoteName = txtVoteName.Text.Trim().Replace("'","");
            // Without the page-size list, the page size stays at what VoteQuery's Page starts
            // with, and the pager is set to match it.
            if (dropPageSize != null)
            {
                query.Page.PageSize = dropPageSize.SelectedValue;
            }
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            int total = 0;
            // total counts all matching votes, not just the ones on the returned page.
            DataSet ds = StoreManager.GetVotes(query, out total);
            dlstVote.DataSource = ds;
            dlstVote.DataBind();
            pager.TotalRecords = total;

            CheckBoxColumn.RegisterClientCheckEvents(Page, this.Page.Form.ClientID);
        }
	}
}
