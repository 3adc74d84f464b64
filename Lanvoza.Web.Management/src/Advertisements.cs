/*
 * Manages the advertisements in one position, whose id comes from the advPositionId query value
 * and is 0 when that value is missing or not a number. One form serves both adding and editing:
 * the submit button's CommandName, "Add" or "Update", decides which path btnSubmitAd_Click takes;
 * RowEditing switches the form to update mode and ToAdd switches it back. Text fields are
 * HTML-encoded on save and decoded when loaded for editing. The image URL of the ad being edited
 * is kept in ViewState, so an update without a new upload keeps it and one with a new upload can
 * remove the old file afterwards.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.StoreManagement.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.Advertisement)]
    [ParseChildren(true)]
    public class Advertisements:AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Read from the query string on every request, so the id is available on postbacks without
        /// view state.
        /// </summary>
        private int advpositionId;

        private Label lblAdvPositions;

        private ImageLinkButton lkbDeleteCheck;

        private GridView grdAdvertisement;

        private Literal litAddAdvertisements;

        private Label lblAdvertisementId;

        private DefaultButtonTextBox txtAddAdvertisementName;

        private TextBox txtAlternateText;

        private FileUpload uploadedImageUrl;

        private TextBox txtNavigateUrl;

        private TextBox txtImpressions;

        private Button btnAddAdvertisement;

        private Button btnCanel;

        protected override void AttachChildControls()
        {
            this.advpositionId = Globals.SafeInt(this.Page.Request.QueryString["advPositionId"], 0);
            this.lblAdvPositions = (Label)this.FindControl("lblAdvPositions");
            this.lkbDeleteCheck = (ImageLinkButton)this.FindControl("lkbDeleteCheck");
            this.grdAdvertisement = (GridView)this.FindControl("grdAdvertisement");
            this.litAddAdvertisements = (Literal)this.FindControl("litAddAdvertisements");
            this.lblAdvertisementId = (Label)this.FindControl("lblAdvertisementId");
            this.txtAddAdvertisementName = (DefaultButtonTextBox)this.FindControl("txtAddAdvertisementName");
            this.txtAlternateText = (TextBox)this.FindControl("txtAlternateText");
            this.uploadedImageUrl = (FileUpload)this.FindControl("uploadedImageUrl");
            this.txtNavigateUrl = (TextBox)this.FindControl("txtNavigateUrl");
            this.txtImpressions = (TextBox)this.FindControl("txtImpressions");
            this.btnAddAdvertisement = (Button)this.FindControl("btnAddAdvertisement");
            this.btnCanel = (Button)this.FindControl("btnCanel");

            this.grdAdvertisement.RowDataBound += new GridViewRowEventHandler(this.grdAdvertisement_RowDataBound);
            this.grdAdvertisement.RowDeleting += new GridViewDeleteEventHandler(this.grdAdvertisement_RowDeleting);
            this.grdAdvertisement.RowEditing += new GridViewEditEventHandler(this.grdAdvertisement_RowEditing);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
            this.btnAddAdvertisement.Click += new EventHandler(this.btnSubmitAd_Click);
            this.btnCanel.Click += new EventHandler(this.btnCanel_Click);

            if (!this.Page.IsPostBack)
            {
                AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(this.advpositionId);
                // The position name is placed into a localized format string; the position is
                // loaded for this only on the first request.
                if (this.lblAdvPositions != null)
                {
                    this.lblAdvPositions.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_FromField_lblAdvertisements"), new object[]{
                        advPositionById.AdvPositionName
                    });
                }
                this.BindAdvertisement();
            }
        }

        private void grdAdvertisement_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each row reloads the position and sizes its image to the position's width and
                // height, so every ad previews at the slot's dimensions.
                AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(this.advpositionId);
                ResizeableImage resizeableImage = (ResizeableImage)e.Row.FindControl("imgUrl");
                if (resizeableImage != null)
                {
                    resizeableImage.Width = advPositionById.Width;
                    resizeableImage.Height = advPositionById.Height;
                }
            }
        }

        private void grdAdvertisement_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Selecting the row marks which ad is being edited, while the form below the grid does
            // the editing.
            this.grdAdvertisement.SelectedIndex = e.NewEditIndex;
            int advertisementId = (int)this.grdAdvertisement.DataKeys[e.NewEditIndex].Value;
            AdvertisementInfo advertisementById = StoreManager.GetAdvertisementById(advertisementId);
            // The id is kept in a label so Update can read it back on the next postback.
            this.lblAdvertisementId.Text = advertisementById.AdvertisementId.ToString();
            // Values were HTML-encoded when saved, so they are decoded before being shown for
            // editing.
            this.txtAddAdvertisementName.Text = HiContext.Current.Context.Server.HtmlDecode(advertisementById.AdvertisementName);
            this.txtAlternateText.Text = HiContext.Current.Context.Server.HtmlDecode(advertisementById.AlternateText);
            if (!string.IsNullOrEmpty(advertisementById.NavigateUrl))
            {
                this.txtNavigateUrl.Text = HiContext.Current.Context.Server.HtmlDecode(advertisementById.NavigateUrl);
            }
            else
            {
                this.txtNavigateUrl.Text = "http://";
            }
            this.txtImpressions.Text = advertisementById.Impressions.ToString();
            // The current image URL is kept across the postback for Update, which reuses it when
            // no file is posted and deletes it after a successful replacement.
            this.ViewState["uploadedImageUrl"] = advertisementById.ImageUrl;
            this.btnCanel.Visible = true;
            this.btnAddAdvertisement.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Button_UpdateAdvertisement");
            // From here the submit button routes to Update until ToAdd resets it after an update
            // or a cancel.
            this.btnAddAdvertisement.CommandName = "Update";
            this.litAddAdvertisements.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Literal_UpdateAdvertisements");
        }

        private void grdAdvertisement_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int advertisementId = (int)this.grdAdvertisement.DataKeys[e.RowIndex].Value;
            // Only a positive affected count counts as success and triggers a rebind; zero shows
            // the error and leaves the grid as it is.
            if (StoreManager.DeleteAdvertisement(advertisementId) > 0)
            {
                this.BindAdvertisement();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvPosition_Success"), true);
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvPosition_Error"), false);
        }

        /// <summary>
        /// checkedCount counts checked rows and deletedCount counts successful deletes. If 3 are
        /// checked and 2 are deleted, the message reports 2. If none are deleted, the grid is not
        /// rebound.
        /// </summary>
        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkedCount = 0;
            int deletedCount = 0;
            foreach (GridViewRow gridViewRow in this.grdAdvertisement.Rows)
            {
                int advertisementId = (int)this.grdAdvertisement.DataKeys[gridViewRow.RowIndex].Value;
                StoreManager.GetAdvertisementById(advertisementId);
                CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
                if (checkBox.Checked)
                {
                    checkedCount++;
                    if (StoreManager.DeleteAdvertisement(advertisementId) > 0)
                    {
                        deletedCount++;
                    }
                }
            }
            // Nothing checked is reported with its own message and a third argument of true, apart
            // from the case where every checked row failed to delete.
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_UnCheck"), false, true);
                return;
            }
            if (deletedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvertisement_Error"), false);
                return;
            }
            this.BindAdvertisement();
            this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvertisements_Success"), new object[]{
                deletedCount
            }), true);
        }

        private void Add(AdvertisementInfo advertisement)
        {
            // A new ad needs an image file; without one nothing is saved.
            if (!this.uploadedImageUrl.HasFile)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_ImagerUrl_Null"), false);
                return;
            }
            AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(advertisement.AdvPositionId);
            // Any exception from the upload ends the add with an upload error, so no record is
            // created without a stored image.
            try
            {
                advertisement.ImageUrl = HiUploader.UploadAdImage(this.uploadedImageUrl.PostedFile);
            }
            catch
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                return;
            }
            if (StoreManager.CreateAdvertisement(advertisement) > 0)
            {
                this.BindAdvertisement();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_AddAdvertisement_Success"), true);
                // After success the name, alternate text and URL boxes are cleared, while the
                // impressions box keeps its value.
                this.txtAddAdvertisementName.Text = string.Empty;
                this.txtAlternateText.Text = string.Empty;
                this.txtNavigateUrl.Text = string.Empty;
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_AddAdvertisement_Error"), false);
        }

        private void Update(AdvertisementInfo advertisement)
        {
            // The id comes from the label filled in RowEditing; Convert.ToInt32 throws if that
            // label is empty or not a number.
            advertisement.AdvertisementId = Convert.ToInt32(this.lblAdvertisementId.Text.Trim());
            if (this.uploadedImageUrl.HasFile)
            {
                AdvPositionInfo advPositionById = StoreManager.GetAdvPositionById(advertisement.AdvPositionId);
                // The old file is deleted only after the record update succeeds. A failed upload
                // skips the record update.
                try
                {
                    advertisement.ImageUrl = HiUploader.UploadAdImage(this.uploadedImageUrl.PostedFile);
                }
                catch
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }
            else
            {
                // With no new file, the image URL kept when editing began is written back.
                advertisement.ImageUrl = (string)this.ViewState["uploadedImageUrl"];
            }
            if (StoreManager.UpdateAdvertisement(advertisement) > 0)
            {
                // The old image is removed only when a replacement was uploaded and an earlier URL
                // was kept.
                if (this.uploadedImageUrl.HasFile && this.ViewState["uploadedImageUrl"] != null)
                {
                    HiUploader.DeleteImage((string)this.ViewState["uploadedImageUrl"]);
                }
                // Clearing the selection, rebinding and calling ToAdd return the form to add mode;
                // unlike Add, no success message is shown.
                this.grdAdvertisement.SelectedIndex = -1;
                this.BindAdvertisement();
                this.ToAdd();
                return;
            }
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_UpdateAdvertisement_Error"), false);
        }

        private void btnSubmitAd_Click(object sender, EventArgs e)
        {
            AdvertisementInfo advertisementInfo = new AdvertisementInfo();
            advertisementInfo.AdvPositionId = this.advpositionId;
            // Name and alternate text are HTML-encoded before storage; a blank alternate text
            // leaves AlternateText unset.
            advertisementInfo.AdvertisementName = Globals.HtmlEncode(this.txtAddAdvertisementName.Text.Trim());
            if (this.txtAlternateText.Text.Trim() != string.Empty)
            {
                advertisementInfo.AlternateText = Globals.HtmlEncode(this.txtAlternateText.Text.Trim());
            }
            string text = "";
            if (!string.IsNullOrEmpty(this.txtNavigateUrl.Text) && this.txtNavigateUrl.Text.ToLower() != "http://")
            {
                if (!string.IsNullOrEmpty(this.txtNavigateUrl.Text) && this.txtNavigateUrl.Text.ToLower().IndexOf("http://") < 0 && this.txtNavigateUrl.Text.ToLower().IndexOf("https://") < 0)
                {
                    text = "http://" + this.txtNavigateUrl.Text;
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.txtNavigateUrl.Text) && (this.txtNavigateUrl.Text.ToLower().IndexOf("http://") >= 0 || this.txtNavigateUrl.Text.ToLower().IndexOf("https://") >= 0))
                    {
                        text = this.txtNavigateUrl.Text;
                    }
                }
                advertisementInfo.NavigateUrl = Globals.HtmlEncode(text);
            }
            // Impressions falls back to 0 when the box is empty or not a number, so "abc" gives 0.
            advertisementInfo.Impressions = Globals.SafeInt(this.txtImpressions.Text.Trim(), 0);
            // CommandName picks the path; any value other than "Add" or "Update" does nothing.
            if (this.btnAddAdvertisement.CommandName == "Add")
            {
                this.Add(advertisementInfo);
                return;
            }
            if (this.btnAddAdvertisement.CommandName == "Update")
            {
                this.Update(advertisementInfo);
            }
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            // Cancel drops the selection and rebinds before resetting the form, so unsaved edits
            // are discarded.
            this.grdAdvertisement.SelectedIndex = -1;
            this.BindAdvertisement();
            this.ToAdd();
        }

        private void ToAdd()
        {
            this.txtAddAdvertisementName.Text = string.Empty;
            this.txtAlternateText.Text = string.Empty;
            this.txtNavigateUrl.Text = "http://";
            this.txtImpressions.Text = string.Empty;
            this.btnCanel.Visible = false;
            this.btnAddAdvertisement.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Button_AddAdvertisement");
            this.btnAddAdvertisement.CommandName = "Add";
            this.litAddAdvertisements.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Literal_AddAdvertisements");
        }

        private void BindAdvertisement()
        {
            // Loads all ads of the current position without paging and registers client checkbox
            // handling again for the new rows.
            this.grdAdvertisement.DataSource = StoreManager.GetAdvertisements(this.advpositionId);
            this.grdAdvertisement.DataBind();
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }
    }
}
