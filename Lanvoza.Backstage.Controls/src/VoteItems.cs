/*
 * An admin control for the options of one vote, taken from the VoteId query value. It lists the
 * items with each one's share of the votes, and lets an admin add, edit inline, delete one, or
 * delete the checked items. Add and both delete paths are refused once Sales.VoteCounts reports
 * any votes for this vote; renaming is not checked this way. Item names are trimmed and
 * HTML-encoded, then passed through Validate before anything is saved. Every successful change
 * calls BindVoteItem, which recomputes the percentages and rebinds the grid.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class VoteItems : AdminFramedTemplatedWebControl
    {
        private Button btnAddVoteItem;
        private Lanvoza.Web.Controls.ImageLinkButton lkbDeleteCheck;
        private Label lblVoteItemId;
        private Label lblVoteName;
        private Literal litAddVoteItem;
        private System.Web.UI.WebControls.GridView grdVoteItem;
        private Lanvoza.Web.Controls.DefaultButtonTextBox txtAddVoteItemName;

        private void BindVoteItem()
        {
            // Convert.ToInt64 of a missing query value returns 0, so an absent VoteId is treated
            // as vote 0.
            long voteId = Convert.ToInt64(base.Page.Request.QueryString["VoteId"]);
            VoteInfo voteById = Sales.GetVoteById(voteId);
            IList<VoteItemInfo> voteItems = Sales.GetVoteItems(voteId);
            for (int i = 0; i < voteItems.Count; i++)
            {
                // A vote with no votes gives every item 0 percent instead of dividing by zero.
                if (voteById.VoteCounts != 0)
                {
                    // Decimal share of the total: 3 of 8 votes gives 3 / 8 * 100 = 37.5.
                    voteItems[i].Percentage = (voteItems[i].ItemCount / ((decimal) voteById.VoteCounts)) * 100M;
                }
                else
                {
                    voteItems[i].Percentage = 0M;
                }
            }
            this.grdVoteItem.DataSource = voteItems;
            this.grdVoteItem.DataBind();
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void btnAddVoteItem_Click(object sender, EventArgs e)
        {
            VoteItemInfo target = new VoteItemInfo();
            // New items start with no votes.
            target.ItemCount = 0;
            // Encoding happens before validation, so any length rule applies to the encoded text.
            target.VoteItemName = HiContext.Current.Context.Server.HtmlEncode(this.txtAddVoteItemName.Text.Trim());
            target.VoteId = Convert.ToInt64(base.Page.Request.QueryString["VoteId"]);
            if (this.Validate(target))
            {
                // Once any votes exist, adding an item is refused with the vote-started message.
                if (Sales.VoteCounts(target.VoteId) > 0)
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
                }
                else if (SalesManager.CreateVoteItem(target) > 0)
                {
                    this.BindVoteItem();
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_AddVoteItem_Success"), true);
                    // The textbox is cleared only on success, so rejected input stays for
                    // correction.
                    this.txtAddVoteItemName.Text = string.Empty;
                }
                else
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_AddVoteItem_Error"), false);
                }
            }
        }

        private void grdVoteItem_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 leaves edit mode; the rebind is needed for the grid to render
            // that way.
            this.grdVoteItem.EditIndex = -1;
            this.BindVoteItem();
        }

        private void grdVoteItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label label = (Label) e.Row.FindControl("lblPercentage");
                ImageButton button = (ImageButton) e.Row.FindControl("imgPercentage");
                // The label text is parsed with a fallback of 0 and shown with two decimals, so
                // 37.5 becomes "37.50%".
                label.Text = Globals.SafeDecimal(label.Text, (decimal) 0M).ToString("N2", CultureInfo.InvariantCulture) + "%";
            }
        }

        private void grdVoteItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            long voteId = Convert.ToInt64(base.Page.Request.QueryString["VoteId"]);
            if (Sales.VoteCounts(voteId) > 0)
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
            }
            else
            {
                // A direct cast, so the grid's key field must hold a long.
                long voteItemId = (long) this.grdVoteItem.DataKeys[e.RowIndex].Value;
                if (SalesManager.DeleteVoteItem(voteItemId) > 0)
                {
                    this.BindVoteItem();
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Success"), true);
                }
                else
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Error"), false);
                }
            }
        }

        private void grdVoteItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.grdVoteItem.EditIndex = e.NewEditIndex;
            this.BindVoteItem();
        }

        private void grdVoteItem_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            VoteItemInfo target = new VoteItemInfo();
            target.VoteId = Convert.ToInt64(base.Page.Request.QueryString["VoteId"], CultureInfo.InvariantCulture);
            target.VoteItemId = Convert.ToInt64(this.grdVoteItem.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
            target.VoteItemName = HiContext.Current.Context.Server.HtmlEncode(((TextBox) this.grdVoteItem.Rows[e.RowIndex].FindControl("txtVoteItemName")).Text.Trim());
            // When validation fails, the row stays in edit mode and Validate has already shown the
            // messages.
            if (this.Validate(target))
            {
                // A failed update shows an error but still leaves edit mode, so the grid then
                // shows the stored name.
                if (SalesManager.UpdateVoteItem(target) <= 0)
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_UpdateVoteItem_Error"), false);
                }
                this.grdVoteItem.EditIndex = -1;
                this.BindVoteItem();
            }
        }

        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            long voteId = Convert.ToInt64(base.Page.Request.QueryString["VoteId"]);
            if (Sales.VoteCounts(voteId) > 0)
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_Vote_Strat"), false, true);
            }
            else
            {
                // num counts checked rows; num2 counts rows whose delete reported success.
                int num = 0;
                int num2 = 0;
                foreach (GridViewRow row in this.grdVoteItem.Rows)
                {
                    CheckBox box = (CheckBox) row.FindControl("checkboxCol");
                    if (box.Checked)
                    {
                        num++;
                        if (SalesManager.DeleteVoteItem((long) this.grdVoteItem.DataKeys[row.RowIndex].Value) > 0)
                        {
                            num2++;
                        }
                    }
                }
                // Nothing checked gives the uncheck message; checked rows with no successful
                // delete give the error; otherwise the success message shows num2 and the grid is
                // rebound.
                if (num == 0)
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_UnCheck"), false, true);
                }
                else if (num2 == 0)
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItem_Error"), false);
                }
                else
                {
                    // After a partial failure, only the items actually deleted are counted in the
                    // message.
                    this.BindVoteItem();
                    this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_Message_DeleteVoteItems_Success"), new object[] { num2 }), true);
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-VoteItems.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Returns true when the item passes Enterprise Library validation. Otherwise, all failure
        /// messages are formatted, joined into one message, and shown, and false is returned.
        /// </summary>
        private bool Validate(VoteItemInfo voteItem)
        {
            bool flag = true;
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<VoteItemInfo>(voteItem);
            if (!results.IsValid)
            {
                flag = false;
                // Starting from null works, because string concatenation treats null as empty.
                string message = null;
                foreach (ValidationResult result in (IEnumerable<ValidationResult>)results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                base.ShowMsg(message, false);
            }
            return flag;
        }

        protected override void AttachChildControls()
        {
            this.lblVoteName = (Label) this.FindControl("lblVoteName");
            this.lkbDeleteCheck = (Lanvoza.Web.Controls.ImageLinkButton) this.FindControl("lkbDeleteCheck");
            this.grdVoteItem = (System.Web.UI.WebControls.GridView) this.FindControl("grdVoteItem");
            this.lblVoteItemId = (Label) this.FindControl("lblVoteItemId");
            this.txtAddVoteItemName = (Lanvoza.Web.Controls.DefaultButtonTextBox) this.FindControl("txtAddVoteItemName");
            this.litAddVoteItem = (Literal) this.FindControl("litAddVoteItem");
            this.btnAddVoteItem = (Button) this.FindControl("btnAddVoteItem");
            this.grdVoteItem.RowDataBound += new GridViewRowEventHandler(this.grdVoteItem_RowDataBound);
            this.grdVoteItem.RowDeleting += new GridViewDeleteEventHandler(this.grdVoteItem_RowDeleting);
            this.grdVoteItem.RowUpdating += new GridViewUpdateEventHandler(this.grdVoteItem_RowUpdating);
            this.grdVoteItem.RowEditing += new GridViewEditEventHandler(this.grdVoteItem_RowEditing);
            this.grdVoteItem.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdVoteItem_RowCancelingEdit);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
            this.btnAddVoteItem.Click += new EventHandler(this.btnAddVoteItem_Click);
            // The vote name and the grid are set up only on the first request; postbacks rely on
            // the handlers to rebind.
            if (!base.Page.IsPostBack)
            {
                long num = Convert.ToInt64(base.Page.Request.QueryString["VoteId"]);
                VoteInfo voteById = Sales.GetVoteById(num);
                // The name label is optional in the skin, so it is filled only when found.
                if (this.lblVoteName != null)
                {
                    // The vote name is put into the localized format string for the heading.
                    this.lblVoteName.Text = string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("VoteItems", "IDS_FromField_lblVoteItem"), new object[] { voteById.VoteName });
                }
                this.BindVoteItem();
            }
        }
    }
}
