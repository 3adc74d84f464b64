/*
 * Drives the admin page that creates a gift promotion from a shared promotion form, a present
 * form, a paged grid of chosen gifts and a dialog for searching and picking gifts. The chosen gift
 * ids are kept in ViewState through GiftIds, the state the handlers share. btnAddGift_Click
 * appends ticked dialog rows, the two delete handlers remove rows, and BindPromoteSaleGifts
 * re-reads the list to show one page of it. The dialog grid and its pager refresh through
 * callbacks that call BindGifts and render the control into the callback output.
 * btnAddPresent_Click turns the list into GiftInfo objects for Promotion.CreatePromote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.Web.Controls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System.Text.RegularExpressions;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheckAttribute(Privilege.PresentPromotion)]
    [ParseChildren(true)]
    public class AddPresent : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private PresentView addPresent;
        private IButton btnAddPresent;
        private DeleteImageLinkButton lbtnDeleteCheck;
        private System.Web.UI.WebControls.GridView grdPromoteSales;
        private ASPNET.WebControls.Pager presentPager;
        private ASPNET.WebControls.Dialog dialogGifts;
        private ASPNET.WebControls.CallBack CB_cbGrdGifts;
        private TextBox txtGiftName;
        private ASPNET.WebControls.Grid grdGifts;
        private IButton btnAddGift;
        private ASPNET.WebControls.CallBack CB_Pager;
        private ASPNET.WebControls.Pager pager;

        /// <summary>
        /// When nothing is stored yet, the getter returns a new empty list that is not saved, so
        /// callers that change it must assign it back through the setter. Once a list is stored,
        /// the getter returns that same instance, so in-place Remove or Clear calls change the
        /// stored list directly.
        /// </summary>
        public IList<int> GiftIds
        {
            get
            {
                if (ViewState["GiftIds"] == null)
                {
                    return new List<int>();
                }
                return ((ViewState["GiftIds"]) as IList<int>);
            }
            set
            {
                ViewState["GiftIds"] = value;
            }
        }

        /// <summary>
        /// The lookups follow the container nesting: the search box and both callbacks sit inside
        /// the dialog, and the grid and pager sit inside their callbacks. Moving a control in the
        /// template means changing this FindControl chain. Every handler is wired on each request
        /// because delegates are not kept between requests.
        /// </summary>
        protected override void AttachChildControls()
        {
            addpromoteSales = (PromoteView)FindControl("addpromoteSales");
            addPresent = (PresentView)FindControl("addPresent");
            btnAddPresent = ButtonManager.Create(FindControl("btnAddPresent"));
            lbtnDeleteCheck = (DeleteImageLinkButton)FindControl("lbtnDeleteCheck");
            grdPromoteSales = (System.Web.UI.WebControls.GridView)FindControl("grdPromoteSales");
            presentPager = (ASPNET.WebControls.Pager)FindControl("presentPager");
            dialogGifts = (ASPNET.WebControls.Dialog)FindControl("dialogGifts");
            CB_cbGrdGifts = (ASPNET.WebControls.CallBack)dialogGifts.FindControl("CB_cbGrdGifts");
            txtGiftName = (TextBox)dialogGifts.FindControl("txtGiftName");
            grdGifts = (ASPNET.WebControls.Grid)CB_cbGrdGifts.FindControl("grdGifts");
            btnAddGift = ButtonManager.Create(FindControl("btnAddGift"));
            CB_Pager = (ASPNET.WebControls.CallBack)dialogGifts.FindControl("CB_Pager");
            pager = (ASPNET.WebControls.Pager)CB_Pager.FindControl("pager");

            btnAddPresent.Click += new EventHandler(this.btnAddPresent_Click);
            lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
            presentPager.IndexChanged += new EventHandler(this.presentPager_IndexChanged);
            grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
            grdGifts.CallBackReBindData += new ASPNET.WebControls.CallBackReBindDataEventHandler(this.grdGifts_CallBackReBindData);
            CB_cbGrdGifts.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_cbGrdGifts_Callback);
            CB_Pager.Callback += new ASPNET.WebControls.CallBack.CallbackEventHandler(this.CB_Pager_Callback);
            btnAddGift.Click += new EventHandler(this.btnAddGift_Click);

            // The dialog grid is filled only on the first request; later refreshes come through
            // the callbacks, which rebind on demand.
            if (!Page.IsPostBack)
            {
                BindGifts(null);
            }

            // Registered on every request so the client script for the checkbox columns is present
            // on postbacks too.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Only rows of the page now shown in grdPromoteSales are examined, so ticked gifts on
        /// other pages stay. Each row's DataKey is the gift id. The edited list is written back
        /// before rebinding, so the removal is stored even when no list had been saved yet.
        /// </summary>
        private void lbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            IList<int> giftIds = GiftIds;
            foreach (GridViewRow row in grdPromoteSales.Rows)
            {
                CheckBox cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    giftIds.Remove((int)grdPromoteSales.DataKeys[row.RowIndex].Value);

                }
            }
            GiftIds = giftIds;
            BindPromoteSaleGifts();
        }

        private void presentPager_IndexChanged(object sender, EventArgs e)
        {
            BindPromoteSaleGifts();
        }

        /// <summary>
        /// Removes the clicked row's gift id from the stored list in place and redraws the current
        /// page; with no list stored yet, the removal acts on a new empty list that is dropped.
        /// </summary>
        private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int giftId = (int)grdPromoteSales.DataKeys[e.RowIndex].Value;
            GiftIds.Remove(giftId);
            BindPromoteSaleGifts();
        }

        /// <summary>
        /// Each ticked dialog row's gift id comes from CallBackDataKeys by row index. Ids already
        /// chosen are skipped so a gift is held once, and the list is saved back before the
        /// chosen-gifts grid is redrawn.
        /// </summary>
        private void btnAddGift_Click(object sender, EventArgs e)
        {
            IList<int> ids = GiftIds;
            foreach (GridViewRow row in grdGifts.Rows)
            {
                CheckBox selected = (CheckBox)row.FindControl("checkboxCol");
                if (selected.Checked)
                {
                    int giftId = (int)grdGifts.CallBackDataKeys[row.RowIndex];
                    if (!GiftIds.Contains(giftId))
                    {
                        ids.Add(giftId);
                    }
                }
            }
            GiftIds = ids;
            BindPromoteSaleGifts();
        }

        /// <summary>
        /// The callback is first handed to the grid so it can process its own requests. When the
        /// first parameter is "BindProducts", the search reruns from page 1 and only the grid is
        /// rendered into the callback output.
        /// </summary>
        private void CB_cbGrdGifts_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            grdGifts.CallBackTrigger(sender as ASPNET.WebControls.CallBack, e);

            if (e.Parameters[0] == "BindProducts")
            {
                this.BindGifts(1);
                this.grdGifts.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Renders just the dialog pager into the callback output, without rebinding any data.
        /// </summary>
        private void CB_Pager_Callback(object sender, ASPNET.WebControls.CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }

        /// <summary>
        /// Passing null keeps the pager's current page; the refreshed grid is written to the
        /// callback output.
        /// </summary>
        private void grdGifts_CallBackReBindData(object sender, ASPNET.WebControls.CallBackReBindEventArgs e)
        {
            this.BindGifts(null);
            this.grdGifts.RenderControl(e.Output);
        }

        /// <summary>
        /// Only the promotion form's validity is checked here. The emptiness test counts rows bound
        /// in the chosen-gifts grid rather than the stored list.
        /// </summary>
        private void btnAddPresent_Click(object sender, EventArgs e)
        {
            PresentInfo givePresent = addPresent.Item;
            PromoteSalesInfo promoteSale = addpromoteSales.Item;
            if (!addpromoteSales.IsValid)
            {
                ShowMsg(addpromoteSales.CurrentErrors, false);
                return;
            }
            if (grdPromoteSales.Rows.Count == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PresentView", "IDS_Message_NullGifts"), false);
                return;
            }
            // Built with id 0 and PromoteType.Present. Each stored gift id becomes a GiftInfo with
            // only GiftId set, in list order.
            PresentInfo itemFull = new PresentInfo(0, promoteSale.Name, PromoteType.Present, promoteSale.Description
                , promoteSale.StartTime, promoteSale.ClosingTime, givePresent.Amount, givePresent.PresentCount);
            IList<GiftInfo> gifts = new List<GiftInfo>();
            foreach (int id in GiftIds)
            {
                GiftInfo gift = new GiftInfo();
                gift.GiftId = id;
                gifts.Add(gift);
            }
            itemFull.Gifts = gifts;
            PromoteActionStatus status = Lanvoza.Promotions.Components.Promotion.CreatePromote(itemFull);
            // On success both forms are reset and the stored list is cleared in place before
            // rebinding, so the chosen-gifts grid empties. A duplicate name, clashing conditions
            // or any other failure leaves all input, the gift list included, as it was.
            if (status == PromoteActionStatus.Success)
            {
                addPresent.Reset();
                addpromoteSales.Reset();
                this.GiftIds.Clear();
                this.BindPromoteSaleGifts();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_Message_DuplicateName"), false, true);
            }
            else if (status == PromoteActionStatus.SameCondition)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_ErrorMessage_Error"), false);
            }
        }

        /// <summary>
        /// Shows one page of the stored ids, with the page size fixed at 10 and PageIndex counted
        /// from 1. With 23 ids, page 2 gives first = 10 and takes ids[10] to ids[19], and page 3
        /// gives first = 20 and stops at ids[22]. A page index past the end yields an empty slice.
        /// Only the slice is fetched with GetGifts, but TotalRecords takes the full count so the
        /// pager still offers every page.
        /// </summary>
        private void BindPromoteSaleGifts()
        {
            IList<int> allGiftIds = GiftIds;
            IList<int> newGiftIds = new List<int>();
            this.presentPager.PageSize = 10;
            int first = presentPager.PageSize * (presentPager.PageIndex - 1);//当前页第一条索引
            for (int i = first; i < first + presentPager.PageSize && i < allGiftIds.Count; i++)
            {
                newGiftIds.Add(allGiftIds[i]);
            }
            grdPromoteSales.DataSource = Lanvoza.Promotions.Components.Promotion.GetGifts(newGiftIds);
            grdPromoteSales.DataBind();
            presentPager.TotalRecords = allGiftIds.Count;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Searches gifts for the dialog grid, 8 per page, sorted as the grid is. A null pageIndex
        /// keeps the pager's current page, while a value forces pager, grid and query to that page;
        /// the callbacks use this to go back to page 1. After binding, the pager takes the grid's
        /// total and page index so the two stay in step.
        /// </summary>
        private void BindGifts(int? pageIndex)
        {
            GiftQuery query = new GiftQuery();

            string[] arrln = null;
            string astr = "$";
            IList<string> keywordslist = new List<string>();
            // Whitespace runs become '$' and the text is split on '$', with empty pieces dropped.
            // For example, "red  mug " becomes "red$mug$", which gives "red" and "mug". A '$'
            // typed by the user also splits a word. Blank input leaves the keyword list empty.
            if (txtGiftName.Text.Trim().Length > 0)
            {
                arrln = Regex.Replace(txtGiftName.Text, @"\s+", astr).Split(astr.ToCharArray());//以一个到多个空格作为分隔符，再合并

                foreach (string arrstr in arrln)
                {
                    if (!string.IsNullOrEmpty(arrstr))
                    {
                        keywordslist.Add(arrstr);
                    }
                }

            }
            query.Keywords = keywordslist;
            pager.PageSize = query.Page.PageSize = 8;
            query.GetForManage = false;
            if (!pageIndex.HasValue)
            {
                query.Page.PageIndex = pager.PageIndex;
            }
            else
            {
                this.pager.PageIndex = grdGifts.PageIndex = query.Page.PageIndex = (int)pageIndex;
            }
            query.Page.SortBy = grdGifts.SortOrderBy;
            query.Page.SortOrder = grdGifts.SortOrder;

            DbQueryResult result = Lanvoza.Promotions.Components.Promotion.SearchGift(query);
            grdGifts.DataSource = result.Data;
            grdGifts.DataBind();
            pager.TotalRecords = grdGifts.TotalRecords = result.TotalRecords;
            this.pager.PageSize = this.grdGifts.PageSize = 8;
            this.pager.PageIndex = this.grdGifts.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
