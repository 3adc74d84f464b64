/*
 * Lists the current user's favorites, filtered by a keyword and shown ten per page, with per-row
 * edit, update and delete and a bulk delete driven by row checkboxes. OnInit chooses the skin
 * file, then AttachChildControls finds the skin's child controls by ID and wires their events. On
 * the first request it may add the product named by the ProductId query string before binding.
 * Successful actions rebind through BindList, which reads the keyword and pager index, fetches one
 * page and copies the totals into the pager and page display.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class Favorites : UserTemplatedWebControl
    {
        /// <summary>
        /// These controls are found by ID in AttachChildControls; the casts throw if the skin puts
        /// a control of another type under an expected ID.
        /// </summary>
        private IButton btnSearch;
        private Common_Favorite_ProList dtlstFavorite;
        private Common_Favorite_Search txtKeyWord;
        private CurrentPage currentPage;
        private IButton lbtnDelete;
        private ASPNET.WebControls.Pager pager;

        protected override void AttachChildControls()
        {
            this.txtKeyWord = (Common_Favorite_Search) this.FindControl("txt_Common_Favorite_Search");
            this.btnSearch = ButtonManager.Create(this.FindControl("btn_Common_Favorite_SearchBotton"));
            this.dtlstFavorite = (Common_Favorite_ProList) this.FindControl("list_Common_Favorite_ProList");
            this.lbtnDelete = ButtonManager.Create(this.FindControl("btn_Common_Favorite_DeleteButton"));
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.currentPage = (CurrentPage) this.FindControl("currentPage");
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.lbtnDelete.Click += new EventHandler(this.lbtnDelete_Click);
            this.dtlstFavorite.ItemCommand += new Common_Favorite_ProList.CommandEventHandler(this.dtlstFavorite_ItemCommand);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_PageTitle"), HiContext.Current.Context);
            // Only the first request resets paging, handles ProductId and binds; on postbacks the
            // event handlers do their own rebinding.
            if (!base.Page.IsPostBack)
            {
                this.pager.PageIndex = 0;
                if (base.Page.Request.QueryString["ProductId"] != null)
                {
                    ProductBrowseInfo productDetails = ProductCatalog.GetProductDetails(Globals.SafeInt(base.Page.Request.QueryString["ProductId"].ToString(), 0));
                    // A favorite is added only when the lookup returns a product, and the bind
                    // that follows lets it show up in the list.
                    if (productDetails != null)
                    {
                        UserControlPanel.AddProductToFavorite(HiContext.Current.User.UserId, productDetails.Product.ProductId, productDetails.Product.ProductName, string.Empty);
                    }
                }
                this.BindList();
            }
            // Runs on every request, postbacks included, and BindList runs it again after each
            // rebind.
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindList();
        }

        private void dtlstFavorite_ItemCommand(object sender, DataListCommandEventArgs e)
        {
            // Sort commands are ignored; every other command takes the favorite id from DataKeys
            // by row index, so the list must be bound with a data key.
            if (e.CommandName != "Sort")
            {
                int favoriteId = (int) this.dtlstFavorite.DataKeys[e.Item.ItemIndex];
                if (e.CommandName == "Edit")
                {
                    // The row index only takes effect when the list is rebound, which renders that
                    // row with its edit template; -1 leaves no row in edit mode.
                    this.dtlstFavorite.EditItemIndex = e.Item.ItemIndex;
                    this.BindList();
                }
                else if (e.CommandName == "Cancel")
                {
                    this.dtlstFavorite.EditItemIndex = -1;
                    this.BindList();
                }
                else if (e.CommandName == "Update")
                {
                    // The edit template must contain TextBoxes named txtTags and txtRemark; a
                    // result above zero counts as success and ends edit mode.
                    TextBox tagsTextBox = (TextBox) e.Item.FindControl("txtTags");
                    TextBox remarkTextBox = (TextBox) e.Item.FindControl("txtRemark");
                    if (UserControlPanel.UpdateFavorite(favoriteId, tagsTextBox.Text, remarkTextBox.Text) > 0)
                    {
                        this.dtlstFavorite.EditItemIndex = -1;
                        this.BindList();
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Edit_Favorites_Success"), true);
                    }
                    else
                    {
                        // On failure the row stays in edit mode and the list is not rebound.
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Edit_Favorites_Null"), false);
                    }
                }
                else if (e.CommandName == "Deleted")
                {
                    if (UserControlPanel.DeleteFavorite(favoriteId) > 0)
                    {
                        this.BindList();
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Delete_Favorites_Success"), true);
                    }
                    else
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Delete_Favorites_Error"), false);
                    }
                }
            }
        }

        private void lbtnDelete_Click(object sender, EventArgs e)
        {
            int deletedCount = 0;
            // Only rows on the current page are visited, and each checked row is deleted on its
            // own; for example, three checked rows with one failing delete give a count of 2.
            foreach (DataListItem item in this.dtlstFavorite.Items)
            {
                CheckBox box = (CheckBox) item.FindControl("checkboxCol");
                if (box.Checked)
                {
                    int favoriteId = Convert.ToInt32(this.dtlstFavorite.DataKeys[item.ItemIndex], CultureInfo.InvariantCulture);
                    if (UserControlPanel.DeleteFavorite(favoriteId) > 0)
                    {
                        deletedCount++;
                    }
                }
            }
            if (deletedCount > 0)
            {
                // The count fills the resource string's format placeholder, and the list is
                // rebound only when at least one delete succeeded.
                string message = string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Delete_FavoriteCheckNum_Seccess"), new object[] { deletedCount });
                this.ShowMessage(message, true);
                this.BindList();
            }
            else
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("Favorites", "IDS_Delete_FavoriteCheckNum_Error"), false);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // With no skin name set, the control falls back to its default favorites skin file.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-Favorites.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindList();
        }

        private void BindList()
        {
            // The keyword is read again on every bind, so paging, edits and deletes keep the
            // current search filter.
            string keyWord = this.txtKeyWord.Text.Trim();
            Pagination pageinfo = new Pagination();
            pageinfo.PageIndex = this.pager.PageIndex;
            // The chained assignment sets the pager and the query to the same page size of 10 on
            // every bind.
            pageinfo.PageSize = this.pager.PageSize = 10;
            RecordSet<int, FavoriteBrowseItem> favorite = UserControlPanel.GetFavorite(keyWord, pageinfo);
            this.dtlstFavorite.DataSource = favorite.Items;
            this.dtlstFavorite.DataBind();
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
            // The pager's TotalRecords must be set before CalculateTotalPages runs, so these lines
            // must stay in this order.
            this.pager.TotalRecords = this.currentPage.TotalRecords = favorite.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
    }
}
