/*
 * Edits one product category in an admin page. AttachChildControls finds the template's text
 * boxes, rich-text editors, dropdowns and image controls and wires the parent-dropdown and
 * picture-delete events. On first load it fills the form from the category stored through the Item
 * setter, so that setter must run before the child controls are attached. On postback the Item
 * getter reads the controls back into a new CategoryInfo, HTML-encoding the plain text fields but
 * passing the editor contents through unchanged. Whether the rewrite-name row shows follows
 * whether a parent category is chosen, and Reset clears the form for another entry.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.SystemServices;
    using Lanvoza.Commodities.Components;
    using Lanvoza.Web.Controls;
    using KindeditorControl = kindeditor.Net.KindeditorControl;
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class ProductCategoryView : AdminTemplatedWebControl
    {
        private TextBox txtCategoryName;
        private TextBox txtCategoryDisplaySequence;
        private TextBox txtPageKeyWords;
        private TextBox txtRewriteName;
        private TextBox txtTitle;
        private TextBox txtPageDesc;
        private KindeditorControl fckNotes1;
        private KindeditorControl fckNotes2;
        private KindeditorControl fckNotes3;
        private KindeditorControl fckNotes4;
        private KindeditorControl fckNotes5;
        private TabStrip tabs;
        private FileUpload fileUpload;
        private ProductCategoriesDropDownList dropCategories;
        private ResizeableImage imgPic;
        private ImageLinkButton btnPicDelete;
        private ProductTypeDownList dropProductTypes;
        /// <summary>
        /// Set only by the Item setter and read once, on the first non-postback
        /// AttachChildControls, to pre-fill the form; when it is null the fields stay empty.
        /// </summary>
        private CategoryInfo category;
        private HtmlTableRow tblrParent;
        private HtmlTableRow tblrRewriteName;

        protected override void AttachChildControls()
        {
            // The parent dropdown and rewrite-name box are looked up inside these two rows below,
            // so the rows must exist in the template for those lookups to work.
            this.tblrParent = (HtmlTableRow) this.FindControl("tblrParent");
            this.tblrRewriteName = (HtmlTableRow) this.FindControl("tblrRewriteName");
            this.txtCategoryName = (TextBox) this.FindControl("txtCategoryName");
            this.txtCategoryDisplaySequence = (TextBox) this.FindControl("txtCategoryDisplaySequence");
            this.txtPageKeyWords = (TextBox) this.FindControl("txtPageKeyWords");
            this.txtPageDesc = (TextBox) this.FindControl("txtPageDesc");
            this.tabs = (TabStrip) this.FindControl("tabs");
            // The five editors are searched for inside the tab strip rather than the page, so they
            // must sit within it.
            this.fckNotes1 = (KindeditorControl) this.tabs.FindControl("fckNotes1");
            this.fckNotes2 = (KindeditorControl) this.tabs.FindControl("fckNotes2");
            this.fckNotes3 = (KindeditorControl) this.tabs.FindControl("fckNotes3");
            this.fckNotes4 = (KindeditorControl) this.tabs.FindControl("fckNotes4");
            this.fckNotes5 = (KindeditorControl) this.tabs.FindControl("fckNotes5");
            this.fileUpload = (FileUpload) this.FindControl("fileUpload");
            this.dropCategories = (ProductCategoriesDropDownList) this.tblrParent.FindControl("dropCategories");
            this.txtRewriteName = (TextBox) this.tblrRewriteName.FindControl("txtRewriteName");
            this.dropProductTypes = (ProductTypeDownList) this.FindControl("dropProductTypes");
            this.imgPic = (ResizeableImage) this.FindControl("imgPic");
            this.btnPicDelete = (ImageLinkButton) this.FindControl("btnPicDelete");
            this.txtTitle = (TextBox) this.FindControl("txtTitle");
            // AutoPostBack makes a change of parent post back at once, so the handler can show or
            // hide the rewrite-name row before the form is submitted.
            this.dropCategories.AutoPostBack = true;
            this.dropCategories.SelectedIndexChanged += new EventHandler(this.dropCategories_SelectedIndexChanged);
            this.btnPicDelete.Click += new EventHandler(this.btnPicDelete_Click);
            // Binding and filling happen only on the first request; on a postback view state keeps
            // the user's edits, and rebinding here would overwrite them.
            if (!this.Page.IsPostBack)
            {
                // The dropdowns are bound before BindCategoryInfo so that the selected values set
                // there can match existing items.
                this.dropCategories.DataBind();
                this.dropProductTypes.DataBind();
                this.BindCategoryInfo(this.category);
            }
            // When a categoryId is in the query string the parent row is hidden, so the parent
            // cannot be chosen from this form.
            if (this.Page.Request.QueryString["categoryId"] != null)
            {
                this.tblrParent.Visible = false;
            }
        }

        private void btnPicDelete_Click(object sender, EventArgs e)
        {
            // Reloads the category by the categoryId query value, removes the icon file, clears
            // IconUrl and saves the record.
            CategoryInfo category = ProductCatalog.GetCategory(int.Parse(this.Page.Request.QueryString["categoryId"]));
            // Any exception from deleting the file is ignored so that the record is still updated.
            try
            {
                HiUploader.DeleteImage(category.IconUrl);
            }
            catch
            {
            }
            this.imgPic.ImageUrl = null;
            category.IconUrl = null;
            // With ImageUrl just set to null, a successful update hides both the picture and its
            // delete button.
            if (ProductCatalog.UpdateCategory(category) == CategoryActionStatus.Success)
            {
                this.btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
                this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
            }
        }

        /// <summary>
        /// A rewrite name is offered only for top-level categories, so the row is shown only when
        /// no parent is selected.
        /// </summary>
        private void dropCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dropCategories.SelectedValue.HasValue)
            {
                this.tblrRewriteName.Visible = false;
            }
            else
            {
                this.tblrRewriteName.Visible = true;
            }
        }

        /// <summary>
        /// With a null argument only the two visibility lines at the end run, hiding the picture
        /// and delete button unless an image URL is already set.
        /// </summary>
        public void BindCategoryInfo(CategoryInfo categoryInfo)
        {
            if (categoryInfo != null)
            {
                // Plain text fields are stored HTML-encoded by the Item getter, so they are
                // decoded here for editing; editor notes are stored as entered and assigned
                // directly.
                this.txtCategoryName.Text = Globals.HtmlDecode(categoryInfo.Name);
                if (categoryInfo.ParentCategoryId.HasValue)
                {
                    this.dropCategories.SelectedValue = categoryInfo.ParentCategoryId;
                }
                this.dropProductTypes.SelectedValue = new int?(categoryInfo.TypeId);
                // A category is top-level when its own id equals TopCategoryId: CategoryId 5 with
                // TopCategoryId 5 shows the rewrite row, CategoryId 12 with TopCategoryId 5 hides
                // it.
                if (categoryInfo.CategoryId == categoryInfo.TopCategoryId)
                {
                    this.tblrRewriteName.Visible = true;
                }
                else
                {
                    this.tblrRewriteName.Visible = false;
                }
                // The display-sequence box may be absent from the template, hence the null check,
                // matching the same check in the Item getter.
                if (this.txtCategoryDisplaySequence != null)
                {
                    this.txtCategoryDisplaySequence.Text = categoryInfo.DisplaySequence.ToString(CultureInfo.InvariantCulture);
                }
                this.txtRewriteName.Text = Globals.HtmlDecode(categoryInfo.RewriteName);
                this.txtPageKeyWords.Text = Globals.HtmlDecode(categoryInfo.Meta_Keywords);
                this.txtPageDesc.Text = Globals.HtmlDecode(categoryInfo.Meta_Description);
                this.txtTitle.Text = Globals.HtmlDecode(categoryInfo.Title);
                this.fckNotes1.Text = categoryInfo.Notes1;
                this.fckNotes2.Text = categoryInfo.Notes2;
                this.fckNotes3.Text = categoryInfo.Notes3;
                this.fckNotes4.Text = categoryInfo.Notes4;
                this.fckNotes5.Text = categoryInfo.Notes5;
                this.imgPic.ImageUrl = categoryInfo.IconUrl;
            }
            // Picture and delete button are shown only when there is an image URL.
            this.btnPicDelete.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
            this.imgPic.Visible = !string.IsNullOrEmpty(this.imgPic.ImageUrl);
        }

        /// <summary>
        /// Clears the text and editor fields and rebinds both dropdowns, which drops their
        /// selections; the display-sequence box and picture are left as they are.
        /// </summary>
        public void Reset()
        {
            this.txtCategoryName.Text = string.Empty;
            this.txtTitle.Text = string.Empty;
            this.txtPageDesc.Text = string.Empty;
            this.txtRewriteName.Text = string.Empty;
            this.fckNotes1.Text = string.Empty;
            this.fckNotes2.Text = string.Empty;
            this.fckNotes3.Text = string.Empty;
            this.fckNotes4.Text = string.Empty;
            this.fckNotes5.Text = string.Empty;
            this.txtPageKeyWords.Text = string.Empty;
            this.txtPageDesc.Text = string.Empty;
            this.txtCategoryName.Focus();
            this.dropCategories.DataBind();
            this.dropProductTypes.DataBind();
            if (this.dropCategories.SelectedValue.HasValue)
            {
                this.tblrRewriteName.Visible = false;
            }
            else
            {
                this.tblrRewriteName.Visible = true;
            }
        }

        /// <summary>
        /// Each read builds a fresh CategoryInfo from the current control values; the setter only
        /// stores the category for the first-load fill.
        /// </summary>
        public CategoryInfo Item
        {
            get
            {
                CategoryInfo info = new CategoryInfo {
                    Name = Globals.HtmlEncode(this.txtCategoryName.Text.Trim()),
                    ParentCategoryId = this.dropCategories.SelectedValue
                };
                // RewriteName is filled only for a top-level category, matching when its row is
                // visible; for a child category it stays unset.
                if (!info.ParentCategoryId.HasValue)
                {
                    info.RewriteName = Globals.HtmlEncode(this.txtRewriteName.Text);
                }
                // The sequence is read from the text box when present and valid; otherwise it is 1.
                info.DisplaySequence = 1;
                int displaySequence;
                if (this.txtCategoryDisplaySequence != null && int.TryParse(this.txtCategoryDisplaySequence.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out displaySequence))
                {
                    info.DisplaySequence = displaySequence;
                }
                info.Meta_Keywords = Globals.HtmlEncode(this.txtPageKeyWords.Text.Trim());
                info.Meta_Description = Globals.HtmlEncode(this.txtPageDesc.Text.Trim());
                info.Title = Globals.HtmlEncode(this.txtTitle.Text.Trim());
                info.Notes1 = this.fckNotes1.Text;
                info.Notes2 = this.fckNotes2.Text;
                info.Notes3 = this.fckNotes3.Text;
                info.Notes4 = this.fckNotes4.Text;
                info.Notes5 = this.fckNotes5.Text;
                // TypeId is assigned only when a product type is selected; otherwise it keeps
                // CategoryInfo's default.
                if (this.dropProductTypes.SelectedValue.HasValue)
                {
                    info.TypeId = this.dropProductTypes.SelectedValue.Value;
                }
                return info;
            }
            set
            {
                this.category = value;
            }
        }

        /// <summary>
        /// Exposes the upload control so the caller can read any new icon file; nothing here saves
        /// it.
        /// </summary>
        public FileUpload ImageFile
        {
            get
            {
                return this.fileUpload;
            }
        }
    }
}
