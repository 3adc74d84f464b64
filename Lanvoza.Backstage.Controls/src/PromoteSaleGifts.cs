/*
 * Manages the gifts attached to one present-type promotion, whose id is read from the activityId
 * query-string value. grdPromoteSales shows the gifts already attached, which can be removed per
 * row or by checked rows. grdGifts is a searchable, paged gift catalogue from which checked gifts
 * are added. The pager and currentPage belong to the catalogue only. BindPromoteSaleGifts refills
 * the attached list and the heading, and BindGiftTypeGiftList refills the catalogue. Adding or
 * removing a gift rebinds only the attached list; searching and paging rebind only the catalogue.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Resource.PromoteSales)]
	public class PromoteSaleGifts : AdminFramedTemplatedWebControl
	{
		private Literal lblCurrentPromote;
		private GridView grdPromoteSales;
		private LinkButton lbtnDeleteCheck;
		private AjaxControlToolkit.ModalPopupExtender modalExtenderDeleteCheck;
		private GiftTypeDropDownList dropGiftType;
		private TextBox txtSearchText;
		private Button btnSearch;
		private CustomGridView grdGifts;
		private IButton btnAddGift;
		private CurrentPage currentPage;
		private Pager pager;

		protected override void AttachChildControls()
		{
			this.lblCurrentPromote = (Literal)this.FindControl("lblCurrentPromote");
			this.grdPromoteSales = (GridView)this.FindControl("grdPromoteSales");
			this.lbtnDeleteCheck = (LinkButton)this.FindControl("lbtnDeleteCheck");
			this.modalExtenderDeleteCheck = (AjaxControlToolkit.ModalPopupExtender)this.FindControl("modalExtenderDeleteCheck");
			this.dropGiftType = (GiftTypeDropDownList)this.FindControl("dropGiftType");
			this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
			this.btnSearch = (Button)this.FindControl("btnSearch");
			this.grdGifts = (CustomGridView)this.FindControl("grdGifts");
			this.btnAddGift = ButtonManager.Create(this.FindControl("btnAddGift"));
			this.currentPage = (CurrentPage)this.FindControl("currentPage");
			this.pager = (Pager)this.FindControl("pager");
			this.grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
			this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
			this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
			this.btnAddGift.Click += new EventHandler(this.btnAddGift_Click);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			// Both grids are bound only on a fresh request. On postback their rows and check
			// states carry over for the click handlers to read.
			if (!base.Page.IsPostBack)
			{
				this.BindPromoteSaleGifts();
				this.BindGiftTypeGiftList();
			}
		}

		private void BindGiftTypeGiftList()
		{
			GiftQuery query = new GiftQuery();
			string[] words = null;
			string pattern = @"\s+";
			IList<string> keywords = new List<string>();
			// Runs of whitespace become "$" and the text is split on it. "  red  silk scarf "
			// trims to "red  silk scarf", becomes "red$silk$scarf" and gives three keywords. A "$"
			// typed by the user also splits, and the empty pieces this can leave, as in "a$$b",
			// are dropped below.
			if ((this.txtSearchText != null) && (this.txtSearchText.Text.Trim().Length > 0))
			{
				words = Regex.Replace(this.txtSearchText.Text.Trim(), pattern, "$").Split('$');
				foreach (string word in words)
				{
					if (!string.IsNullOrEmpty(word))
					{
						keywords.Add(word);
					}
				}
			}
			query.Keywords = keywords;
			query.GiftType = this.dropGiftType.SelectedValue;
			// The catalogue page size is fixed at 8 and copied into the pager, so paging and the
			// page count follow it.
			query.Page.PageSize = 8;
			query.GetForManage = false;
			this.pager.PageSize = query.Page.PageSize;
			// The pager's index and the grid's sort are read at bind time, so a search keeps the
			// current page index.
			query.Page.PageIndex = this.pager.PageIndex;
			query.Page.SortBy = this.grdGifts.SortOrderBy;
			query.Page.SortOrder = this.grdGifts.SortOrder;
			RecordSet<int, GiftInfo> set = ProductCatalogManager.SearchGift(query);
			this.grdGifts.DataSource = set.Items;
			this.grdGifts.DataBind();
			this.pager.TotalRecords = set.TotalRecords;
			this.currentPage.TotalRecords = set.TotalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void BindPromoteSaleGifts()
		{
			// The page needs activityId in the query string. Without it the indexer returns null
			// and ToString throws. SafeInt is given 0 as its fallback.
			int activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"].ToString(), 0);
			PromoteSalesInfo promote = Sales.GetPromote(activityId);
			// A promotion of any other type ends the request with ResourceNotFoundException. This
			// check reruns on every rebind after an add or delete.
			if (promote.PromoteType != PromoteType.Present)
			{
				throw new ResourceNotFoundException();
			}
			// The attached list is not paged, so all gifts for the activity are bound at once.
			this.grdPromoteSales.DataSource = Sales.GetPromoteSaleGifts(activityId);
			this.grdPromoteSales.DataBind();
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
			// The heading text comes from the PromoteSaleProducts resource set, with the
			// promotion's name filled in as its first format argument.
			this.lblCurrentPromote.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleProducts", "IDS_Literal_CurrentPromote"), new object[] { promote.Name });
		}

		private void btnAddGift_Click(object sender, EventArgs e)
		{
			int checkedCount = 0;
			int giftId = 0;
			int addedCount = 0;
			decimal amount = 0M;
			int activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"].ToString(), 0);
			// Each checked catalogue row is added by its own call, so a failed add does not stop
			// the rows after it.
			foreach (GridViewRow row in this.grdGifts.Rows)
			{
				CheckBox box = (CheckBox)row.FindControl("checkboxCol");
				FormatedMoneyLabelForAdmin admin = (FormatedMoneyLabelForAdmin)row.FindControl("lblPrice");
				if (box.Checked)
				{
					checkedCount++;
					giftId = int.Parse(this.grdGifts.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);
					// The gift's amount is the price shown in the row's money label, converted
					// through its string form, with 0 as the fallback.
					amount = Globals.SafeDecimal(admin.Money.ToString(), 0M);
					PromoteSalesGiftInfo gift = new PromoteSalesGiftInfo(activityId, giftId, amount);
					PromoteSalesGiftActionStatus status = SalesManager.CreatePromoteSalesGift(gift);
					if (status == PromoteSalesGiftActionStatus.Success)
					{
						addedCount++;
						// Only boxes whose add succeeded are cleared. The catalogue is not
						// rebound, so rows that failed stay checked on the page.
						box.Checked = false;
					}
				}
			}
			// Whenever at least one box was checked, the attached list rebinds and the added
			// message shows, whatever each add returned.
			if (checkedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_AddGiftsUnCheck"), false, true);
			}
			else
			{
				this.BindPromoteSaleGifts();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_AddGifts"), true);
			}
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			this.BindGiftTypeGiftList();
		}

		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"].ToString(), 0);
			// The cast requires the attached grid's key to hold an int gift id.
			int giftId = (int)this.grdPromoteSales.DataKeys[e.RowIndex].Value;
			// Only the activity and gift ids come from the page for a delete; the amount is passed
			// as 0.
			PromoteSalesGiftInfo gift = new PromoteSalesGiftInfo(activityId, giftId, 0M);
			PromoteSalesGiftActionStatus status = SalesManager.DeletePromoteSalesGift(gift);
			if (status == PromoteSalesGiftActionStatus.Success)
			{
				this.BindPromoteSaleGifts();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_DeleteGifts"), true);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_DeleteGiftsError"), false);
			}
		}

		/// <summary>
		/// Removes the checked gifts one call at a time. checkedCount counts checked rows and
		/// deletedCount counts successful removals. A partial result counts as success.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			int activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"].ToString(), 0);
			int checkedCount = 0;
			int deletedCount = 0;
			// Checked rows of the attached list are removed one call at a time, and any failure is
			// counted rather than stopping the loop.
			foreach (GridViewRow row in this.grdPromoteSales.Rows)
			{
				CheckBox box = (CheckBox)row.FindControl("checkboxCol");
				if (box.Checked)
				{
					checkedCount++;
					int giftId = int.Parse(this.grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);
					PromoteSalesGiftInfo gift = new PromoteSalesGiftInfo(activityId, giftId, 0M);
					PromoteSalesGiftActionStatus status = SalesManager.DeletePromoteSalesGift(gift);
					if (status == PromoteSalesGiftActionStatus.Success)
					{
						deletedCount++;
					}
				}
			}
			if (checkedCount == 0)
			{
				this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_UnCheck"), new object[0]), false, true);
			}
			else if (deletedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_DeleteGiftsError"), false);
			}
			else
			{
				this.BindPromoteSaleGifts();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSaleGifts", "IDS_Message_DeleteGifts"), true);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Promote/Skin-PromoteSaleGifts.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			// The pager drives only the catalogue grid; the attached list has no paging.
			this.BindGiftTypeGiftList();
		}
	}
}
