/*
 * Manages the options of one vote, whose id comes from the VoteId query string and is read again
 * by every handler rather than kept in a field. The grid supports inline edit, single delete,
 * batch delete of checked rows and adding a new option. Each of these change paths first calls
 * StoreManager.VoteCounts and refuses when the vote already has votes cast. After a change,
 * BindVoteItem reloads the vote and its options, computes each option's share of all votes and
 * rebinds the grid, and the row-bound handler formats that share as a percentage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Globalization;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Management
{
	/// <summary>
	/// 投票选项管理页面
	/// </summary>
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Privilege.MessageLog)]
	public class VoteItems : AdminFramedTemplatedWebControl
	{
        private Label lblVoteName;
        private Literal litAddVoteItem;
        private ImageLinkButton lkbDeleteCheck;
        private GridView grdVoteItem;
        private Label lblVoteItemId;
        private DefaultButtonTextBox txtAddVoteItemName;
        private Button btnAddVoteItem;

        protected override void AttachChildControls()
        {
            lblVoteName = (Label)FindControl("lblVoteName");
            lkbDeleteCheck = (ImageLinkButton)FindControl("lkbDeleteCheck");
            grdVoteItem = (GridView)FindControl("grdVoteItem");
            lblVoteItemId = (Label)FindControl("lblVoteItemId");
            txtAddVoteItemName = (DefaultButtonTextBox)FindControl("txtAddVoteItemName");
            litAddVoteItem = (Literal)FindControl("litAddVoteItem");
            btnAddVoteItem = (Button)FindControl("btnAddVoteItem");

            this.grdVoteItem.RowDataBound += new GridViewRowEventHandler(this.grdVoteItem_RowDataBound);
            this.grdVoteItem.RowDeleting += new GridViewDeleteEventHandler(this.grdVoteItem_RowDeleting);
            this.grdVoteItem.RowUpdating += new GridViewUpdateEventHandler(this.grdVoteItem_RowUpdating);
            this.grdVoteItem.RowEditing += new GridViewEditEventHandler(this.grdVoteItem_RowEditing);
            this.grdVoteItem.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdVoteItem_RowCancelingEdit);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
            this.btnAddVoteItem.Click += new EventHandler(this.btnAddVoteItem_Click);

            if (!Page.IsPostBack)
            {
                // Convert.ToInt64 turns a missing VoteId into 0 and throws FormatException on
                // non-numeric text.
                long voteId = Convert.ToInt64(Page.Request.QueryString["VoteId"]);
                VoteInfo voteInfo = StoreManager.GetVoteById(voteId);
                if (lblVoteName != null)
                {   
                    // The resource string is a format pattern whose {0} receives the vote name.
                    this.lblVoteName.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_FromField_lblVoteItem"), new object[] { voteInfo.VoteName });
                }
                this.BindVoteItem();
            }
        }

        private void grdVoteItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblPercentage = (Label)e.Row.FindControl("lblPercentage");
                ImageButton imgPercentage = (ImageButton)e.Row.FindControl("imgPercentage");
                // The bound percentage text is parsed again through Globals.SafeDecimal with 0 as
                // its second argument and printed with "F", which under the invariant culture
                // gives two decimals: 33.3333 becomes "33.33%".
                lblPercentage.Text = Globals.SafeDecimal(lblPercentage.Text, 0).ToString("F", CultureInfo.InvariantCulture) + "%";
            }
        }

        private void grdVoteItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex does not redraw the row in edit mode by itself; the grid has to be
            // rebound, as each of these handlers does.
            this.grdVoteItem.EditIndex = e.NewEditIndex;
            this.BindVoteItem();
        }

        private void grdVoteItem_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            long voteId = Convert.ToInt64(Page.Request.QueryString["VoteId"],CultureInfo.InvariantCulture);
            // When votes exist the handler returns before EditIndex is reset, so the row stays in
            // edit mode with the typed text.
            if (StoreManager.VoteCounts(voteId) > 0)
            {
                ShowMsg("已经开始的投票，不能修改", false, true);
                return;
            }

            VoteItemInfo voteItem = new VoteItemInfo();
            voteItem.VoteId = voteId;
            voteItem.VoteItemId = Convert.ToInt64(grdVoteItem.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
            // The name is trimmed and HTML-encoded before the length check, so the 100-character
            // limit applies to the encoded text.
            voteItem.VoteItemName = Globals.HtmlEncode(((TextBox)grdVoteItem.Rows[e.RowIndex].FindControl("txtVoteItemName")).Text.Trim());

            if (voteItem.VoteItemName.Length > 100)
            {
                ShowMsg("投票选项内容，长度限制在100个字符以内", false);
                return;
            }

            // A result of zero or less only shows an error; edit mode is closed and the grid
            // rebound either way.
            if (StoreManager.UpdateVoteItem(voteItem) <= 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_UpdateVoteItem_Error"), false);
            }
            this.grdVoteItem.EditIndex = -1;
            this.BindVoteItem();
        }

        private void grdVoteItem_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            this.grdVoteItem.EditIndex = -1;
            this.BindVoteItem();
        }

        private void grdVoteItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            long voteId = Convert.ToInt64(Page.Request.QueryString["VoteId"]);

            if (StoreManager.VoteCounts(voteId) > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
                return;
            }
            
            // The data key is unboxed directly, so it must be stored as a long; the other id reads
            // on this page go through Convert instead.
            long voteItemId = (long)grdVoteItem.DataKeys[e.RowIndex].Value;
            if (StoreManager.DeleteVoteItem(voteItemId) > 0)
            {
                this.BindVoteItem();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Error"), false);
            }
        }
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            long voteId = Convert.ToInt64(Page.Request.QueryString["VoteId"]);
            if (StoreManager.VoteCounts(voteId) > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
                return;
            }

            int succeedCount = 0;
            int count = 0;
            CheckBox checkbox;
            // Only rows of the current binding are scanned, and each checked row is deleted by its
            // own call, so some deletes can succeed while others fail.
            foreach (GridViewRow row in grdVoteItem.Rows)
            {
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox.Checked)
                {
                    count++;
                    if (StoreManager.DeleteVoteItem((long)grdVoteItem.DataKeys[row.RowIndex].Value) > 0)
                        succeedCount++;
                }
            }
            // count separates "nothing checked" from "every delete failed"; e.g. three rows
            // checked with two deleted shows the success message formatted with 2.
            if (count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_UnCheck"), false, true);
                return;
            }
            if (succeedCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Error"), false);
                return;
            }

            this.BindVoteItem();
            this.ShowMsg(string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItems_Success"), new object[] { succeedCount }), true);
        }
        private void btnAddVoteItem_Click(object sender, EventArgs e)
        {
            VoteItemInfo voteItem = new VoteItemInfo();
            voteItem.ItemCount = 0;
            voteItem.VoteItemName = Globals.HtmlEncode(txtAddVoteItemName.Text.Trim());
            voteItem.VoteId = Convert.ToInt64(Page.Request.QueryString["VoteId"]);

            // The started-vote check runs after the new option is built but before anything is
            // written.
            if (StoreManager.VoteCounts(voteItem.VoteId) > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
                return;
            }
            if (StoreManager.CreateVoteItem(voteItem) > 0)
            {
                this.BindVoteItem();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_AddVoteItem_Success"), true);
                // The input box is cleared only on success, so a failed add keeps the typed text.
                txtAddVoteItemName.Text = string.Empty;
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_AddVoteItem_Error"), false);
            }
        }
        /// <summary>
		/// 绑定投票选项
		/// </summary>
		private void BindVoteItem()
		{
			long voteId = Convert.ToInt64(Page.Request.QueryString["VoteId"] );
            VoteInfo voteInfo = StoreManager.GetVoteById(voteId);
            IList<VoteItemInfo> voteItem = StoreManager.GetVoteItems(voteId);

            // Percentages are computed here, not read from storage: each option's ItemCount
            // divided by the vote's total VoteCounts, times 100, so 1 of 3 gives 33.333...; the
            // decimal cast keeps the division from truncating to 0 when the counts are integers.
            for (int i = 0; i < voteItem.Count; i++)
            {
                // A vote with no votes yet gets 0 for every option, which also keeps the division
                // from running with a zero divisor.
                if (voteInfo.VoteCounts != 0)
                {
                    voteItem[i].Percentage = ((decimal)voteItem[i].ItemCount / voteInfo.VoteCounts) * 100;
                }
                else
                {
                    voteItem[i].Percentage = 0;
                }
                
            }
			this.grdVoteItem.DataSource = voteItem;
			this.grdVoteItem.DataBind();

            // On this page the check-box client script is registered only when the grid is bound,
            // not on every request.
            CheckBoxColumn.RegisterClientCheckEvents(Page, this.Page.Form.ClientID);
        }

        
    }
}
