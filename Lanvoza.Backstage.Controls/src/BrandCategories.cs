/*
 * Admin control that lists brand categories in a paged grid and hosts one form that either creates
 * a new brand or edits the row picked in the grid. The grid's SelectedIndex is the mode switch:
 * IsCreate is true while it is below zero, RowEditing sets it to the chosen row, ClearControlValue
 * puts it back to -1, and DisplayControl reads it to set the form title and button text. The
 * brand's current logo path is carried between postbacks in ViewState under "BrandLogoIcon". Item
 * builds a BrandCategoryInfo from the form, and ReleaseLogo then deletes whichever image file a
 * save or a failed save leaves unused. BindData reloads the page of rows the pager points at and
 * updates both page counters.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Web.UI;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
	[PrivilegeCheck(Resource.ProductBrandsList)]	
    [ParseChildren(true)]
    public class BrandCategories : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// 品牌列表的数据控件
        /// </summary>
        private GridView grdBrandCategries;
        /// <summary>
        /// Deletes every checked row in one postback; see lkbDelectCheck_Click.
        /// </summary>
        private IButton lkbDelectCheck;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton btnCreate;
        private IButton btnCanel;
        /// <summary>
        /// Holds the id of the brand being edited; it is empty in create mode, which Item turns
        /// into BrandId 0.
        /// </summary>
        private Label lblBrandId;
        private TextBox txtBrandName;
        private FileUpload fileUpload;
        private TextBox txtOffAddress;        
        private TextBox txtBrandDescription;
        private Literal litBrandTitle;
        
        protected override void OnInit(EventArgs e)
        {
            // Falls back to the built-in skin path when no SkinName is given.
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-BrandCategories.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {

            // Each ID must exist in the loaded skin; a missing control leaves a null field that
            // fails on first use.
            grdBrandCategries = (GridView)FindControl("grdBrandCategries");
            lkbDelectCheck = ButtonManager.Create(FindControl("lkbDelectCheck"));
            currentPage = (CurrentPage)FindControl("currentPage");
            pager = (Pager)FindControl("pager");
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            btnCanel = ButtonManager.Create(FindControl("btnCanel"));
            litBrandTitle = (Literal)FindControl("litBrandTitle");
            
            lblBrandId = (Label)FindControl("lblBrandId");
            txtBrandName = (TextBox)FindControl("txtBrandName");
            txtOffAddress = (TextBox)FindControl("txtOffAddress");
            fileUpload = (FileUpload)FindControl("fileUpload");
            txtBrandDescription = (TextBox)FindControl("txtBrandDescription");

            // Sets title and button text for the current mode; handlers that change the mode call
            // it again.
            DisplayControl();

            grdBrandCategries.RowDeleting += new GridViewDeleteEventHandler(grdBrandCategries_RowDeleting);
            grdBrandCategries.RowEditing += new GridViewEditEventHandler(grdBrandCategries_RowEditing);

            this.lkbDelectCheck.Click += new EventHandler(lkbDelectCheck_Click);
            this.btnCreate.Click += new EventHandler(btnCreate_Click);
            this.btnCanel.Click += new EventHandler(btnCanel_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
           
            // The grid is filled from the store only on the first request; on postbacks the
            // handlers rebind after they change data or page.
            if (!Page.IsPostBack)
            {
                BindData();

            }
            // The client check-all script is registered on every request, and BindData registers
            // it again after rebinding.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        void pager_IndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        void btnCanel_Click(object sender, EventArgs e)
        {
            ClearControlValue();
        }

        void btnCreate_Click(object sender, EventArgs e)
        {
            // Reading Item already uploads a new logo file if one was posted, so each exit path
            // below must release it.
            BrandCategoryInfo brandInfo = Item;
            Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<BrandCategoryInfo>(brandInfo, "RuleSetBrand");
            // Messages are concatenated into one notice, and ReleaseLogo with saved false removes
            // a logo uploaded on this request so no orphan file stays.
            if (!results.IsValid)
            {
                string msg = string.Empty;
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(msg, false);
                ReleaseLogo(brandInfo, false);
                return;
            }
            // No selected row means create; otherwise the brand whose id sits in lblBrandId is
            // updated.
            if (IsCreate)
            {
                CreateBrand(brandInfo);
                BindData();

            }
            else
            {
                EditBrand(brandInfo);
                BindData();
            }
        }

        void grdBrandCategries_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The brand is reloaded from the store by the row's data key rather than read from the
            // grid cells.
            BrandCategoryInfo brandCategory = ProductCatalog.GetBrandCategory((int)grdBrandCategries.DataKeys[e.NewEditIndex].Value);           
            lblBrandId.Text = brandCategory.BrandId.ToString();
            // The name is stored HTML-encoded by Item, so it is decoded here to show the raw text.
            txtBrandName.Text = Globals.HtmlDecode(brandCategory.BrandName);          
            txtOffAddress.Text = brandCategory.CompanyUrl;
            if (!string.IsNullOrEmpty(brandCategory.Logo))
            {
                // Keeping the logo in ViewState lets a save without a new upload keep it and lets
                // a new upload release the old file later.
                ViewState["BrandLogoIcon"] = brandCategory.Logo;
            }
            txtBrandDescription.Text = brandCategory.Description;
            // Selecting the row is what makes IsCreate false for the following save.
            grdBrandCategries.SelectedIndex = e.NewEditIndex;
            DisplayControl();
        }

        void grdBrandCategries_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            // A brand that still has products is refused with a message and nothing is deleted.
            int brandId = (int)grdBrandCategries.DataKeys[e.RowIndex].Value;
            if (ProductCatalog.BrandIsHaveProducts(brandId))
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_BrandHaveProducts") as string;
                ShowMsg(error, false);
                return;
            }
            if (ProductCatalogManager.DeleteBrandCategory(brandId))
            {
                // Clearing the form after a delete makes sure the deleted brand is not left open
                // in edit mode.
                BindData();
                ClearControlValue();
                string success = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Delete_Success") as string;
                ShowMsg(success, true);

            }
            else
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError") as string;
                ShowMsg(error, false);
            }
        }

        /// <summary>
        /// Builds a brand from the form fields: the name is trimmed and HTML-encoded, the logo
        /// starts from the ViewState path and is replaced by the path of a newly uploaded file, and
        /// null is returned when the upload throws.
        /// </summary>
        private BrandCategoryInfo Item
        {
            get
            {

                HiContext context = HiContext.Current;
                BrandCategoryInfo brandCategory = new BrandCategoryInfo();


                brandCategory.BrandId = Globals.SafeInt(lblBrandId.Text, 0);
                brandCategory.BrandName = Globals.HtmlEncode(txtBrandName.Text.Trim());

                if (ViewState["BrandLogoIcon"] != null)
                {
                    brandCategory.Logo = (string)ViewState["BrandLogoIcon"];
                }
                // The old image is deleted only after the brand is saved. If the upload throws,
                // the old file is left in place and null is returned.
                if (fileUpload.HasFile)
                {
                    try
                    {
                        brandCategory.Logo = HiUploader.UploadImage(fileUpload.PostedFile);
                    }
                    catch
                    {
                        ShowMsg(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage") as string, false);
                        return null;
                    }
                }

                string offAddress = "";
                if (!string.IsNullOrEmpty(txtOffAddress.Text) && (txtOffAddress.Text.IndexOf("http://") < 0) && (txtOffAddress.Text.IndexOf("https://") < 0))
                {
                    offAddress = "http://" + txtOffAddress.Text;
                }
                else if (!string.IsNullOrEmpty(txtOffAddress.Text))
                {
                    offAddress = txtOffAddress.Text;
                }

                brandCategory.CompanyUrl = offAddress;
                brandCategory.Description = txtBrandDescription.Text.Trim();

                return brandCategory;
            }
        }

        /// <summary>
        /// Each of the three known statuses shows its own message; any other status shows nothing
        /// but still releases the uploaded logo as a failure.
        /// </summary>
        private void CreateBrand(BrandCategoryInfo brandCategory)
        {
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductCatalogManager.AddBrandCategory(brandCategory);

            if (status == CategoryActionStatus.Success)
            {
                string success = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Create_Success") as string;
                ShowMsg(success, true);
                BindData();
                ClearControlValue();
            }

            if (status == CategoryActionStatus.DuplicateName)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_Create_DuplicateName") as string;
                ShowMsg(error, false);

            }

            if (status == CategoryActionStatus.UnknowError)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError") as string;
                ShowMsg(error, false);
            }
            // On success the previous ViewState logo is deleted if it differs, which in create
            // mode is usually empty; on failure the newly uploaded file is deleted instead.
            ReleaseLogo(brandCategory, status == CategoryActionStatus.Success);
        }

        /// <summary>
        /// The form is cleared whatever the outcome, so even a failed update leaves edit mode.
        /// </summary>
        private void EditBrand(BrandCategoryInfo brandCategory)
        {
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductCatalogManager.UpdateBrandCategory(brandCategory);

            if (status == CategoryActionStatus.Success)
            {
                string success = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Update_Success") as string;
                ShowMsg(success, true);
            }
            else if (status == CategoryActionStatus.DuplicateName)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_Create_DuplicateName") as string;
                ShowMsg(error, false);
            }
            else if (status == CategoryActionStatus.UnknowError)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_UnKnowError") as string;
                ShowMsg(error, false);
            }
            // This must run before ClearControlValue, because ReleaseLogo reads
            // ViewState["BrandLogoIcon"] and ClearControlValue removes it.
            ReleaseLogo(brandCategory, status == CategoryActionStatus.Success);
            ClearControlValue();
        }

        /// <summary>
        /// Deletes the image file a save made unused. Nothing happens when brandInfo is null or no
        /// new file was uploaded, since the logo then equals the ViewState path. Example: ViewState
        /// holds "a" and the upload produced "b"; a successful save deletes "a", a failed one
        /// deletes "b".
        /// </summary>
        private void ReleaseLogo(BrandCategoryInfo brandInfo, bool saved)
        {
            string oldIcon = ViewState["BrandLogoIcon"] as string;
            if (brandInfo == null || brandInfo.Logo == oldIcon)
            {
                return;
            }
            string target = saved ? oldIcon : brandInfo.Logo;
            if (!string.IsNullOrEmpty(target))
            {
                HiUploader.DeleteImage(target);
            }
        }

        private void ClearControlValue()
        {
            // A selected index of -1 makes IsCreate true again.
            this.grdBrandCategries.SelectedIndex = -1;
            lblBrandId.Text = string.Empty;
            // Removing the logo path keeps the next new brand from inheriting the edited brand's
            // logo.
            ViewState.Remove("BrandLogoIcon");

            txtBrandName.Text = string.Empty;
            txtBrandDescription.Text = string.Empty;
            // The URL box is reset to a bare scheme prefix rather than emptied.
            txtOffAddress.Text = "http://";
            

            DisplayControl();
        }

        private void DisplayControl()
        {
            // Cancel is only offered in edit mode, where it returns the form to create mode.
            btnCanel.Visible = !IsCreate;
            if (IsCreate)
            {
                litBrandTitle.Text = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_FromField_litBrandTitle_Create") as string;
                btnCreate.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add") as string;
                return;
            }

            litBrandTitle.Text = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_FromField_litBrandTitle_Edit") as string;
            btnCreate.Text = HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save") as string;
        }

        private bool IsCreate
        {
            get { return grdBrandCategries.SelectedIndex < 0; }
        }

        /// <summary>
        /// Each checked row is deleted unless its brand still has products; rows that have products
        /// or whose delete fails are skipped silently. If nothing is checked, a "no check" message
        /// is shown; if rows are checked but none is deleted, the "brand has products" message is
        /// shown. Any partial delete counts as success: with 3 checked and 1 having products, 2 are
        /// deleted and the success message is shown.
        /// </summary>
        void lkbDelectCheck_Click(object sender, EventArgs e)
        {
            CheckBox checkboxCol;
            int delBrandCount = 0;
            int checkedCount = 0;

            foreach (GridViewRow row in grdBrandCategries.Rows)
            {
                checkboxCol = (CheckBox)row.FindControl("checkboxCol");
                if (checkboxCol.Checked)
                {
                    checkedCount++;

                    int brandId = (int)(this.grdBrandCategries.DataKeys[row.RowIndex].Value);
                    if (!ProductCatalog.BrandIsHaveProducts(brandId))
                    {
                        if (ProductCatalogManager.DeleteBrandCategory(brandId))
                        {
                            delBrandCount++;
                        }

                    }
                }
            }

            if (checkedCount == 0)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_No_Check") as string;
                ShowMsg(error, false, true);
                return;
            }

            if (delBrandCount == 0)
            {
                string error = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_ErrorMessage_BrandHaveProducts") as string;
                ShowMsg(error, false, true);
                return;
            }
            else
            {
                BindData();
                ClearControlValue();
                string success = HttpContext.GetGlobalResourceObject("BrandCategories", "IDS_Message_Delete_Success") as string;
                ShowMsg(success, true);

            }
        }

        /// <summary>
        /// Only PageIndex is set on the Pagination; the store returns that page's rows together
        /// with the overall record count.
        /// </summary>
        private void BindData()
        {
            Pagination page = new Pagination();
            page.PageIndex = pager.PageIndex;
            RecordTable table = new RecordTable();
            table = ProductCatalog.GetBrandCategories(page);

            grdBrandCategries.DataSource = table.Items;
            grdBrandCategries.DataBind();

            // TotalRecords must be set on the pager before CalculateTotalPages, which derives the
            // page count from it.
            pager.TotalRecords = currentPage.TotalRecords = table.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }
    }
}
