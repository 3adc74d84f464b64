/*
 * Admin control for managing votes, with its markup loaded from a skin file. AttachChildControls
 * looks up the skin's child controls by ID, wires their events and binds the first page on first
 * load. BindVote is the shared refresh path: it builds a query from the name filter, page size and
 * pager index, and redraws the DataList, pager and page counter. Add, edit, update, cancel,
 * delete, bulk delete, the backup command and paging all change state through SalesManager and
 * then call BindVote. Vote names are HTML-encoded before saving, and each vote is checked by
 * Validate before it is created or updated.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class Votes : AdminFramedTemplatedWebControl
    {
        private DefaultButtonTextBox txtVoteName;
        private PageSizeDropDownList dropPageSize;
        private DataList dlstVote;
        private CurrentPage currentPage;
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

        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the default vote skin path is used. Each FindControl lookup in
            // AttachChildControls depends on that skin providing the named controls.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-Votes.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtVoteName = (DefaultButtonTextBox)this.FindControl("txtVoteName");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.dlstVote = (DataList)this.FindControl("dlstVote");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.litAddVote = (Literal)this.FindControl("litAddVote");
            this.lblVoteId = (Label)this.FindControl("lblVoteId");
            this.txtAddVoteName = (DefaultButtonTextBox)this.FindControl("txtAddVoteName");
            this.checkIsBackup = (CheckBox)this.FindControl("checkIsBackup");
            this.txtMaxCheck = (TextBox)this.FindControl("txtMaxCheck");
            this.txtValues = (TextBox)this.FindControl("txtValues");
            this.btnQueryVote = (Button)this.FindControl("btnQueryVote");
            this.btnAddVote = (Button)this.FindControl("btnAddVote");
            this.lkbDeleteCheck = (ImageLinkButton)this.FindControl("lkbDeleteCheck");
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
            // Postbacks skip this bind so the posted DataList keeps its items, and event handlers
            // then rebind after making their changes.
            if (!base.Page.IsPostBack)
            {
                this.BindVote();
            }
        }

        private void btnAddVote_Click(object sender, EventArgs e)
        {
            VoteInfo vote = new VoteInfo();
            // The name is trimmed and HTML-encoded before storage.
            vote.VoteName = HiContext.Current.Context.Server.HtmlEncode(this.txtAddVoteName.Text.Trim());
            vote.IsBackup = this.checkIsBackup.Checked;
            // The MaxCheck text goes to Globals.SafeInt with 1 as the fallback argument.
            vote.MaxCheck = Globals.SafeInt(this.txtMaxCheck.Text.Trim(), 1);
            IList<VoteItemInfo> voteItems = null;
            if (!string.IsNullOrEmpty(this.txtValues.Text.Trim()))
            {
                voteItems = new List<VoteItemInfo>();
                // Item names are one per line. CRLF is first reduced to LF, LF becomes '*', and
                // the text is split on '*'. For example, "Red\r\nBlue" yields "Red" and "Blue",
                // and a '*' inside a line also splits it.
                string itemsText = this.txtValues.Text.Trim().Replace("\r\n", "\n");
                char[] separator = new char[] { '*' };
                foreach (string itemName in itemsText.Replace("\n", "*").Split(separator))
                {
                    VoteItemInfo voteItem = new VoteItemInfo();
                    voteItem.VoteItemName = itemName;
                    voteItems.Add(voteItem);
                }
            }
            // With an empty text box, VoteItems stays null.
            vote.VoteItems = voteItems;
            if (this.Validate(vote))
            {
                // A positive result from CreateVote is treated as success. The form fields are
                // cleared only in that case, so on failure the entered values remain for
                // correction.
                int createdRows = SalesManager.CreateVote(vote);
                if (createdRows > 0)
                {
                    this.BindVote();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_AddVote_Success"), true);
                    this.txtAddVoteName.Text = string.Empty;
                    this.checkIsBackup.Checked = false;
                    this.txtMaxCheck.Text = string.Empty;
                    this.txtValues.Text = string.Empty;
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_AddVote_Error"), false);
                }
            }
        }

        private void BindVote()
        {
            VoteQuery query = new VoteQuery();
            query.VoteName = this.txtVoteName.Text.Trim();
            if (this.dropPageSize != null)
            {
                // The page-size list is optional in the skin. Without it, the query's own default
                // page size is used.
                query.Page.PageSize = this.dropPageSize.SelectedValue;
            }
            // The pager takes its page size from the query, so its page count matches the rows
            // that were fetched.
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int totalRecords = 0;
            // Returns one page of votes, and totalRecords receives the full match count that
            // drives the pager and page counter.
            DataSet votes = SalesManager.GetVotes(query, out totalRecords);
            this.dlstVote.DataSource = votes;
            this.dlstVote.DataBind();
            this.pager.TotalRecords = totalRecords;
            this.currentPage.TotalRecords = totalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            // The client check-box script is registered on every bind against the page's form.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void btnQueryVote_Click(object sender, EventArgs e)
        {
            this.BindVote();
        }

        private void dlstVote_CancelCommand(object sender, DataListCommandEventArgs e)
        {
            // Setting EditItemIndex to -1 leaves edit mode, and the rebind redraws every row in
            // view mode.
            this.dlstVote.EditItemIndex = -1;
            this.BindVote();
        }

        private void dlstVote_DeleteCommand(object sender, DataListCommandEventArgs e)
        {
            // The vote id comes from DataKeys at the row's ItemIndex, not from any control in the
            // row.
            long voteId = Convert.ToInt64(this.dlstVote.DataKeys[e.Item.ItemIndex]);
            if (SalesManager.DeleteVote(voteId) > 0)
            {
                this.BindVote();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Error"), false);
            }
        }

        private void dlstVote_EditCommand(object sender, DataListCommandEventArgs e)
        {
            this.dlstVote.EditItemIndex = e.Item.ItemIndex;
            this.BindVote();
        }

        private void dlstVote_ItemCommand(object source, DataListCommandEventArgs e)
        {
            // Sort commands are ignored here. "IsBackup" calls SalesManager.SetVoteIsBackup for
            // the row's key and rebinds.
            if (e.CommandName != "Sort")
            {
                if (e.CommandName == "IsBackup")
                {
                    long id = Convert.ToInt64(this.dlstVote.DataKeys[e.Item.ItemIndex]);
                    SalesManager.SetVoteIsBackup(id);
                    this.BindVote();
                }
            }
        }

        private void dlstVote_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and edit rows are skipped. Each data row makes two Sales calls to
            // load its vote and items.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                long voteId = Convert.ToInt64(this.dlstVote.DataKeys[e.Item.ItemIndex]);
                VoteInfo voteById = Sales.GetVoteById(voteId);
                IList<VoteItemInfo> voteItems = Sales.GetVoteItems(voteId);
                for (int i = 0; i < voteItems.Count; i++)
                {
                    if (voteById.VoteCounts != 0)
                    {
                        // Each item's share of all votes, rounded to two decimals through an N2
                        // string. For example, 3 of 7 votes gives 42.857… and then 42.86. A vote
                        // with zero counts gives 0 for every item, which avoids dividing by zero.
                        decimal percentage = (((decimal)voteItems[i].ItemCount / (decimal)voteById.VoteCounts) * 100M);
                        voteItems[i].Percentage = 
                            Globals.SafeDecimal(percentage.ToString("N2", CultureInfo.InvariantCulture), 0M);
                    }
                    else
                    {
                        voteItems[i].Percentage = 0M;
                    }
                }
                // The nested grid is optional in the item template. Without it, the computed items
                // are not shown.
                GridView view = (GridView)e.Item.FindControl("grdVoteItem");
                if (view != null)
                {
                    view.DataSource = voteItems;
                    view.DataBind();
                }
            }
        }

        private void dlstVote_UpdateCommand(object sender, DataListCommandEventArgs e)
        {
            VoteInfo vote = new VoteInfo();
            vote.VoteId = Convert.ToInt64(this.dlstVote.DataKeys[e.Item.ItemIndex]);
            vote.VoteName = HiContext.Current.Context.Server.HtmlEncode(((TextBox)e.Item.FindControl("txtVoteName")).Text.Trim());
            // The edited MaxCheck falls back to 0 when passed to SafeInt, unlike the 1 used when
            // adding.
            vote.MaxCheck = Globals.SafeInt(((TextBox)e.Item.FindControl("txtMaxCheck")).Text.Trim(), 0);
            if (this.Validate(vote))
            {
                // A vote that already has counts is not updated; a message is shown and the row
                // stays in edit mode.
                if (Sales.VoteCounts(vote.VoteId) > 0)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UpdateVote_Start"), false, true);
                }
                else
                {
                    int updatedRows = SalesManager.UpdateVote(vote);
                    if (updatedRows <= 0)
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UpdateVote_Error"), false);
                    }
                    // After an update attempt, edit mode is left and the list rebinds whether or
                    // not the update succeeded.
                    this.dlstVote.EditItemIndex = -1;
                    this.BindVote();
                }
            }
        }

        /// <summary>
        /// Bulk delete: checkedCount counts checked rows and deletedCount counts rows actually
        /// deleted. Each row is deleted alone, so some can succeed while others fail. Every item
        /// template must contain a CheckBox named checkboxCol.
        /// </summary>
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox chkControl;
            int checkedCount = 0;
            int deletedCount = 0;
            foreach (DataListItem item in this.dlstVote.Items)
            {
                // Each key is read by the row's ItemIndex, so the checked rows and DataKeys must
                // come from the same bind.
                chkControl = (CheckBox)item.FindControl("checkboxCol");
                if (chkControl.Checked)
                {
                    checkedCount++;
                    if (SalesManager.DeleteVote(Convert.ToInt64(this.dlstVote.DataKeys[item.ItemIndex])) > 0)
                    {
                        deletedCount++;
                    }
                }
            }
            // The three outcomes are: nothing checked, checked rows with none deleted, and at
            // least one deleted. Only the last rebinds and formats the success text with
            // deletedCount.
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_UnCheck"), false, true);
            }
            else if (deletedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Error"), false);
            }
            else
            {
                this.BindVote();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Votes", "IDS_Message_DeleteVote_Success"), new object[] { deletedCount }), true);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindVote();
        }

        private bool Validate(VoteInfo vote)
        {
            bool valid = true;
            // Uses the Enterprise Library validation rules declared for VoteInfo.
            ValidationResults results = Validation.Validate<VoteInfo>(vote);
            if (!results.IsValid)
            {
                valid = false;
                string message = null;
                foreach (ValidationResult result in results)
                {
                    // Every formatted message is appended into one string, so all errors appear
                    // together in a single ShowMsg call.
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            return valid;
        }
    }
}
