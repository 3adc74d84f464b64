/*
 * Admin page that manages a list of links with images, shown in a grid beside one form that serves
 * both adding and editing. The grid's SelectedIndex is the mode switch: below zero the form adds a
 * new link, otherwise it edits the selected row. RowEditing stores the edited link's ID and image
 * path in ViewState so the later submit can rebuild the record. Images go through HiUploader, and
 * an old image is deleted only after its record has been updated or removed. Deletes can be single
 * or bulk, visibility can be toggled, and rows can be moved up or down through row commands.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
	public class FriendlyLinks : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// The grid's DataKeys hold each row's link ID, and its SelectedIndex also tells
		/// IsCreateNew which mode the form is in.
		/// </summary>
		private GridView grdGroupList;

		private Label lblUserGroupTitle;

		private FileUpload uploadImageUrl;

		private TextBox txtaddTitle;

		private TextBox txtaddDisplaySequence;

		private TextBox txtaddLinkUrl;

		private YesNoRadioButtonList radioShowLinks;

		private IButton lkbtnDeleteCheck;

		private IButton btnSubmitLinks;

		private IButton btnCancel;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Shop/Skin-FriendlyLinks.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdGroupList = (GridView)this.FindControl("grdGroupList");
			this.uploadImageUrl = (FileUpload)this.FindControl("uploadImageUrl");
			this.txtaddTitle = (TextBox)this.FindControl("txtaddTitle");
			this.txtaddDisplaySequence = (TextBox)this.FindControl("txtaddDisplaySequence");
			this.txtaddLinkUrl = (TextBox)this.FindControl("txtaddLinkUrl");
			this.radioShowLinks = (YesNoRadioButtonList)this.FindControl("radioShowLinks");
			this.lblUserGroupTitle = (Label)this.FindControl("lblUserGroupTitle");
			this.btnSubmitLinks = ButtonManager.Create(this.FindControl("btnSubmitLinks"));
			this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
			this.btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
			// Sets the title and button captions for the current mode on each request. Handlers
			// that change the mode call DisplayControls again afterwards.
			this.DisplayControls();
			this.grdGroupList.RowCommand += new GridViewCommandEventHandler(this.grdGroupList_RowCommand);
			this.grdGroupList.RowEditing += new GridViewEditEventHandler(this.grdGroupList_RowEditing);
			this.grdGroupList.RowDeleting += new GridViewDeleteEventHandler(this.grdGroupList_RowDeleting);
			this.btnSubmitLinks.Click += new EventHandler(this.btnSubmitLinks_Click);
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
			if (!base.Page.IsPostBack)
			{
				this.BindFriendlyLinks();
			}
			// This registration sits outside the IsPostBack check, so the checkbox column's client
			// script is registered on postbacks too.
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}

		private void BindFriendlyLinks()
		{
			IList<FriendlyLinksInfo> friendlyLinks = SalesManager.GetFriendlyLinks();
			this.grdGroupList.DataSource = friendlyLinks;
			this.grdGroupList.DataBind();
		}

		/// <summary>
		/// Fills the form from the stored link and keeps LinkId and ImageUrl in ViewState for
		/// btnSubmitLinks_Click. The handler selects the row instead of setting EditIndex, so the
		/// grid stays in display mode, and the new selection turns the form into save mode.
		/// </summary>
		private void grdGroupList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			FriendlyLinksInfo friendlyLink = SalesManager.GetFriendlyLink((int)this.grdGroupList.DataKeys[e.NewEditIndex].Value);
			this.txtaddTitle.Text = friendlyLink.Title;
			this.txtaddDisplaySequence.Text = friendlyLink.DisplaySequence.ToString(CultureInfo.InvariantCulture);
			this.txtaddLinkUrl.Text = friendlyLink.LinkUrl;
			this.radioShowLinks.SelectedValue = friendlyLink.Visible;
			base.ViewState["LinkId"] = friendlyLink.LinkId;
			base.ViewState["ImageUrl"] = friendlyLink.ImageUrl;
			this.grdGroupList.SelectedIndex = e.NewEditIndex;
			this.BindFriendlyLinks();
			this.DisplayControls();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// CancelEdit clears the selection and the form. The rebind then redraws the grid
			// without a selected row.
			this.CancelEdit();
			this.BindFriendlyLinks();
		}

		/// <summary>
		/// Validates the link with the Enterprise Library validator and joins every formatted
		/// message into one error text. On success, the image that was current when editing began
		/// is deleted when it differs from the link's new ImageUrl. For example, old "a.jpg" and a
		/// new upload "b.jpg" delete a.jpg, while no upload keeps the same path and deletes
		/// nothing. Image delete failures are swallowed, so the form still returns to add mode.
		/// </summary>
		private void UpdateFriendlyLink(FriendlyLinksInfo friendlyLink)
		{
			ValidationResults validationResults = Validation.Validate<FriendlyLinksInfo>(friendlyLink);
			string text = string.Empty;
			if (!validationResults.IsValid)
			{
                foreach (ValidationResult current in validationResults)
				{
                    text += Formatter.FormatErrorMessage(current.Message);
				}
				this.ShowMsg(text, false);
				return;
			}
			FriendlyLinksActionStatus friendlyLinksActionStatus = SalesManager.UpdateFriendlyLink(friendlyLink);
			if (friendlyLinksActionStatus == FriendlyLinksActionStatus.Success)
			{
				string oldImageUrl = (string)base.ViewState["ImageUrl"];
				if (!string.IsNullOrEmpty(oldImageUrl) && oldImageUrl != friendlyLink.ImageUrl)
				{
					try
					{
						HiUploader.DeleteImage(oldImageUrl);
					}
					catch
					{
					}
				}
				this.CancelEdit();
				this.BindFriendlyLinks();
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_UnKnowError"), false);
		}

		/// <summary>
		/// The link is fetched before its row is deleted so that its image path is still known. The
		/// image is removed only if FriendlyLinkDelete reports more than zero affected rows.
		/// </summary>
		private void grdGroupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int friendlyLinkId = (int)this.grdGroupList.DataKeys[e.RowIndex].Value;
			FriendlyLinksInfo friendlyLink = SalesManager.GetFriendlyLink(friendlyLinkId);
			if (SalesManager.FriendlyLinkDelete(friendlyLinkId) > 0)
			{
				try
				{
					HiUploader.DeleteImage(friendlyLink.ImageUrl);
				}
				catch
				{
				}
				this.BindFriendlyLinks();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_DeleteFriendlyLink_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_UnKnowError"), false);
		}

		/// <summary>
		/// num counts checked rows, and num3 holds the current row's link ID. num2 counts rows
		/// whose record was deleted and whose image delete did not throw. For example, three
		/// checked rows with two full deletions give num = 3 and num2 = 2, which leads to the
		/// success path.
		/// </summary>
		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			foreach (GridViewRow gridViewRow in this.grdGroupList.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					num++;
					num3 = Convert.ToInt32(this.grdGroupList.DataKeys[gridViewRow.RowIndex].Value, CultureInfo.InvariantCulture);
					FriendlyLinksInfo friendlyLink = SalesManager.GetFriendlyLink(num3);
					if (SalesManager.FriendlyLinkDelete(num3) > 0)
					{
						try
						{
							HiUploader.DeleteImage(friendlyLink.ImageUrl);
							num2++;
						}
						catch
						{
						}
					}
				}
			}
			// No checked rows gives the NoChoise message. Checked rows with num2 still at zero
			// give NoDelete.
			if (num == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_NoChoise"), false, true);
				return;
			}
			if (num2 == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_NoDelete"), false, true);
				return;
			}
			this.CancelEdit();
			this.DisplayControls();
			this.BindFriendlyLinks();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_DeleteFriendlyLink_Success"), true);
		}

		private void btnSubmitLinks_Click(object sender, EventArgs e)
		{
			string text = string.Empty;
			int? num = null;
			string linkUrl = "";
			if (!string.IsNullOrEmpty(this.txtaddLinkUrl.Text) && this.txtaddLinkUrl.Text.IndexOf("http://") < 0 && this.txtaddLinkUrl.Text.IndexOf("https://") < 0)
			{
				linkUrl = "http://" + this.txtaddLinkUrl.Text;
			}
			else if (!string.IsNullOrEmpty(this.txtaddLinkUrl.Text))
			{
				linkUrl = this.txtaddLinkUrl.Text;
			}
			if (this.IsCreateNew)
			{
				// A new link must come with an uploaded image; without one, only the error message
				// is shown.
				if (!this.uploadImageUrl.HasFile)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_ImageUrl"), false);
				}
				else
				{
					try
					{
						text = HiUploader.UploadImage(this.uploadImageUrl.PostedFile);
					}
					catch
					{
						this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_ImageUrl"), false);
						return;
					}
					// A null ID marks the record as new. The URL and title are HTML-encoded, and
					// the display sequence passes 0 to SafeInt as its default.
					FriendlyLinksInfo friendlyLink = new FriendlyLinksInfo(num, text, Globals.HtmlEncode(linkUrl), Globals.HtmlEncode(this.txtaddTitle.Text.Trim()), this.radioShowLinks.SelectedValue, Globals.SafeInt(this.txtaddDisplaySequence.Text, 0));
					this.AddNewFriendlyLink(friendlyLink);
					// The form is reset after the add call returns, whichever way that call ended.
					this.Reset();
					return;
				}
			}
			else
			{
				// The new image is uploaded first, and the old one is deleted only after the
				// update succeeds.
				text = (string)base.ViewState["ImageUrl"];
				if (this.uploadImageUrl.HasFile)
				{
					try
					{
						text = HiUploader.UploadImage(this.uploadImageUrl.PostedFile);
					}
					catch
					{
						this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_ImageUrl"), false);
						return;
					}
				}
				// LinkId comes from the ViewState entry written by RowEditing. text is the
				// previous image path unless a new file was just uploaded.
				FriendlyLinksInfo friendlyLink2 = new FriendlyLinksInfo((int)base.ViewState["LinkId"], text, Globals.HtmlEncode(linkUrl), Globals.HtmlEncode(this.txtaddTitle.Text.Trim()), this.radioShowLinks.SelectedValue, Globals.SafeInt(this.txtaddDisplaySequence.Text, 0));
				this.UpdateFriendlyLink(friendlyLink2);
			}
		}

		/// <summary>
		/// Uses the same validation as UpdateFriendlyLink. On success it rebinds the grid so the
		/// new link shows up, then reports success.
		/// </summary>
		private void AddNewFriendlyLink(FriendlyLinksInfo friendlyLink)
		{
			ValidationResults validationResults = Validation.Validate<FriendlyLinksInfo>(friendlyLink);
			string text = string.Empty;
			if (!validationResults.IsValid)
			{
                foreach (ValidationResult current in validationResults)
				{
                    text += Formatter.FormatErrorMessage(current.Message);
				}
				this.ShowMsg(text, false);
				return;
			}
			FriendlyLinksActionStatus friendlyLinksActionStatus = SalesManager.CreateFriendlyLink(friendlyLink);
			if (friendlyLinksActionStatus == FriendlyLinksActionStatus.Success)
			{
				this.BindFriendlyLinks();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Message_AddFriendlyLink_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_ErrorMessage_UnKnowError"), false);
		}

		private void grdGroupList_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The row index comes from the command source's naming container. The link ID is
			// looked up from DataKeys before the command name is checked.
			int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;
			int friendlyLinkId = (int)this.grdGroupList.DataKeys[rowIndex].Value;
            // SetYesOrNo flips the stored Visible flag and saves the whole record back.
            if (e.CommandName == "SetYesOrNo")
			{
				FriendlyLinksInfo friendlyLink = SalesManager.GetFriendlyLink(friendlyLinkId);
				if (friendlyLink.Visible)
				{
					friendlyLink.Visible = false;
				}
				else
				{
					friendlyLink.Visible = true;
				}
				SalesManager.UpdateFriendlyLink(friendlyLink);
				this.BindFriendlyLinks();
				return;
			}
			if (e.CommandName == "Fall")
			{
				// Fall does nothing on the last row, and Rise does nothing on the first, so
				// neither is applied past the ends of the list.
				if (rowIndex != this.grdGroupList.Rows.Count - 1)
				{
					SalesManager.DESCFriendlyLinkDisplaySequence(friendlyLinkId);
					this.BindFriendlyLinks();
					return;
				}
			}
			else if (e.CommandName == "Rise" && rowIndex != 0)
			{
				SalesManager.ASCFriendlyLinkDisplaySequence(friendlyLinkId);
				this.BindFriendlyLinks();
			}
		}

		private void DisplayControls()
		{
			((IText)this.btnCancel).Visible = !this.IsCreateNew;
			if (this.IsCreateNew)
			{
				if (this.lblUserGroupTitle != null)
				{
					this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Title_AddUserGroup");
				}
				((IText)this.btnSubmitLinks).Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
				return;
			}
			if (this.lblUserGroupTitle != null)
			{
				this.lblUserGroupTitle.Text = (string)HttpContext.GetGlobalResourceObject("FriendlyLink", "IDS_Title_PostUserGroup");
			}
			((IText)this.btnSubmitLinks).Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
		}

		private bool IsCreateNew
		{
			get
			{
				// -1 is the value CancelEdit sets to return to add mode.
				return this.grdGroupList.SelectedIndex < 0;
			}
		}

		private void Reset()
		{
			this.txtaddTitle.Text = string.Empty;
			this.txtaddLinkUrl.Text = "http://";
			this.radioShowLinks.SelectedValue = true;
			this.txtaddDisplaySequence.Text = "1";
		}

		private void CancelEdit()
		{
			// The selection is cleared before DisplayControls runs, so the captions switch back to
			// add mode.
			this.grdGroupList.SelectedIndex = -1;
			this.Reset();
			this.DisplayControls();
		}
	}
}
