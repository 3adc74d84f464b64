/*
 * Runs one admin page that lists brands in a paged grid and edits them through a single form used
 * for both creating and editing. The grid's SelectedIndex serves as the shared mode flag:
 * RowEditing sets it and loads the brand into the form, ClearControlValue resets it to -1, and
 * IsCreate reads it so DisplayControl and btnCreate_Click choose between add and update. Item
 * turns the form into a BrandCategoryInfo, uploading a new logo if one was posted, and CreateBrand
 * or EditBrand save it. Each successful change ends with BindData, which re-reads the current page
 * from ProductCatalog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.BrandCategory), ParseChildren(true)]
    public class BrandCategories : AdminFramedTemplatedWebControl
    {
        private GridView grdBrandCategries;
        private IButton lkbDelectCheck;
        private Pager pager;
        private IButton btnCreate;
        private IButton btnCanel;

        /// <summary>
        /// Holds the id of the brand being edited; Item and btnPicDelete_Click read it back, and an
        /// empty or non-numeric text gives 0.
        /// </summary>
        private Label lblBrandId;
        private TextBox txtBrandName;
        private FileUpload fileUpload;
        private TextBox txtOffAddress;
        private TextBox txtBrandDescription;
        private Literal litBrandTitle;
        private ResizeableImage imgPic;
        private ImageLinkButton btnPicDelete;
        private DefaultButtonTextBox txtaddDisplaySequence;

        /// <summary>
        /// Product types the brand belongs to; Item turns the checked items into
        /// BrandCategoryInfo.ProductTypes, and RowEditing re-checks them from a stored brand.
        /// </summary>
        private ProductTypesCheckBoxList chkProductTpyes;

        /// <summary>
        /// Looks up each templated child by id and applies DisplayControl before wiring events.
        /// Only the first request clears the form, binds the product-type list and fills the grid;
        /// on postbacks the event handlers rebind after each change.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.grdBrandCategries = (GridView)this.FindControl("grdBrandCategries");
            this.lkbDelectCheck = ButtonManager.Create(this.FindControl("lkbDelectCheck"));
            this.pager = (Pager)this.FindControl("pager");
            btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            btnCanel = ButtonManager.Create(this.FindControl("btnCanel"));

            this.litBrandTitle = (Literal)this.FindControl("litBrandTitle");
            this.lblBrandId = (Label)this.FindControl("lblBrandId");
            this.txtBrandName = (TextBox)this.FindControl("txtBrandName");
            this.txtOffAddress = (TextBox)this.FindControl("txtOffAddress");
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            this.txtBrandDescription = (TextBox)this.FindControl("txtBrandDescription");
            this.imgPic = (ResizeableImage)FindControl("imgPic");
            this.btnPicDelete = (ImageLinkButton)FindControl("btnPicDelete");
            this.txtaddDisplaySequence = (DefaultButtonTextBox)this.FindControl("txtaddDisplaySequence");
            this.chkProductTpyes = (ProductTypesCheckBoxList)FindControl("chkProductTpyes");

            this.DisplayControl();

            this.grdBrandCategries.RowCommand += new GridViewCommandEventHandler(grdBrandCategries_RowCommand);
            this.grdBrandCategries.RowDeleting += new GridViewDeleteEventHandler(grdBrandCategries_RowDeleting);
            this.grdBrandCategries.RowEditing += new GridViewEditEventHandler(grdBrandCategries_RowEditing);
            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            this.btnCreate.Click += new EventHandler(btnCreate_Click);
            this.btnCanel.Click += new EventHandler(btnCanel_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.btnPicDelete.Click += new EventHandler(btnPicDelete_Click);
            if (!Page.IsPostBack)
            {
                this.ClearControlValue();
                chkProductTpyes.DataBind();
                BindData();
            }
            // Runs on every request, postbacks included, so the grid's checkbox column gets its
            // client-side handling each time the page renders.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Removes the logo of the brand named by lblBrandId: any error from deleting the stored
        /// file is swallowed, and then the brand is saved with an empty Logo. The preview is
        /// cleared before the save, so it stays empty even if the update fails; on success the
        /// image and this button are hidden and the grid is rebound.
        /// </summary>
        void btnPicDelete_Click(object sender, EventArgs e)
        {
            BrandCategoryInfo brandCategory = ProductCatalog.GetBrandCategory(Globals.SafeInt(this.lblBrandId.Text, 0));
            try
            {
                HiUploader.DeleteImage(brandCategory.Logo);
            }
            catch
            {
            }
            brandCategory.Logo = imgPic.ImageUrl = string.Empty;
            if (ProductCatalog.UpdateBrandCategory(brandCategory) == CategoryActionStatus.Success)
            {
                btnPicDelete.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
                imgPic.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
                this.BindData();
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            ClearControlValue();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Item returns null when a posted logo fails to upload, and the message has already
            // been shown, so nothing is saved in that case.
            BrandCategoryInfo brandCategory = this.Item;
            if (brandCategory == null)
            {
                return;
            }
            if (this.IsCreate)
            {
                this.CreateBrand(brandCategory);
                this.BindData();
            }
            else
            {
                this.EditBrand(brandCategory);
                this.BindData();
            }
        }

        /// <summary>
        /// Enters edit mode for the clicked row: loads the brand by the grid's data key, copies it
        /// into the form, and sets SelectedIndex so IsCreate turns false.
        /// </summary>
        private void grdBrandCategries_RowEditing(object sender, GridViewEditEventArgs e)
        {
            BrandCategoryInfo brandCategory = ProductCatalog.GetBrandCategory((int)this.grdBrandCategries.DataKeys[e.NewEditIndex].Value);
            this.lblBrandId.Text = brandCategory.BrandId.ToString();
            // Item stores names HTML-encoded, so they are decoded for the text box; saving encodes
            // them again.
            this.txtBrandName.Text = Globals.HtmlDecode(brandCategory.BrandName);
            this.txtOffAddress.Text = brandCategory.CompanyUrl;
            this.imgPic.ImageUrl = brandCategory.Logo;
            this.txtBrandDescription.Text = brandCategory.Description;
            chkProductTpyes.DataBind();
            // Each list item whose numeric value is among the brand's ProductTypes gets checked.
            foreach (ListItem item in chkProductTpyes.Items)
            {
                if (brandCategory.ProductTypes.Contains(int.Parse(item.Value)))
                {
                    item.Selected = true;
                }
            }
            this.txtaddDisplaySequence.Text = brandCategory.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            this.grdBrandCategries.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }

        /// <summary>
        /// Deletion is refused with a message while the brand still has products. Otherwise the
        /// brand is deleted, and on success the grid is rebound and the form returns to create
        /// mode.
        /// </summary>
        private void grdBrandCategries_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int brandId = (int)this.grdBrandCategries.DataKeys[e.RowIndex].Value;
            if (ProductCatalog.BrandIsHaveProducts(brandId))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_BrandHaveProducts"), false);
            }
            else
            {
                if (ProductCatalog.DeleteBrandCategory(brandId))
                {
                    this.BindData();
                    this.ClearControlValue();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Delete_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError"), false);
                }
            }
        }

        /// <summary>
        /// Handles the Rise and Fall row buttons, which call UpdateBrandCategorieDisplaySequence
        /// with Asc for Rise and Desc for Fall. The row index comes from the clicked control's
        /// naming container, and that row's data key gives the brand id; any other command name is
        /// ignored.
        /// </summary>
        private void grdBrandCategries_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int brandId = (int)this.grdBrandCategries.DataKeys[rowIndex].Value;
            if (e.CommandName == "Fall")
            {
                if (rowIndex >= this.grdBrandCategries.Rows.Count)
                {
                    return;
                }
                ProductCatalog.UpdateBrandCategorieDisplaySequence(brandId, SortAction.Desc);
                this.BindData();
            }
            else
            {
                if (!(e.CommandName == "Rise"))
                {
                    return;
                }
                if (rowIndex < 0)
                {
                    return;
                }
                ProductCatalog.UpdateBrandCategorieDisplaySequence(brandId, SortAction.Asc);
                this.BindData();
            }
        }

        /// <summary>
        /// Each read rebuilds the brand from the form and, when a file was posted, uploads it
        /// again.
        /// </summary>
        private BrandCategoryInfo Item
        {
            get
            {
                HiContext current = HiContext.Current;
                // BrandId comes from lblBrandId and is 0 when the text is empty or not a number.
                BrandCategoryInfo info = new BrandCategoryInfo
                {
                    BrandId = Globals.SafeInt(this.lblBrandId.Text, 0),
                    BrandName = Globals.HtmlEncode(txtBrandName.Text.Trim())
                };
                // Keeps the current preview as the logo, so an edit without a new upload leaves
                // the logo unchanged.
                if (!string.IsNullOrEmpty(imgPic.ImageUrl))
                {
                    info.Logo = imgPic.ImageUrl;
                }
                IList<int> types = new List<int>();
                foreach (ListItem item in chkProductTpyes.Items)
                {
                    if (item.Selected)
                    {
                        types.Add(int.Parse(item.Value));
                    }
                }
                info.ProductTypes = types;
                // A posted file replaces that logo with the uploaded file's path. If the upload
                // throws, a message is shown and null is returned.
                if (this.fileUpload.HasFile)
                {
                    try
                    {
                        // The previous logo file is deleted only once the brand is saved (EditBrand).
                        info.Logo = HiUploader.UploadBrandImage(this.fileUpload.PostedFile);
                    }
                    catch
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return null;
                    }
                }
                string text = "";
                if (!string.IsNullOrEmpty(txtOffAddress.Text) && txtOffAddress.Text.IndexOf("http://") < 0 && txtOffAddress.Text.IndexOf("https://") < 0)
                {
                    text = "http://" + txtOffAddress.Text;
                }
                else if (!string.IsNullOrEmpty(txtOffAddress.Text))
                {
                    text = txtOffAddress.Text;
                }
                info.CompanyUrl = text;
                info.Description = txtBrandDescription.Text.Trim();
                // A display sequence that is blank or not a number falls back to 1.
                info.DisplaySequence = Globals.SafeInt(this.txtaddDisplaySequence.Text.Trim(), 1);
                return info;
            }
        }

        /// <summary>
        /// Saves a fresh read of Item through AddBrandCategory and maps the returned status to a
        /// message. Only success rebinds the grid and clears the form, so after a duplicate name or
        /// an unknown error the entered values stay in place for correction.
        /// </summary>
        private void CreateBrand(BrandCategoryInfo brandCategory)
        {
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductCatalog.AddBrandCategory(this.Item);
            if (status == CategoryActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Create_Success"), true);
                this.BindData();
                this.ClearControlValue();
            }
            else if (status == CategoryActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_Create_DuplicateName"), false);
            }
            else if (status == CategoryActionStatus.UnknowError)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Updates the brand, then deals with logo files when a new one was uploaded. After a
        /// successful save it deletes the old file, still held by imgPic; after a failed save it
        /// deletes the newly uploaded file in brandCategory.Logo instead. Whatever the outcome, the
        /// form goes back to create mode.
        /// </summary>
        private void EditBrand(BrandCategoryInfo brandCategory)
        {
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductCatalog.UpdateBrandCategory(brandCategory);
            if (this.fileUpload.HasFile)
            {
                HiUploader.DeleteImage((status == CategoryActionStatus.Success) ? this.imgPic.ImageUrl : brandCategory.Logo);
            }
            if (status == CategoryActionStatus.Success)
            {
                this.imgPic.ImageUrl = null;
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Update_Success"), true);
            }
            else if (status == CategoryActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_Create_DuplicateName"), false);
            }
            else if (status == CategoryActionStatus.UnknowError)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError"), false);
            }
            this.ClearControlValue();
        }

        private void ClearControlValue()
        {
            this.grdBrandCategries.SelectedIndex = -1;
            this.txtBrandName.Text = string.Empty;
            this.txtBrandDescription.Text = string.Empty;
            this.txtaddDisplaySequence.Text = ProductCatalog.BrandTopDisplaySequenceGet().ToString(CultureInfo.InvariantCulture);
            this.txtOffAddress.Text = "http://";
            this.imgPic.ImageUrl = string.Empty;
            this.DisplayControl();
            chkProductTpyes.DataBind();
        }

        /// <summary>
        /// Sets up the form for the mode given by IsCreate: create mode shows the create title and
        /// the Add text and hides Cancel, while edit mode shows the edit title and the Save text.
        /// The logo preview and its delete button are visible only while imgPic has a URL.
        /// </summary>
        private void DisplayControl()
        {
            this.btnCanel.Visible = !this.IsCreate;
            if (this.IsCreate)
            {
                this.litBrandTitle.Text = (string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_FromField_litBrandTitle_Create");
                this.btnCreate.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                this.litBrandTitle.Text = (string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_FromField_litBrandTitle_Edit");
                this.btnCreate.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
            this.btnPicDelete.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
            this.imgPic.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
        }

        /// <summary>
        /// True when no grid row is selected; RowEditing selects a row, and ClearControlValue
        /// resets the selection to -1.
        /// </summary>
        private bool IsCreate
        {
            get
            {
                return this.grdBrandCategries.SelectedIndex < 0;
            }
        }

        /// <summary>
        /// Deletes the brand of every checked row that has no products, counting checked rows and
        /// successful deletions.
        /// </summary>
        private void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            int deletedCount = 0;
            int checkedCount = 0;
            foreach (GridViewRow row in this.grdBrandCategries.Rows)
            {
                CheckBox checkBox = (CheckBox)row.FindControl("checkboxCol");
                if (checkBox.Checked)
                {
                    checkedCount++;
                    int brandId = (int)this.grdBrandCategries.DataKeys[row.RowIndex].Value;
                    // The check short-circuits, so DeleteBrandCategory is called only for brands
                    // without products, and a brand counts as deleted only when that call returns
                    // true.
                    if (!(ProductCatalog.BrandIsHaveProducts(brandId) || !ProductCatalog.DeleteBrandCategory(brandId)))
                    {
                        deletedCount++;
                    }
                }
            }
            // Picks the message from the two counts: nothing checked gives the no-selection
            // message, rows checked but none deleted gives the has-products message, and one or
            // more deletions count as success. For example, three rows checked, one of them with
            // products, gives two deletions and the success message.
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else if (deletedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_BrandHaveProducts"), false, true);
            }
            else
            {
                this.BindData();
                this.ClearControlValue();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Delete_Success"), true);
            }
        }

        /// <summary>
        /// Reads the current page using the site-wide page size, which is also written to the pager
        /// so both agree. It then binds the returned rows and passes the total record count to the
        /// pager.
        /// </summary>
        private void BindData()
        {
            Pagination pagination = new Pagination
            {
                PageIndex = this.pager.PageIndex,
                PageSize = this.pager.PageSize = HiContext.Current.SiteSettings.PageSize
            };
            DbQueryResult brandCategories = ProductCatalog.GetBrandCategories(pagination);
            this.grdBrandCategries.DataSource = brandCategories.Data;
            this.grdBrandCategries.DataBind();
            this.pager.TotalRecords = brandCategories.TotalRecords;
        }

    }
}
