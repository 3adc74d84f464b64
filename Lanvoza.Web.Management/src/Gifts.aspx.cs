/*
 * Admin page that lists gifts in a paged, sortable grid and lets a user with the Presents
 * privilege search, edit, delete and adjust stock. The search control, the pager and the grid's
 * rebind request all end in BindData, which combines the search criteria with the pager position
 * and the grid sort, runs Promotion.SearchGift and binds the result. Deletions and stock updates
 * call Promotion directly and report the outcome with ShowMsg. Editing redirects to a separate
 * edit page.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.Presents)]
    public class Gifts : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdGift;
        private GiftSearch giftSearch;
        private Pager pager;
        private IButton lkbDelectCheck;

        protected override void AttachChildControls()
        {
            grdGift = (CustomGridView)FindControl("grdGift");
            pager = (Pager)FindControl("pager");
            giftSearch = (GiftSearch)FindControl("giftSearch");
            this.lkbDelectCheck = ButtonManager.Create(FindControl("lkbDelectCheck"));
            // Bulk delete of the rows checked on the current page.
            lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            giftSearch.ReSearch += giftSearch_ReSearch;
            grdGift.RowEditing += grdGift_RowEditing;
            grdGift.RowDeleting += grdGift_RowDeleting;
            grdGift.RowCommand += grdGift_RowCommand;
            grdGift.ReBindData += new CustomGridView.ReBindDataEventHandler(grdGift_ReBindData);


            pager.IndexChanged += pager_IndexChanged;
            // The grid is bound here only on the first request. On postbacks, rebinding happens
            // only inside the event handlers below.
            if (!Page.IsPostBack)
            {
                BindData();
            }
            // Registers the client-side check-all script on every request, since a postback that
            // does not rebind still renders the checkbox column.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }
        void grdGift_ReBindData(object sender)
        {
            BindData();
        }
        void grdGift_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The grid's data key must hold a boxed int for this cast to succeed.
            int giftId = (int)grdGift.DataKeys[e.NewEditIndex].Value;
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_editGeneralGift", giftId));
        }
        void grdGift_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int giftId = (int)grdGift.DataKeys[e.RowIndex].Value;
            // On failure the grid is left as it was and only an error message is shown.
            if (Promotion.DeleteGift(giftId))
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_Delete_Success"), true);
                BindData();
            }
            else
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_ErrorMessage_UnkownError"), false);
            }
        }
        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox box;
            int deletedCount = 0;
            // Only rows on the current page are visited, so checked rows on other pages are never
            // deleted.
            foreach (GridViewRow row in this.grdGift.Rows)
            {

                box = (CheckBox)row.FindControl("checkboxCol");
                // Counts only successful deletes. For example, three checked rows with one failure
                // report 2.
                if (box.Checked && Promotion.DeleteGift(Convert.ToInt32(this.grdGift.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
                {
                    deletedCount++;
                }
            }
            // A zero count covers both nothing checked and every delete failing; both show the
            // same message.
            if (deletedCount > 0)
            {
                base.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_Delete_Success_Number"), new object[] { deletedCount }), true);
                this.BindData();
            }
            else
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_ErrorMessage_No_Check"), false, true);
            }
        }

        void giftSearch_ReSearch(object sender, EventArgs e)
        {
            // New criteria can yield fewer pages, so the index is reset before rebinding.
            pager.PageIndex = 0;
            BindData();
        }


        private void BindData()
        {
            GiftQuery item = giftSearch.Item;
            // The page size comes from the search control, and the page index from the pager, in
            // that order, so both stay in step.
            pager.PageSize = item.Page.PageSize;
            item.Page.PageIndex = pager.PageIndex;
            item.Page.SortBy = grdGift.SortOrderBy;
            item.Page.SortOrder = grdGift.SortOrder;
            DbQueryResult result = Promotion.SearchGift(item);
            grdGift.DataSource = result.Data;
            grdGift.DataBind();
            // Set after binding so the pager can work out its page count from the total, not just
            // the rows shown.
            pager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }

        private void grdGift_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName== "SetStock")
            {
                // The clicked control's naming container is its grid row, which gives the row
                // index used to look up the gift ID and stock box.
                int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
                int id = (int)grdGift.DataKeys[rowIndex].Value;
                TextBox txtStock = this.grdGift.Rows[rowIndex].FindControl("txtStock") as TextBox;

                GiftInfo gift = Promotion.GetGiftDetails(id);
                bool blok = false;

                // An empty box saves a null stock.
                if (string.IsNullOrEmpty(txtStock.Text))
                {
                    gift.Stock = null;
                    blok = true;
                }
                else
                {
                    int stock = Globals.SafeInt( txtStock.Text.Trim(),0);
                    // Only a positive value is saved. Zero, negative or unreadable input is
                    // rejected, for example "15" is stored while "0" is refused.
                    if (stock>0)
                    {
                        gift.Stock = stock;
                        blok = true;
                    }
                }


                if (blok)
                {
                    Promotion.UpdateGift(gift);
                    base.ShowMsg((string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_StockUpdate_Success"), true);
                }
                else
                {
                    // On rejection the box is reset to the stored stock so the row shows the saved
                    // value again.
                    txtStock.Text = !(gift.Stock.HasValue) ? string.Empty : gift.Stock.Value.ToString(CultureInfo.InvariantCulture);
                    base.ShowMsg((string)HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_StockUpdate_Error"), false);
                }

            }
        }

    }
}
