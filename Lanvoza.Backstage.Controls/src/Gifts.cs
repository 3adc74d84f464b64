/*
 * Shows the searchable, sortable, paged list of gifts and lets an admin edit one or delete one or
 * many. BindData is the one place the grid is filled: it takes the GiftSearch control's query,
 * adds the pager's page index and the grid's sort, then rebinds the grid and both paging controls.
 * It runs on the first request and again after a search, a page change, a grid rebind request or a
 * delete that succeeded.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Resource.GiftSet), ParseChildren(true)]
    public class Gifts : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdGift;
        private GiftSearch giftSearch;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton lkbDelectCheck;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-Gifts.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdGift = (CustomGridView) this.FindControl("grdGift");
            this.currentPage = (CurrentPage) this.FindControl("currentPage");
            this.pager = (Pager) this.FindControl("pager");
            this.giftSearch = (GiftSearch) this.FindControl("giftSearch");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            // Handlers are attached on every request so that postback events reach them.
            this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
            this.giftSearch.ReSearch += new GiftSearch.ReSearchEventHandler(this.giftSearch_ReSearch);
            this.grdGift.RowEditing += new GridViewEditEventHandler(this.grdGift_RowEditing);
            this.grdGift.RowDeleting += new GridViewDeleteEventHandler(this.grdGift_RowDeleting);
            this.grdGift.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdGift_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                this.BindData();
            }
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// The grid's ReBindData passes no event args; the list is simply reloaded with the grid's
        /// current sort.
        /// </summary>
        private void grdGift_ReBindData(object sender)
        {
            this.BindData();
        }

        /// <summary>
        /// Editing doesn't put the grid into edit mode; it redirects to the gift's edit page using
        /// the row's data key, which must unbox as an int.
        /// </summary>
        private void grdGift_RowEditing(object sender, GridViewEditEventArgs e)
        {
            int giftId = (int) this.grdGift.DataKeys[e.NewEditIndex].Value;
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_editGeneralGift", new object[] { giftId }));
        }

        private void grdGift_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The message is shown first, and the list reloads only when DeleteGift returns true.
            if (ProductCatalogManager.DeleteGift((int) this.grdGift.DataKeys[e.RowIndex].Value))
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_Delete_Success"), true);
                this.BindData();
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Gifts", "IDS_ErrorMessage_UnkownError"), false);
            }
        }

        /// <summary>
        /// Deletes checked rows one at a time, and num counts only deletes that returned true. For
        /// example, 3 checked rows with 2 successful deletes report 2. If every checked delete
        /// fails, the same message as for an empty selection is shown.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox checkBox;
            int num = 0;
            foreach (GridViewRow row in this.grdGift.Rows)
            {
                checkBox = (CheckBox) row.FindControl("checkboxCol");
                if (checkBox.Checked && ProductCatalogManager.DeleteGift(Convert.ToInt32(this.grdGift.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
                {
                    num++;
                }
            }
            if (num > 0)
            {
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Gifts", "IDS_Message_Delete_Success_Number"), new object[] { num }), true);
                this.BindData();
            }
            else
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("Gifts", "IDS_ErrorMessage_No_Check"), false, true);
            }
        }

        private void giftSearch_ReSearch(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void BindData()
        {
            // Item builds a new query from the search form, so keywords and filters are read again
            // on every bind.
            GiftQuery gift = this.giftSearch.Item;
            // The pager's page size follows the form's page-size dropdown, then the pager's index
            // goes back into the query.
            this.pager.PageSize = gift.Page.PageSize;
            gift.Page.PageIndex = this.pager.PageIndex;
            gift.Page.SortBy = this.grdGift.SortOrderBy;
            gift.Page.SortOrder = this.grdGift.SortOrder;
            RecordSet<int, GiftInfo> recordSet = ProductCatalogManager.SearchGift(gift);
            this.grdGift.DataSource = recordSet.Items;
            this.grdGift.DataBind();
            // Both paging controls get the total before CalculateTotalPages, which is called only
            // after TotalRecords and PageSize are set.
            this.pager.TotalRecords = this.currentPage.TotalRecords = recordSet.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }
    }
}
