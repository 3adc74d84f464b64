/*
 * Provides four admin-panel templated controls: article category management with icon upload and
 * reordering, a filtered and paged article list with single and bulk delete, an article form that
 * builds or fills an ArticleInfo, and a date and time settings form. Each control finds its
 * template children by id in AttachChildControls and wires their events there; on the first,
 * non-postback request it loads initial data. Later requests run through event handlers that call
 * the Articles, HiUploader or SiteSettingsManager services and then rebind the affected grid. In
 * ArticleCategories the grid's SelectedIndex decides whether the shared form creates or edits, and
 * ArticleList keeps its page size in ViewState between requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using kindeditor.Net;
using Lanvoza.SystemServices;
using ControlCollection = System.Web.UI.ControlCollection;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// One form serves both create and edit for article categories. A grid SelectedIndex of -1
    /// means create, and any other index means that row's category is being edited. The grid lists
    /// main categories and offers edit, delete and Rise/Fall reordering.
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Privilege.ArticleCategories)]
    public class ArticleCategories : AdminFramedTemplatedWebControl
    {
        private TextBox txtArticleCategoryiesName;

        /// <summary>
        /// Optional icon image. On submit, an uploaded file becomes the category's IconUrl.
        /// </summary>
        private FileUpload fileUpload;

        private TextBox txtDisplaySequence;

        private TextBox txtArticleCategoryiesDesc;

        private Lanvoza.Web.Controls.IButton btnSubmitArticleCategory;

        private Lanvoza.Web.Controls.IButton btnCancel;

        private Label lblAddArticleCategoryiesTitle;

        private Lanvoza.Web.Controls.CustomGridView grdArticleCategories;

        /// <summary>
        /// Its ImageUrl is the state that DisplayControl and btnPicDelete_Click read to decide
        /// whether the preview and its delete button are shown.
        /// </summary>
        private ResizeableImage imgPic;

        private Lanvoza.Web.Controls.ImageLinkButton btnPicDelete;

        /// <summary>
        /// Handlers are attached on every request, postbacks included, because event delegates are
        /// not kept between requests. The grid is bound here only on first load; after that,
        /// handlers rebind it following each change.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtArticleCategoryiesName = (TextBox)this.FindControl("txtArticleCategoryiesName");
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            this.txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            this.txtArticleCategoryiesDesc = (TextBox)this.FindControl("txtArticleCategoryiesDesc");
            this.btnSubmitArticleCategory = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnSubmitArticleCategory"));
            this.btnCancel = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnCancel"));
            this.grdArticleCategories = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdArticleCategories");
            this.lblAddArticleCategoryiesTitle = (Label)this.FindControl("lblAddArticleCategoryiesTitle");
            this.imgPic = (ResizeableImage)this.FindControl("imgPic");
            this.btnPicDelete = (Lanvoza.Web.Controls.ImageLinkButton)this.FindControl("btnPicDelete");
            // Cancel starts hidden. DisplayControl shows it only while a row is selected for
            // editing.
            btnCancel.Visible = false;
            btnSubmitArticleCategory.Click += new EventHandler(BtnSubmitArticleCategory_Click);
            btnCancel.Click += new EventHandler(BtnCancel_Click);
            grdArticleCategories.RowEditing += new GridViewEditEventHandler(GrdArticleCategories_RowEditing);
            grdArticleCategories.RowDeleting += new GridViewDeleteEventHandler(GrdArticleCategories_RowDeleting);
            grdArticleCategories.RowCommand += new GridViewCommandEventHandler(grdArticleCategories_RowCommand);
            btnPicDelete.Click += new EventHandler(btnPicDelete_Click);
            if (!base.Page.IsPostBack)
            {
                this.BindArticleCategory();
                btnPicDelete.Visible = false;
            }
        }

        /// <summary>
        /// Removes the icon of the category selected for editing. It deletes the stored file,
        /// clears IconUrl in the store and the preview, then rebinds.
        /// </summary>
        private void btnPicDelete_Click(object sender, EventArgs e)
        {
            ArticleCategoryInfo upInfo = Articles.GetArticleCategory((Int32)this.grdArticleCategories.DataKeys[this.grdArticleCategories.SelectedIndex].Value);
            // A failure deleting the file is ignored, so the record is still cleared even when the
            // file is already gone.
            try
            {
                HiUploader.DeleteImage(upInfo.IconUrl);
            }
            catch { }
            // The chained assignment sets both the record's IconUrl and the preview URL to null.
            upInfo.IconUrl = (this.imgPic.ImageUrl = null);
            if (Articles.UpdateArticleCategory(upInfo))
            {
                // ImageUrl was just cleared, so both checks yield false and the preview and its
                // delete button are hidden.
                btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
                this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
                this.BindArticleCategory();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.CanelEdit();
        }

        /// <summary>
        /// Submits the shared form. IsCreateNew chooses between building a new category and
        /// updating the selected one.
        /// </summary>
        private void BtnSubmitArticleCategory_Click(object sender, EventArgs e)
        {
            string img = string.Empty;
            // In create mode the image is uploaded first. If the upload throws, an error is shown
            // and no category is created.
            if (this.IsCreateNew)
            {
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        img = HiUploader.UploadArticleImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false); ;
                        return;
                    }
                }
                ArticleCategoryInfo category = new ArticleCategoryInfo();
                // Name and description are HTML-encoded before storage.
                // GrdArticleCategories_RowEditing decodes them when refilling the form, so the
                // text round-trips. An empty img leaves the new category without an icon.
                category.Name = Globals.HtmlEncode(this.txtArticleCategoryiesName.Text.Trim());
                category.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text, 0);
                category.IconUrl = img;
                category.Description = Globals.HtmlEncode(this.txtArticleCategoryiesDesc.Text.Trim());
                this.AddNewCategory(category);
            }
            else
            {
                // Edit mode reloads the stored record by the selected row's key. If it no longer
                // exists, nothing is saved and the form stays in edit mode.
                ArticleCategoryInfo category = Articles.GetArticleCategory((Int32)this.grdArticleCategories.DataKeys[this.grdArticleCategories.SelectedIndex].Value);
                if (category == null)
                {
                    return;
                }
                // The current icon is captured before any upload, so UpdateCategory can tell
                // whether it changed and which file to delete.
                string oldIcon = category.IconUrl;
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        // The old icon is deleted only once the update is stored. A failed upload
                        // returns before any field is changed or saved.
                        category.IconUrl = HiUploader.UploadArticleImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false); ;
                        return;
                    }
                }
                category.Name = Globals.HtmlEncode(this.txtArticleCategoryiesName.Text.Trim());
                category.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text, 0);
                category.Description = Globals.HtmlEncode(this.txtArticleCategoryiesDesc.Text.Trim());

                this.UpdateCategory(category, oldIcon);
                // Edit mode is left whether or not the update succeeded.
                this.CanelEdit();
            }
        }



        /// <summary>
        /// True when no row is selected. CanelEdit sets SelectedIndex to -1, and
        /// GrdArticleCategories_RowEditing sets it to the edited row's index.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return this.grdArticleCategories.SelectedIndex < 0;
            }
        }

        /// <summary>
        /// On success it clears the form, restores the create titles and rebinds so the new row
        /// appears. On failure the typed input stays in place.
        /// </summary>
        private void AddNewCategory(ArticleCategoryInfo category)
        {
            if (Articles.CreateArticleCategory(category))
            {
                this.Reset();
                this.DisplayControl();
                this.BindArticleCategory();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_AddArticleCategory_Ok"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Handles the Rise and Fall row commands by swapping display sequences with the
        /// neighbouring row. For example, with rows keyed 5, 8, 9, Fall on row 1 (id 8) swaps 8
        /// with 9. Rise on row 0, Fall on the last row, or any other command name leaves downId at
        /// 0, so nothing happens.
        /// </summary>
        private void grdArticleCategories_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command button's naming container is its GridViewRow, which gives the clicked
            // row's index.
            int upIndex = ((GridViewRow)((System.Web.UI.Control)e.CommandSource).NamingContainer).RowIndex;
            int upId = (int)this.grdArticleCategories.DataKeys[upIndex].Value;
            int downId = 0;
            if (e.CommandName == "Fall")
            {
                if (upIndex < this.grdArticleCategories.Rows.Count - 1)
                {
                    downId = (int)this.grdArticleCategories.DataKeys[upIndex + 1].Value;
                }
            }
            else if (e.CommandName == "Rise")
            {
                if (upIndex > 0)
                {
                    downId = (int)this.grdArticleCategories.DataKeys[upIndex - 1].Value;
                }
            }

            if (downId > 0)
            {
                // Editing is cancelled before the swap. After the rebind the rows reorder, so a
                // kept SelectedIndex would point at a different category.
                this.CanelEdit();

                Articles.SwapCategorySequence(upId, downId);
                this.BindArticleCategory();
            }
        }

        /// <summary>
        /// On success it deletes the replaced icon file when a new one was uploaded. On failure it
        /// deletes the newly uploaded file instead, so the file the stored record still references
        /// is kept. For example, old "a.png" and new "b.png": success removes a.png, failure
        /// removes b.png.
        /// </summary>
        private void UpdateCategory(ArticleCategoryInfo category, string oldIcon)
        {
            if (Articles.UpdateArticleCategory(category))
            {
                if (category.IconUrl != oldIcon)
                {
                    HiUploader.DeleteImage(oldIcon);
                }
                this.BindArticleCategory();
                // Clears the preview. The caller's CanelEdit then hides it along with its delete
                // button.
                this.imgPic.ImageUrl = null;
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_EditArticleCategory_Ok"), true);
            }
            else
            {
                if (category.IconUrl != oldIcon)
                {
                    HiUploader.DeleteImage(category.IconUrl);
                }
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Fills the grid with the main categories only, in the order the service returns them.
        /// </summary>
        private void BindArticleCategory()
        {
            this.grdArticleCategories.DataSource = Articles.GetMainArticleCategories();
            this.grdArticleCategories.DataBind();
        }

        /// <summary>
        /// Editing is cancelled first because deleting shifts row indexes, which would leave
        /// SelectedIndex on the wrong category.
        /// </summary>
        private void GrdArticleCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            this.CanelEdit();
            int categoryId = (int)this.grdArticleCategories.DataKeys[e.RowIndex].Value;
            // The record is read before deletion so its IconUrl is still known for removing the
            // file afterwards.
            ArticleCategoryInfo category = Articles.GetArticleCategory(categoryId);

            if (Articles.DeleteArticleCategory(categoryId))
            {
                HiUploader.DeleteImage(category.IconUrl);
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Message_DeleteArticleCategory_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_ErrorMessage_AddArticleCategory_UnKnowError"), false);
            }

            // The grid is rebound on both success and failure.
            this.BindArticleCategory();
        }

        /// <summary>
        /// Loads the chosen row's category into the form and selects that row, which switches the
        /// form to edit mode. The grid's EditIndex is not set, so the row is edited in the separate
        /// form rather than inline.
        /// </summary>
        private void GrdArticleCategories_RowEditing(object sender, GridViewEditEventArgs e)
        {
            ArticleCategoryInfo category = Articles.GetArticleCategory((int)this.grdArticleCategories.DataKeys[e.NewEditIndex].Value);
            if (category == null)
            {
                return;
            }
            this.txtArticleCategoryiesName.Text = Globals.HtmlDecode(category.Name);
            // Invariant culture keeps the number free of locale group separators when it is parsed
            // back on submit.
            this.txtDisplaySequence.Text = category.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            this.txtArticleCategoryiesDesc.Text = Globals.HtmlDecode(category.Description);
            this.imgPic.ImageUrl = category.IconUrl;
            this.grdArticleCategories.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }

        /// <summary>
        /// Clears the form and restores the default display sequence of "1". SelectedIndex is not
        /// touched, so the mode does not change.
        /// </summary>
        private void Reset()
        {
            this.txtArticleCategoryiesName.Text = string.Empty;
            this.txtArticleCategoryiesDesc.Text = string.Empty;
            this.imgPic.ImageUrl = string.Empty;
            this.txtDisplaySequence.Text = "1";
        }


        /// <summary>
        /// The order matters: DisplayControl reads IsCreateNew and imgPic.ImageUrl, so both must be
        /// reset before it runs.
        /// </summary>
        private void CanelEdit()
        {
            this.Reset();
            this.grdArticleCategories.SelectedIndex = -1;
            this.DisplayControl();
        }

        /// <summary>
        /// Sets the form title and submit text from resources according to the mode. The preview
        /// and its delete button are shown only when an image URL is present.
        /// </summary>
        private void DisplayControl()
        {
            this.btnCancel.Visible = !this.IsCreateNew;
            if (this.IsCreateNew)
            {
                this.lblAddArticleCategoryiesTitle.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Label_AddArticleCategoryiesTitle");
                this.btnSubmitArticleCategory.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Button_AddArticleCategory"); ;
            }
            else
            {
                this.lblAddArticleCategoryiesTitle.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Label_EditArticleCategoryTitle");
                this.btnSubmitArticleCategory.Text = (string)HttpContext.GetGlobalResourceObject("ArticleCategories", "IDS_Button_EditArticleCategory"); ;
            }
            btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
            this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
        }

    }
}

namespace Lanvoza.Web.Management
{
    using Controls;
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;

    /// <summary>
    /// Shows articles as a searchable, sortable, paged grid, with single-row delete and bulk delete
    /// of checked rows.
    /// </summary>
    [
        System.Web.UI.ParseChildren(true),
        PrivilegeCheck(Privilege.ArticleList)
    ]
    public class ArticleList : AdminFramedTemplatedWebControl
    {
        private TextBox txtkeyWords;

        private ArticleCategoryDropDownList dropArticleCategory;

        private PageSizeDropDownList dropPageSize;

        private IButton btnSearch;

        private CustomGridView grdArticleList;

        private WebCalendar calendarStartDataTime;

        private WebCalendar calendarEndDataTime;

        private ASPNET.WebControls.Pager pager;

        private IButton lkbtnDeleteCheck;


        /// <summary>
        /// On first load it binds the category filter and sorts newest first by AddedDate before
        /// the first search.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtkeyWords = (TextBox)this.FindControl("txtkeyWords");
            this.dropArticleCategory = (ArticleCategoryDropDownList)this.FindControl("dropArticleCategory");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.grdArticleList = (CustomGridView)this.FindControl("grdArticleList");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.calendarStartDataTime = (WebCalendar)this.FindControl("calendarStartDataTime");
            this.calendarEndDataTime = (WebCalendar)this.FindControl("calendarEndDataTime");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.btnSearch.Click += new EventHandler(this.BtnSearch_Click);
            this.grdArticleList.RowDeleting += new GridViewDeleteEventHandler(this.grdArticleList_RowDeleting);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.grdArticleList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdArticleList_ReBindData);
            if (!this.Page.IsPostBack)
            {
                this.dropArticleCategory.DataBind();
                this.grdArticleList.SortOrderBy = "AddedDate";
                this.grdArticleList.SortOrder = "Desc";
                this.BindSearCh();
            }
        }

        /// <summary>
        /// Collects the keys of all checked rows on the current page and deletes them in one call.
        /// When nothing is checked, a message is shown and nothing is deleted.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox checkColumn;
            int alarmId;
            IList<int> checkList = new List<int>();
            int checkNum = 0;
            foreach (GridViewRow row in grdArticleList.Rows)
            {
                checkColumn = (CheckBox)row.FindControl("checkboxCol");
                if (checkColumn.Checked)
                {
                    checkNum++;
                    alarmId = Convert.ToInt32(grdArticleList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    checkList.Add(alarmId);
                }
            }
            if (checkNum != 0)
            {
                int result = Articles.DeleteArticles(checkList);
                this.BindSearCh();
                // The success text is formatted with the count that DeleteArticles returns; for
                // example 3 fills the message's {0} placeholder.
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_Message_DeleteOk"), result), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_ErrorMessage_Delete_NoCheck"), false, true);
            }
        }

        /// <summary>
        /// Rebinds with the current filters, sort and page whenever the grid raises ReBindData.
        /// </summary>
        private void grdArticleList_ReBindData(object sender)
        {
            this.BindSearCh();
        }

        /// <summary>
        /// Builds the query from every filter control, the pager's current page and the stored page
        /// size, then binds the returned page of results. Setting the pager's PageSize and
        /// TotalRecords from the same query keeps its page count consistent with the data shown.
        /// </summary>
        private void BindSearCh()
        {
            ArticleQuery query = new ArticleQuery();
            query.CategoryId = this.dropArticleCategory.SelectedValue;
            query.StartArticleTime = this.calendarStartDataTime.SelectedDate;
            query.EndArticleTime = this.calendarEndDataTime.SelectedDate;
            query.Keywords = this.txtkeyWords.Text;
            query.PageIndex = this.pager.PageIndex;
            query.PageSize = this.PageSize;
            this.pager.PageSize = (query.PageSize);
            query.SortBy = this.grdArticleList.SortOrderBy;
            query.SortOrder = this.grdArticleList.SortOrder;
            var resultArticle = Articles.GetArticleList(query);
            grdArticleList.DataSource = resultArticle.Data;
            grdArticleList.DataBind();
            pager.TotalRecords = resultArticle.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearCh();
        }

        /// <summary>
        /// The grid is rebound only when the delete succeeds. On failure the current rows stay as
        /// they are.
        /// </summary>
        private void grdArticleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int articleId = (int)this.grdArticleList.DataKeys[e.RowIndex].Value;
            if (Articles.DeleteArticle(articleId))
            {
                this.BindSearCh();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_ErrorMessage_Delete_Error"), false);
            }
        }

        /// <summary>
        /// A new search starts again from page 0, so narrower filters do not leave the pager past
        /// the last page. The page-size choice takes effect only here, not when the dropdown alone
        /// is changed.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.PageSize = dropPageSize.SelectedValue;
            this.BindSearCh();
        }
        /// <summary>
        /// Page size kept in ViewState so it survives paging postbacks. It is 20 until a search
        /// stores the dropdown's value.
        /// </summary>
        private int PageSize
        {
            get
            {
                object storedSize = this.ViewState["PageSize"];
                if (storedSize != null)
                {
                    return (int)storedSize;
                }
                return 20;
            }
            set
            {
                this.ViewState["PageSize"] = value;
            }
        }
    }
}

namespace Lanvoza.Web.Management
{
    using Controls;
    using Comments.Components;
    using SystemServices;

    /// <summary>
    /// Form for an article's fields. Item's getter builds a new ArticleInfo from the inputs, and
    /// its setter fills the inputs from an existing article.
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    public class ArticleView : AdminFramedTemplatedWebControl
    {
        private TextBox txtArticleTitle;

        private TextBox txtDescription;

        private TextBox txtMetaKeywords;

        private TextBox txtShortDesc;

        private KindeditorControl fcContent;

        private ArticleCategoryDropDownList dropArticleCategory;

        private Label lblEditArticle;

        protected override void AttachChildControls()
        {
            this.txtArticleTitle = (TextBox)this.FindControl("txtArticleTitle");
            this.txtDescription = (TextBox)this.FindControl("txtDescription");
            this.txtMetaKeywords = (TextBox)this.FindControl("txtMetaKeywords");
            this.txtShortDesc = (TextBox)this.FindControl("txtShortDesc");
            this.dropArticleCategory = (ArticleCategoryDropDownList)this.FindControl("dropArticleCategory");
            this.fcContent = (KindeditorControl)this.FindControl("fcContent");
            this.lblEditArticle = (Label)this.FindControl("lblEditArticle");
            // Unlike the other controls, the category list is bound on every request, postbacks
            // included.
            this.dropArticleCategory.DataBind();
        }

        /// <summary>
        /// Builds the ArticleInfo from the form. Content stays null rather than empty when the
        /// editor is empty. AddedDate is the current time at each read, and UserId is the signed-in
        /// user. ArticleId is not set here; the setter only shows it in lblEditArticle.
        /// </summary>
        public Lanvoza.Comments.Components.ArticleInfo Item
        {
            get
            {
                int cateId = this.dropArticleCategory.SelectedValue.Value;
                string summary = null;
                if (!string.IsNullOrEmpty(this.fcContent.Text))
                {
                    summary = this.fcContent.Text;
                }

                // Title and short description are HTML-encoded, while the meta fields and content
                // are passed as typed.
                return new ArticleInfo
                {
                    CategoryId = cateId,
                    Title = Globals.HtmlEncode(this.txtArticleTitle.Text.Trim()),
                    Description = Globals.HtmlEncode(this.txtShortDesc.Text.Trim()),
                    Content = summary,
                    AddedDate = System.DateTime.Now,
                    UserId = Lanvoza.SystemServices.HiContext.Current.User.UserId,
                    Meta_Description = this.txtDescription.Text,
                    Meta_Keywords = this.txtMetaKeywords.Text
                };
            }
            // A null value is ignored and leaves the inputs unchanged. Title and description are
            // decoded, mirroring the encoding done by the getter.
            set
            {
                if (value != null)
                {
                    this.txtArticleTitle.Text = Globals.HtmlDecode(value.Title);
                    this.txtShortDesc.Text = Globals.HtmlDecode(value.Description);
                    this.fcContent.Text = value.Content;
                    this.dropArticleCategory.SelectedValue = value.CategoryId;
                    this.lblEditArticle.Text = value.ArticleId.ToString(CultureInfo.InvariantCulture);
                    this.txtDescription.Text = value.Meta_Description;
                    this.txtMetaKeywords.Text = value.Meta_Keywords;
                }
            }
        }

        /// <summary>
        /// Clears the text inputs and editor. The selected category and the lblEditArticle text are
        /// left as they are.
        /// </summary>
        public void Reset()
        {
            this.txtArticleTitle.Text = string.Empty;
            this.txtShortDesc.Text = string.Empty;
            this.fcContent.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            this.txtMetaKeywords.Text = string.Empty;
        }
    }
}

namespace Lanvoza.Web.Management
{
    using Controls;
    using Lanvoza.SystemServices;

    /// <summary>
    /// Edits the site's timezone offset and its time and date display formats.
    /// </summary>
    [System.Web.UI.ParseChildren(true), PrivilegeCheck(Privilege.DateTimeSettings)]
    public class DateTimeSettings : AdminFramedTemplatedWebControl
    {
        private TimezoneDropDownList dropTimezoneOffset;

        private TimeFormatDropDownList dropTimeFormat;

        private DateFormatDropDownList dropDateFormat;


        private IButton btnChangeDateTimeSettings;

        /// <summary>
        /// Wires the save button, puts focus on the timezone list, and loads the stored values only
        /// on first load so a posted selection is not overwritten.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropTimezoneOffset = (TimezoneDropDownList)this.FindControl("dropTimezoneOffset");
            this.dropTimeFormat = (TimeFormatDropDownList)this.FindControl("dropTimeFormat");
            this.dropDateFormat = (DateFormatDropDownList)this.FindControl("dropDateFormat");
            this.btnChangeDateTimeSettings = ButtonManager.Create(this.FindControl("btnChangeDateTimeSettings"));
            this.InitializeChildControls();
            this.dropTimezoneOffset.Focus();
            if (!this.Page.IsPostBack)
            {
                this.GetDateTimeSettings();
            }
        }
        /// <summary>
        /// The click handler is attached only when the save button was found in the template.
        /// </summary>
        public void InitializeChildControls()
        {
            if (this.btnChangeDateTimeSettings != null)
            {
                this.btnChangeDateTimeSettings.Click += new System.EventHandler(this.BtnChangeDateTimeSettings_Click);
            }
        }

        /// <summary>
        /// Writes the three selections into the current SiteSettings object, then persists it
        /// through SiteSettingsManager.Save.
        /// </summary>
        private void BtnChangeDateTimeSettings_Click(object sender, EventArgs e)
        {

            SiteSettings currentSite = HiContext.Current.SiteSettings;
            currentSite.TimezoneOffset = this.dropTimezoneOffset.SelectedValue;
            currentSite.TimeFormat = this.dropTimeFormat.SelectedValue;
            currentSite.DateFormat = this.dropDateFormat.SelectedValue;
            SiteSettingsManager.Save(currentSite);
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DateTimeSettings", "IDS_btnChangeDateTimeSettings_Click_Msg_OK"), true);
        }

        /// <summary>
        /// Copies the stored timezone, time format and date format into the three dropdowns.
        /// </summary>
        public void GetDateTimeSettings()
        {
            SiteSettings currentSite = HiContext.Current.SiteSettings;
            this.dropTimezoneOffset.SelectedValue = currentSite.TimezoneOffset;
            this.dropTimeFormat.SelectedValue = currentSite.TimeFormat;
            this.dropDateFormat.SelectedValue = currentSite.DateFormat;
        }
    }
}
