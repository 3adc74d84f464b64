/*
 * Admin page for listing, adding, editing, reordering and deleting friendly links, each stored
 * through StoreManager with an optional image handled by HiUploader. One form serves both adding
 * and editing. The grid's SelectedIndex decides the mode: it is -1 for add and is set to a row
 * when RowEditing fills the form. ViewState["LinkId"] carries the id of the link under edit across
 * postbacks. Grid commands and the submit, cancel, bulk-delete and picture-delete buttons change
 * the store, then rebind the grid from StoreManager.GetFriendlyLinks and call DisplayControls or
 * CancelEdit to bring the form back in line with the mode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Plugins;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.FriendlyLink), ParseChildren(true)]
    public class FriendlyLinks : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Its SelectedIndex also serves as the add/edit mode flag read by IsCreateNew.
        /// </summary>
        private GridView grdGroupList;
        private Label lblUserGroupTitle;
        private FileUpload uploadImageUrl;
        private TextBox txtaddTitle;
        private YesNoRadioButtonList radioShowLinks;
        private TextBox txtaddLinkUrl;
        private TextBox txtaddDisplaySequence;
        private IButton lkbtnDeleteCheck;
        private IButton btnSubmitLinks;
        private IButton btnCancel;
        /// <summary>
        /// Shows the image of the link under edit; an empty ImageUrl hides both it and btnPicDelete
        /// in DisplayControls.
        /// </summary>
        private ResizeableImage imgPic;
        private ImageLinkButton btnPicDelete;


        /// <summary>
        /// Looks up the template's controls by ID and wires their events; later members use these
        /// fields without null checks, except lblUserGroupTitle in DisplayControls.
        /// </summary>
        protected override void AttachChildControls()
        {
            grdGroupList = (GridView)FindControl("grdGroupList");
            uploadImageUrl = (FileUpload)FindControl("uploadImageUrl");
            txtaddTitle = (TextBox)FindControl("txtaddTitle");
            txtaddDisplaySequence = (TextBox)FindControl("txtaddDisplaySequence");
            txtaddLinkUrl = (TextBox)FindControl("txtaddLinkUrl");
            radioShowLinks = (YesNoRadioButtonList)FindControl("radioShowLinks");
            lblUserGroupTitle = (Label)FindControl("lblUserGroupTitle");
            btnSubmitLinks = ButtonManager.Create(FindControl("btnSubmitLinks"));
            lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));
            btnCancel = ButtonManager.Create(FindControl("btnCancel"));
            imgPic = (ResizeableImage)FindControl("imgPic");
            btnPicDelete = (ImageLinkButton)FindControl("btnPicDelete");

            // Runs before any postback event handler, so titles and button text follow the
            // SelectedIndex restored from view state; handlers that change the mode call it again.
            DisplayControls();

            grdGroupList.RowCommand += grdGroupList_RowCommand;
            grdGroupList.RowEditing += grdGroupList_RowEditing;
            grdGroupList.RowDeleting += grdGroupList_RowDeleting;

            btnSubmitLinks.Click += btnSubmitLinks_Click;
            btnCancel.Click += btnCancel_Click;
            lkbtnDeleteCheck.Click += lkbtnDeleteCheck_Click;
            btnPicDelete.Click += btnPicDelete_Click;

            // The grid is bound only on first load; on postback its rows and DataKeys come back
            // from view state, and the row and button handlers read them from there.
            if (!Page.IsPostBack)
            {
                BindFriendlyLinks();
            }

            // Registered on every request, postbacks included.
            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Clears the image of the link under edit. It reads the id from ViewState["LinkId"], which
        /// only RowEditing sets, so an edit must already have been started.
        /// </summary>
        private void btnPicDelete_Click(object sender, EventArgs e)
        {
            FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink((int)ViewState["LinkId"]);
            // A failure to delete the stored file is swallowed, so the record's ImageUrl is still
            // cleared.
            try
            {
                HiUploader.DeleteImage(friendlyLinksInfo.ImageUrl);
            }
            catch
            {
                // ignored
            }
            // Clears both the record and the preview, so once the update succeeds the visibility
            // checks below come out false and hide the image and its delete button.
            friendlyLinksInfo.ImageUrl = imgPic.ImageUrl = string.Empty;
            bool updateFriendlyLinkSuccess = StoreManager.UpdateFriendlyLink(friendlyLinksInfo);
            if (updateFriendlyLinkSuccess)
            {
                btnPicDelete.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
                imgPic.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
                BindFriendlyLinks();
            }
        }

        private void BindFriendlyLinks()
        {
            IList<FriendlyLinksInfo> friendlyLinks = StoreManager.GetFriendlyLinks();
            grdGroupList.DataSource = friendlyLinks;
            grdGroupList.DataBind();
        }

        private void grdGroupList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // DataKeys holds each row's link id; the form is filled from a fresh StoreManager
            // read, not from the grid cells.
            int linkId = (int)grdGroupList.DataKeys[e.NewEditIndex].Value;
            FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink(linkId);

            txtaddTitle.Text = friendlyLinksInfo.Title;
            // Invariant culture writes the sequence number without culture-specific formatting.
            txtaddDisplaySequence.Text = friendlyLinksInfo.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            txtaddLinkUrl.Text = friendlyLinksInfo.LinkUrl;
            radioShowLinks.SelectedValue = friendlyLinksInfo.Visible;
            imgPic.ImageUrl = friendlyLinksInfo.ImageUrl;
            ViewState["LinkId"] = friendlyLinksInfo.LinkId;
            // Setting SelectedIndex makes IsCreateNew false and puts the form in edit mode;
            // DisplayControls then shows Cancel, the save caption and the image if the link has
            // one.
            grdGroupList.SelectedIndex = e.NewEditIndex;
            BindFriendlyLinks();
            DisplayControls();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // CancelEdit returns the form to add mode with default values; the rebind then drops
            // the row highlight.
            CancelEdit();
            BindFriendlyLinks();
        }

        /// <summary>
        /// The form leaves edit mode and is cleared only after a successful update; on failure it
        /// keeps the user's input and the edit state.
        /// </summary>
        private void UpdateFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            bool updateFriendlyLinkSuccess = StoreManager.UpdateFriendlyLink(friendlyLink);
            if (updateFriendlyLinkSuccess)
            {
                imgPic.ImageUrl = string.Empty;
                CancelEdit();
                BindFriendlyLinks();

                ShowMsg("修改友情链接信息成功", true);
            }
            else
            {
                ShowMsg("修改友情链接信息失败", false);
            }
        }

        private void grdGroupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The link is read before deletion so that its ImageUrl is still known for removing
            // the file afterwards.
            int linkId = (int)grdGroupList.DataKeys[e.RowIndex].Value;
            FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink(linkId);
            // A positive count from FriendlyLinkDelete is taken as success; only then is the image
            // file removed, and any failure there is ignored.
            if (StoreManager.FriendlyLinkDelete(linkId) > 0)
            {
                try
                {
                    HiUploader.DeleteImage(friendlyLinksInfo.ImageUrl);
                }
                catch
                {
                    //ignored
                }
                BindFriendlyLinks();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_DeleteFriendlyLink_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        /// <summary>
        /// Deletes each checked row in turn. Every checked row adds to checkCount, and successCount
        /// rises only after both the record delete and the image delete return without an
        /// exception. With three checked rows where one record delete returns 0, checkCount is 3,
        /// successCount is at most 2, and the success message is still shown.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkCount = 0;
            int successCount = 0;
            foreach (GridViewRow row in grdGroupList.Rows)
            {
                var checkProduct = (CheckBox)row.FindControl("checkboxCol");
                if (checkProduct.Checked)
                {
                    checkCount++;
                    var linksId = Convert.ToInt32(grdGroupList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink(linksId);
                    if (StoreManager.FriendlyLinkDelete(linksId) > 0)
                    {
                        try
                        {
                            HiUploader.DeleteImage(friendlyLinksInfo.ImageUrl);
                            successCount++;
                        }
                        catch
                        {
                            //ignored
                        }
                    }
                }
            }
            // No checked rows gives one message; checked rows with none counted as deleted gives
            // another. The extra true argument is passed to ShowMsg only in these two cases.
            if (checkCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_NoChoise"), false, true);
                return;
            }
            if (successCount == 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_NoDelete"), false, true);
                return;
            }
            // Edit mode is left as well, since the link being edited may just have been deleted.
            CancelEdit();
            DisplayControls();
            BindFriendlyLinks();
            ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_DeleteFriendlyLink_Success"), true);
        }

        /// <summary>
        /// Saves the form as a new link when IsCreateNew is true, and otherwise as an update of the
        /// link whose id ViewState["LinkId"] holds.
        /// </summary>
        private void btnSubmitLinks_Click(object sender, EventArgs e)
        {
            string imageUrl = string.Empty;
            string linkUrl = "";
            if (!string.IsNullOrEmpty(txtaddLinkUrl.Text) && txtaddLinkUrl.Text.IndexOf("http://") < 0 && txtaddLinkUrl.Text.IndexOf("https://") < 0)
            {
                linkUrl = "http://" + txtaddLinkUrl.Text;
            }
            else if (!string.IsNullOrEmpty(txtaddLinkUrl.Text))
            {
                linkUrl = txtaddLinkUrl.Text;
            }
            if (IsCreateNew)
            {
                // A new link needs an uploaded image or a non-blank title, at least one of the
                // two.
                if (!uploadImageUrl.HasFile && string.IsNullOrEmpty(txtaddTitle.Text.Trim()))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_ImageUrl"), false);
                    return;
                }
                if (uploadImageUrl.HasFile)
                {
                    try
                    {
                        imageUrl = HiUploader.UploadLinkImage(uploadImageUrl.PostedFile);
                    }
                    catch
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // The link URL and title are HTML-encoded before storing, and the display sequence
                // is parsed with 0 passed as SafeInt's fallback.
                var friendlyLinksInfo = new FriendlyLinksInfo
                {
                    ImageUrl = imageUrl,
                    LinkUrl = Globals.HtmlEncode(linkUrl),
                    Title = Globals.HtmlEncode(txtaddTitle.Text.Trim()),
                    Visible = radioShowLinks.SelectedValue,
                    DisplaySequence = Globals.SafeInt(txtaddDisplaySequence.Text, 0)
                };

                AddNewFriendlyLink(friendlyLinksInfo);
                // Reset runs whether or not the create succeeded, so a failed add also clears the
                // form.
                Reset();
            }
            else
            {
                if (uploadImageUrl.HasFile)
                {
                    try
                    {
                        imageUrl = HiUploader.UploadLinkImage(uploadImageUrl.PostedFile);
                    }
                    catch
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }
                // ViewState["LinkId"] must be present here; edit mode is entered only through
                // RowEditing, which sets it.
                int linkId = Globals.SafeInt(ViewState["LinkId"].ToString(), 0);
                FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink(linkId);
                // Without a new upload the stored image is kept, so the check below can pass on an
                // existing image even when the title is blanked.
                friendlyLinksInfo.ImageUrl = uploadImageUrl.HasFile ? imageUrl : friendlyLinksInfo.ImageUrl;
                friendlyLinksInfo.LinkUrl = Globals.HtmlEncode(linkUrl);
                friendlyLinksInfo.Title = Globals.HtmlEncode(txtaddTitle.Text.Trim());
                friendlyLinksInfo.Visible = radioShowLinks.SelectedValue;
                friendlyLinksInfo.DisplaySequence = Globals.SafeInt(txtaddDisplaySequence.Text, 0);
                if (string.IsNullOrEmpty(friendlyLinksInfo.ImageUrl) && string.IsNullOrEmpty(friendlyLinksInfo.Title))
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_ImageUrl"), false);
                    return;
                }
                UpdateFriendlyLink(friendlyLinksInfo);
            }
        }

        /// <summary>
        /// On success the grid is rebound to show the new link; the caller resets the form either
        /// way.
        /// </summary>
        private void AddNewFriendlyLink(FriendlyLinksInfo friendlyLink)
        {
            bool createFriendlyLinkSuccess = StoreManager.CreateFriendlyLink(friendlyLink);
            if (createFriendlyLinkSuccess)
            {
                BindFriendlyLinks();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_AddFriendlyLink_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_UnKnowError"), false);
            }
        }

        private void grdGroupList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row index comes from the naming container of the control that raised the
            // command, and DataKeys maps that index to the link id.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
            int linksId = (int)grdGroupList.DataKeys[rowIndex].Value;
            // "SetYesOrNo" flips the Visible flag and saves it; the result of the update is not
            // checked.
            if (e.CommandName == "SetYesOrNo")
            {
                FriendlyLinksInfo friendlyLinksInfo = StoreManager.GetFriendlyLink(linksId);
                {
                    if (friendlyLinksInfo.Visible)
                    {
                        friendlyLinksInfo.Visible = false;
                    }
                    else
                    {
                        friendlyLinksInfo.Visible = true;
                    }
                }
                StoreManager.UpdateFriendlyLink(friendlyLinksInfo);
                BindFriendlyLinks();
            }
            else if (e.CommandName == "Fall")
            {
                // StoreManager performs the move itself; the grid is then rebound to show the new
                // order.
                if (rowIndex != grdGroupList.Rows.Count)
                {
                    StoreManager.DESCFriendlyLinkDisplaySequence(linksId);
                    BindFriendlyLinks();
                }

            }
            else if (e.CommandName == "Rise")
            {
                // The first row is not moved up.
                if (rowIndex != 0)
                {
                    StoreManager.ASCFriendlyLinkDisplaySequence(linksId);
                    BindFriendlyLinks();
                }
            }
        }

        #region 辅助方法


        /// <summary>
        /// Brings the form in line with the mode: Cancel appears only in edit mode, and the heading
        /// and submit caption come from the add or edit resources. The image and its delete button
        /// appear only when imgPic has a URL. lblUserGroupTitle is the only control checked for
        /// null, so the template may leave it out.
        /// </summary>
        private void DisplayControls()
        {
            btnCancel.Visible = !IsCreateNew;

            if (IsCreateNew)
            {
                if (lblUserGroupTitle != null) lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Title_AddUserGroup");
                btnSubmitLinks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                if (lblUserGroupTitle != null) lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Title_PostUserGroup");
                btnSubmitLinks.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
            btnPicDelete.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
            imgPic.Visible = !string.IsNullOrEmpty(imgPic.ImageUrl);
        }

        /// <summary>
        /// True when no grid row is selected (SelectedIndex -1); CancelEdit sets it back to -1, and
        /// RowEditing sets it to the edited row.
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return grdGroupList.SelectedIndex < 0;
            }
        }

        /// <summary>
        /// 重置所有的信息
        /// </summary>
        private void Reset()
        {
            txtaddTitle.Text = string.Empty;
            // The link box is prefilled with the scheme and the sequence with 1, ready for the
            // next add.
            txtaddLinkUrl.Text = "http://";
            radioShowLinks.SelectedValue = true;
            txtaddDisplaySequence.Text = "1";
            imgPic.ImageUrl = string.Empty;
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        private void CancelEdit()
        {
            // Setting -1 makes IsCreateNew true again before DisplayControls runs.
            grdGroupList.SelectedIndex = -1;
            Reset();
            DisplayControls();

        }
        #endregion
    }
}
