/*
 * Lets an admin edit a gift promotion. Besides the shared promotion fields and present terms, it
 * manages the gifts attached to the activity, shown in grdPromoteSales and paged by presentPager.
 * It also drives a dialog for searching the gift catalogue and adding checked gifts. The dialog's
 * grid and pager refresh through callbacks that render the control into the callback output rather
 * than through full postbacks. Every add or delete ends by calling BindPromoteSaleGifts to reload
 * the attached list. Saving needs grdPromoteSales to hold at least one row.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;



using Message = Lanvoza.Promotions.Components.Promotion;

using Lanvoza.SystemServices;



using Lanvoza.Promotions.Components;
using System.Collections.Generic;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.EditPromotion)]
    public class EditPresent : AdminFramedTemplatedWebControl
    {  
        private PromoteView editpromoteSales;
        private PresentView editPresent;
        private IButton btnEditPresent;
        private DeleteImageLinkButton lbtnDeleteCheck;
        private GridView grdPromoteSales;
        private ASPNET.WebControls.Pager presentPager;
        private ASPNET.WebControls.Dialog dialogGifts;
        private ASPNET.WebControls.CallBack CB_cbGrdGifts;
        private TextBox txtGiftName;
        private ASPNET.WebControls.Grid grdGifts;
        private ASPNET.WebControls.CallBack CB_Pager;
        private ASPNET.WebControls.Pager pager;
        private IButton btnAddGift;

        /// <summary>
        /// Taken from the query string on every request and used to load the promotion, list its
        /// gifts, tag added or deleted gift links, and build the saved record.
        /// </summary>
        int activityId = 0;

        protected override void AttachChildControls()
        {
            activityId =Globals.SafeInt(Page.Request.QueryString["activityId"],0);
            editpromoteSales = (PromoteView)FindControl("editpromoteSales");
            editPresent = (PresentView)FindControl("editPresent");
            btnEditPresent = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnEditPresent"));
            lbtnDeleteCheck = (DeleteImageLinkButton)FindControl("lbtnDeleteCheck");
            grdPromoteSales = (GridView)FindControl("grdPromoteSales");
            presentPager = (ASPNET.WebControls.Pager)FindControl("presentPager");

            dialogGifts =(ASPNET.WebControls.Dialog)FindControl("dialogGifts");
            // The dialog's children are found through their containers, so dialogGifts must be
            // found before CB_cbGrdGifts and CB_Pager, and those before grdGifts and pager.
            CB_cbGrdGifts = (ASPNET.WebControls.CallBack)dialogGifts.FindControl("CB_cbGrdGifts");
            txtGiftName = (TextBox)dialogGifts.FindControl("txtGiftName");
            grdGifts = (ASPNET.WebControls.Grid)CB_cbGrdGifts.FindControl("grdGifts");
            btnAddGift = ButtonManager.Create(FindControl("btnAddGift"));
            CB_Pager = (ASPNET.WebControls.CallBack)dialogGifts.FindControl("CB_Pager");
            pager = (ASPNET.WebControls.Pager)CB_Pager.FindControl("pager");





            // Handlers are attached on every request so that postback and callback events reach
            // them.
            btnEditPresent.Click += new EventHandler(btnEditPresent_Click);
            lbtnDeleteCheck.Click += new EventHandler(lbtnDeleteCheck_Click);
            presentPager.IndexChanged += new EventHandler(presentPager_IndexChanged);
            grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(grdPromoteSales_RowDeleting);
            grdGifts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(grdGifts_CallBackReBindData);
            CB_cbGrdGifts.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(CB_cbGrdGifts_Callback);
            CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(CB_Pager_Callback);
            btnAddGift.Click+=new EventHandler(btnAddGift_Click);

            if (!Page.IsPostBack)
            {
                // With an activityId of 0 or less, nothing is loaded and both grids stay unbound.
                if (activityId > 0)
                {
                    PromoteSalesInfo promote = Message.GetPromote(activityId);
                    editPresent.Item = (PresentInfo)promote;
                    editpromoteSales.Item = promote;
                    // Passing null makes the catalogue use the pager's current index instead of
                    // forcing a page.
                    BindGifts(null);
                    BindPromoteSaleGifts();
                }

            }

          
            // The client check-box script is registered on every request; each bind method
            // registers it again after binding.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }
        /// <summary>
        /// Collects the data key of every checked row in the attached-gift grid and removes all
        /// those links in one call, each built with a price of 0.
        /// </summary>
        void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int i = 0;
            int count = 0;
            CheckBox box;
            int giftId = 0;
            IList<PromoteSalesGiftInfo> PromoteSaleGiftList = new List<PromoteSalesGiftInfo>();
            for (int r = 0; r < grdPromoteSales.Rows.Count; r++)
            {
                GridViewRow row = grdPromoteSales.Rows[r];
                box = (CheckBox)row.FindControl("checkboxCol");
                FormatedMoneyLabelForAdmin lblPrice = (FormatedMoneyLabelForAdmin)row.FindControl("lblPrice");

                if (box.Checked)
                {
                    i++;
                    giftId = (int)grdPromoteSales.DataKeys[row.RowIndex].Value;
                    PromoteSalesGiftInfo promoteSaleGift = new PromoteSalesGiftInfo(activityId, giftId, 0.0M);
                    PromoteSaleGiftList.Add(promoteSaleGift);
                }
            }
            // An empty selection skips the delete call; the grid is rebound whenever at least one
            // box was checked.
            if (PromoteSaleGiftList.Count > 0)
                count = Message.DeletePromoteSalesGift(PromoteSaleGiftList);


            if (i > 0)
            BindPromoteSaleGifts();
        }
        /// <summary>
        /// Paging the attached list reloads it at the pager's new index.
        /// </summary>
        void presentPager_IndexChanged(object sender, EventArgs e)
        {
            BindPromoteSaleGifts();
        }
        /// <summary>
        /// Removes the single row whose Delete command fired and rebinds only when
        /// DeletePromoteSalesGift reports at least one affected record.
        /// </summary>
        void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int giftId = (int)grdPromoteSales.DataKeys[e.RowIndex].Value;
            PromoteSalesGiftInfo promoteSaleGift = new PromoteSalesGiftInfo(activityId, giftId, 0.0M);
            IList<PromoteSalesGiftInfo> PromoteSaleGiftList = new List<PromoteSalesGiftInfo>();
            PromoteSaleGiftList.Add(promoteSaleGift);
            int count = Message.DeletePromoteSalesGift(PromoteSaleGiftList);

            if (count > 0)
            {
                BindPromoteSaleGifts();
            }
        }

        /// <summary>
        /// 批量添加赠品
        /// </summary>
        void btnAddGift_Click(object sender,EventArgs e)
        {
            // Each checked catalogue row becomes a gift link for this activity, priced from its
            // lblPrice label.
            int i = 0;
            int count = 0;
            CheckBox box;
            int giftId = 0;
            decimal price = 0.00M;
            IList<PromoteSalesGiftInfo> PromoteSaleGiftList = new List<PromoteSalesGiftInfo>();
            for (int r = 0; r < grdGifts.Rows.Count; r++)
            {
                GridViewRow row = grdGifts.Rows[r];
                box = (CheckBox)row.FindControl("checkboxCol");
                FormatedMoneyLabelForAdmin lblPrice = (FormatedMoneyLabelForAdmin)row.FindControl("lblPrice");

                if (box.Checked)
                {
                    i++;
                    // The catalogue grid is filled through callbacks, so its keys are read from
                    // CallBackDataKeys rather than DataKeys.
                    giftId = (int)grdGifts.CallBackDataKeys[row.RowIndex];
                    if (lblPrice.Money != null)
                        price = Globals.SafeDecimal(lblPrice.Money.ToString(),0.00M);
                    PromoteSalesGiftInfo promoteSaleGift = new PromoteSalesGiftInfo(activityId, giftId, price);
                    PromoteSaleGiftList.Add(promoteSaleGift);
                }
            }
            // This runs even when no row is checked, in which case an empty list is passed.
            count = Message.CreatePromoteSalesGift(PromoteSaleGiftList);


            if (i > 0)
                BindPromoteSaleGifts();
        }

        /// <summary>
        /// Every callback is passed to the grid first; only the "BindProducts" parameter rebinds at
        /// page index 1 and writes the grid's markup into the callback output.
        /// </summary>
        void CB_cbGrdGifts_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            ASPNET.WebControls.CallBack callback = (ASPNET.WebControls.CallBack)sender;
            grdGifts.CallBackTrigger(callback, e);
            if (e.Parameters[0] == "BindProducts")
            {

                BindGifts(1);

                grdGifts.RenderControl(e.Output);
            }
        }

        void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            // Re-renders the pager with its current state so the dialog's paging links match the
            // grid.
            pager.RenderControl(e.Output);
        }

        /// <summary>
        /// A grid rebind request keeps the pager's current page and returns the fresh grid markup.
        /// </summary>
        void grdGifts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            BindGifts(null);
            grdGifts.RenderControl(e.Output);
        }

        void btnEditPresent_Click(object sender, EventArgs e)
        {
            Lanvoza.Promotions.Components.PresentInfo present = editPresent.Item;

            PromoteSalesInfo promote = editpromoteSales.Item;
            // Only the shared promotion fields are validated here before the gift-count check.
            if (!editpromoteSales.IsValid)
            {
                this.ShowMsg(editpromoteSales.CurrentErrors, false);
                return;
            }
            // Rows.Count counts the rows currently in grdPromoteSales, so a promotion with no
            // attached gifts cannot be saved.
            if (grdPromoteSales.Rows.Count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PresentView", "IDS_Message_NullGifts"), false);
                return;
            }

            // The saved record takes its id from the query string, its type fixed to Present, its
            // name, description and dates from PromoteView, and its amount and gift count from
            // PresentView.
            PromoteSalesInfo PresentInfo = new Lanvoza.Promotions.Components.PresentInfo(activityId, promote.Name, PromoteType.Present, promote.Description, promote.StartTime, promote.ClosingTime, present.Amount, present.PresentCount);
            PromoteActionStatus status = Message.UpdatePromote(PresentInfo);

            if (status == PromoteActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_Message_DuplicateName"), false,true);
            }
            else if (status == PromoteActionStatus.SameConditionValue)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_ErrorMessage_Error"), false);
            }
        }


        private void BindPromoteSaleGifts()
        {
            // The page size is set before the query so that the fetched page and the pager agree
            // on 10 rows.
            presentPager.PageSize = 10;
            DbQueryResult result = Message.GetPromoteSaleGifts(activityId, presentPager.PageIndex, presentPager.PageSize);
            grdPromoteSales.DataSource = result.Data;
            grdPromoteSales.DataBind();
            // The total from the query lets the pager work out how many pages to show.
            presentPager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// A null pageIndex keeps the pager's current index; a value forces the pager, grid and
        /// query all to that index.
        /// </summary>
        private void BindGifts(int? pageIndex)
        {
            GiftQuery query = new GiftQuery();
            string[] separator = null;
            string strIgnoreCase = "$";
            IList<string> keywords = new List<string>();
            if (!string.IsNullOrEmpty(txtGiftName.Text.Trim()))
            {
                // Runs of whitespace become "$" and the text is split on "$". For example, " red
                // cup" becomes "$red$cup", then ["", "red", "cup"]; the empty piece is dropped,
                // leaving two keywords. A literal "$" in the input also splits.
                separator = System.Text.RegularExpressions.Regex.Replace(txtGiftName.Text, @"\s+", strIgnoreCase).Split(strIgnoreCase.ToCharArray());
                foreach (var keyword in separator)
                {
                    if (!string.IsNullOrEmpty(keyword))
                        keywords.Add(keyword);
                }

            }

            query.Keywords = keywords;

            // The query and pager both use a page size of 8, and the pager is set to 8 again after
            // binding.
            pager.PageSize = query.Page.PageSize = 8;
            query.GetForManage = false;

            // For the null case, the query takes its page from the pager, which keeps the page the
            // user is on across callbacks.
            if (!pageIndex.HasValue)
            {
                query.Page.PageIndex = pager.PageIndex;
            }
            else
            {
                pager.PageIndex = grdGifts.PageIndex = query.Page.PageIndex = pageIndex.Value;
            }

            // Sorting follows the grid's current sort column and direction.
            query.Page.SortBy = grdGifts.SortOrderBy;
            query.Page.SortOrder = grdGifts.SortOrder;
            DbQueryResult result = Message.SearchGift(query);

            grdGifts.DataSource = result.Data;
            grdGifts.DataBind();
            // The total is copied to both pager and grid, so each can page on its own.
            pager.TotalRecords = grdGifts.TotalRecords = result.TotalRecords;
            pager.PageSize = grdGifts.PageSize = 8;
            // The pager's index is synced from the grid, which BindGifts(1) has already set to the
            // forced page.
            pager.PageIndex = grdGifts.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);

        }
    }
}
