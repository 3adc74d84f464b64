/*
 * Lets an administrator list, add, edit and delete the advertisements of one advertising position,
 * whose id comes from the "advPositionId" query string on every request. AttachChildControls wires
 * the grid and button events and, on first load only, shows the position name and binds the grid.
 * One form is shared by adding and editing: RowEditing fills it and switches the submit button's
 * CommandName to "Update", and ToAdd switches it back to "Add". btnSubmitAd_Click builds an
 * AdvertisementInfo from the form and sends it to Add or Update according to that CommandName.
 * Each of them uploads the image, validates, saves and then rebinds the grid.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Web;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true)]
	public class Advertisements : AdminFramedTemplatedWebControl
	{
		private Label lblAdvPositions;
		private ImageLinkButton lkbDeleteCheck;
		private GridView grdAdvertisement;
		private Literal litAddAdvertisements;
		/// <summary>
		/// Holds the id of the advertisement being edited; Update reads it back on the postback
		/// that saves the form.
		/// </summary>
		private Label lblAdvertisementId;
		private DefaultButtonTextBox txtAddAdvertisementName;
		private TextBox txtAlternateText;
		private FileUpload uploadedImageUrl;
		private TextBox txtNavigateUrl;
		private TextBox txtImpressions;
		private Button btnAddAdvertisement;
		private Button btnCanel;
		protected override void OnInit(EventArgs e)
		{
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/Shop/Skin-Advertisements.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// Event handlers are attached on every request so that postback events reach them. The
		/// label and the grid are filled only on the first load, and later requests rely on the
		/// controls' view state.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.lblAdvPositions = (Label)FindControl("lblAdvPositions");
			this.lkbDeleteCheck = (ImageLinkButton)FindControl("lkbDeleteCheck");
			this.grdAdvertisement = (GridView)FindControl("grdAdvertisement");
			this.litAddAdvertisements = (Literal)FindControl("litAddAdvertisements");
			this.lblAdvertisementId = (Label)FindControl("lblAdvertisementId");
			this.txtAddAdvertisementName = (DefaultButtonTextBox)FindControl("txtAddAdvertisementName");
			this.txtAlternateText = (TextBox)FindControl("txtAlternateText");
			this.uploadedImageUrl = (FileUpload)FindControl("uploadedImageUrl");
			this.txtNavigateUrl = (TextBox)FindControl("txtNavigateUrl");
			this.txtImpressions = (TextBox)FindControl("txtImpressions");
			this.btnAddAdvertisement = (Button)FindControl("btnAddAdvertisement");
			this.btnCanel = (Button)FindControl("btnCanel");

			this.grdAdvertisement.RowDataBound += new GridViewRowEventHandler(grdAdvertisement_RowDataBound);
			this.grdAdvertisement.RowDeleting += new GridViewDeleteEventHandler(grdAdvertisement_RowDeleting);
			this.grdAdvertisement.RowEditing += new GridViewEditEventHandler(grdAdvertisement_RowEditing);
			this.lkbDeleteCheck.Click += new EventHandler(lkbDeleteCheck_Click);
			this.btnAddAdvertisement.Click += new EventHandler(btnSubmitAd_Click);
			this.btnCanel.Click += new EventHandler(btnCanel_Click);

			if (!Page.IsPostBack)
			{
				// A missing query-string value converts to 0 here rather than throwing.
				long advPositionId = Convert.ToInt64(Page.Request.QueryString["advPositionId"]);
				AdvPositionInfo advPosition = Sales.GetAdvPositionById(advPositionId);

				if (this.lblAdvPositions != null)
				{
					this.lblAdvPositions.Text = string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_FromField_lblAdvertisements"), new object[] { advPosition.AdvPositionName });
				}
				this.BindAdvertisement();
			}
		}

		/// <summary>
		/// Only data rows get the handler; header and footer rows are skipped.
		/// </summary>
		private void grdAdvertisement_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				long advPositionId = Convert.ToInt64(Page.Request.QueryString["advPositionId"]);
				AdvPositionInfo advPosition = Sales.GetAdvPositionById(advPositionId);

				Common_Image image = (Common_Image)e.Row.FindControl("imgUrl");
				if (image != null)
				{
					StringBuilder builder = new StringBuilder();
					// The preview is limited to half the position's size, using integer division:
					// a 300x125 position gives "ResizeImage(this, 150, 62);".
					builder.AppendFormat("ResizeImage(this, {0}, {1});", advPosition.Width / 2, advPosition.Height / 2);
					image.Attributes.Add("onload", builder.ToString());
				}
			}
		}

		/// <summary>
		/// The grid is not put into edit mode. The selected row's record is loaded into the shared
		/// form instead, and the row's data key is used as the advertisement id.
		/// </summary>
		private void grdAdvertisement_RowEditing(object sender, GridViewEditEventArgs e)
		{
			this.grdAdvertisement.SelectedIndex = e.NewEditIndex;
			long adPositionId = (long)grdAdvertisement.DataKeys[e.NewEditIndex].Value;
			AdvertisementInfo advertisement = Sales.GetAdvertisementById(adPositionId);
			this.lblAdvertisementId.Text = advertisement.AdvertisementId.ToString();
			this.txtAddAdvertisementName.Text = HiContext.Current.Context.Server.HtmlDecode(advertisement.AdvertisementName);
			this.txtAlternateText.Text = HiContext.Current.Context.Server.HtmlDecode(advertisement.AlternateText);
			this.txtNavigateUrl.Text = HiContext.Current.Context.Server.HtmlDecode(advertisement.NavigateUrl);
			this.txtImpressions.Text = advertisement.Impressions.ToString();

			// Keeps the current image path across the postback, so Update can keep it when no new
			// file is uploaded, or delete it once a new one is saved.
			this.ViewState["uploadedImageUrl"] = advertisement.ImageUrl;

			this.btnCanel.Visible = true;
			this.btnAddAdvertisement.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Button_UpdateAdvertisement");
			this.btnAddAdvertisement.CommandName = "Update";
			this.litAddAdvertisements.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Literal_UpdateAdvertisements");
		}

		private void grdAdvertisement_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			long adId = (long)grdAdvertisement.DataKeys[e.RowIndex].Value;
			if (SalesManager.DeleteAdvertisement(adId) > 0)
			{
				BindAdvertisement();
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvPosition_Success"), true);
				return;
			}
			ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvPosition_Error"), false);
		}

		/// <summary>
		/// Deletes every checked row one by one. The first counter counts checked rows and the
		/// second counts deletions that reported success, so 3 checked with 2 deleted shows the
		/// success message with 2.
		/// </summary>
		private void lkbDeleteCheck_Click(object sender, EventArgs e)
		{
			int num = 0;
			int num2 = 0;
			foreach (GridViewRow row in grdAdvertisement.Rows)
			{
				long advertisementId = (long)grdAdvertisement.DataKeys[row.RowIndex].Value;
				AdvertisementInfo adv = Sales.GetAdvertisementById(advertisementId);
				CheckBox box = (CheckBox)row.FindControl("checkboxCol");
				if (box.Checked)
				{
					num++;
					if (SalesManager.DeleteAdvertisement(advertisementId) > 0)
					{
						num2++;
					}
				}
			}
			// With nothing checked, or nothing deleted, the grid is not rebound.
			if (num == 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_UnCheck"), false, true);
			}
			else if (num2 == 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvertisement_Error"), false);
			}
			else
			{
				BindAdvertisement();
				ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_DeleteAdvertisements_Success"), new object[] { num2 }), true);
			}
		}

		/// <summary>
		/// A new advertisement must have an image. The file is uploaded and sized to the position's
		/// width and height before validation, and any upload exception ends the add with an error
		/// message.
		/// </summary>
		private void Add(AdvertisementInfo advertisement)
		{
			if (this.uploadedImageUrl.HasFile)
			{
				AdvPositionInfo advPosition = Sales.GetAdvPositionById(advertisement.AdvPositionId);
				try
				{
					advertisement.ImageUrl = HiUploader.UploadImage(this.uploadedImageUrl.PostedFile, advPosition.Width, advPosition.Height);
				}
				catch
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_uploadedImage_Error"), false);
					return;
				}
			}
			else
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_ImagerUrl_Null"), false);
				return;
			}
			
			if (!this.Validate(advertisement))
			{
				return;
			}
			if (SalesManager.CreateAdvertisement(advertisement) > 0)
			{
				BindAdvertisement();
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_AddAdvertisement_Success"), true);
				this.txtAddAdvertisementName.Text = string.Empty;
				this.txtAlternateText.Text = string.Empty;
				this.txtNavigateUrl.Text = string.Empty;
				return;
			}
			ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_AddAdvertisement_Error"), false);
		}

		/// <summary>
		/// The id comes from the label filled by RowEditing, so this must follow an edit on an
		/// earlier request.
		/// </summary>
		private void Update(AdvertisementInfo advertisement)
		{
			advertisement.AdvertisementId = Convert.ToInt64(this.lblAdvertisementId.Text.Trim());
			if (this.uploadedImageUrl.HasFile)
			{
				AdvPositionInfo advPosition = Sales.GetAdvPositionById(advertisement.AdvPositionId);
				try
				{
					advertisement.ImageUrl = HiUploader.UploadImage(this.uploadedImageUrl.PostedFile, advPosition.Width, advPosition.Height);
					// The old file is removed only after the record update succeeds.
				}
				catch
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_uploadedImage_Error"), false);
					return;
				}
			}
			else
			{
				// With no new file, the image path saved in view state by RowEditing is kept.
				advertisement.ImageUrl = (string)this.ViewState["uploadedImageUrl"];
			}
			if (!this.Validate(advertisement))
			{
				return;
			}
			if (SalesManager.UpdateAdvertisement(advertisement) > 0)
			{
				// The previous image is deleted only when a new file replaced it and an earlier
				// path was recorded.
				if (this.uploadedImageUrl.HasFile && this.ViewState["uploadedImageUrl"] != null)
				{
					HiUploader.DeleteImage((string)this.ViewState["uploadedImageUrl"]);
				}
				this.grdAdvertisement.SelectedIndex = -1;
				this.BindAdvertisement();
				// After a successful save the form returns to add mode; on failure it stays in
				// update mode so the user can retry.
				this.ToAdd();
			}
			else
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Message_UpdateAdvertisement_Error"), false);
			}
		}

		/// <summary>
		/// Runs the validation rules on the entity. On failure it joins the formatted message of
		/// every broken rule into one message, starting from null, which concatenates as empty.
		/// </summary>
		private bool Validate(AdvertisementInfo advertisement)
		{
			bool flag = true;
			ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<AdvertisementInfo>(advertisement);
			if (!results.IsValid)
			{
				flag = false;
				string msg = null;
				foreach (ValidationResult result in results)
				{
					msg = msg + Formatter.FormatErrorMessage(result.Message);
				}
				this.ShowMsg(msg, false);
			}
			return flag;
		}

		/// <summary>
		/// Text fields are trimmed and HTML-encoded before they are stored, and RowEditing decodes
		/// them again. The alternate text is set only when it is not blank.
		/// </summary>
		private void btnSubmitAd_Click(object sender, EventArgs e)
		{
			AdvertisementInfo advertisement = new AdvertisementInfo();
			advertisement.AdvPositionId = Convert.ToInt64(Page.Request.QueryString["advPositionId"]);
			advertisement.AdvertisementName = HiContext.Current.Context.Server.HtmlEncode(this.txtAddAdvertisementName.Text.Trim());
			if (this.txtAlternateText.Text.Trim() != string.Empty)
			{
				advertisement.AlternateText = HiContext.Current.Context.Server.HtmlEncode(this.txtAlternateText.Text.Trim());
			}
			string navigateUrl = HiContext.Current.Context.Server.HtmlEncode(this.txtNavigateUrl.Text.Trim());
			advertisement.NavigateUrl = navigateUrl;
			// Non-numeric impressions text is passed with 0 as the fallback.
			advertisement.Impressions = Globals.SafeInt(txtImpressions.Text.Trim(), 0);

			// Any CommandName other than "Add" or "Update" does nothing.
			if (this.btnAddAdvertisement.CommandName == "Add")
			{
				this.Add(advertisement);
			}
			else if (this.btnAddAdvertisement.CommandName == "Update")
			{
				this.Update(advertisement);
			}
		}
		private void btnCanel_Click(object sender, EventArgs e)
		{
			this.grdAdvertisement.SelectedIndex = -1;
			this.BindAdvertisement();
			this.ToAdd();
		}
		/// <summary>
		/// Clears the form and restores the add-mode captions and command, and hides the cancel
		/// button.
		/// </summary>
		private void ToAdd()
		{
			this.txtAddAdvertisementName.Text = string.Empty;
			this.txtAlternateText.Text = string.Empty;
			this.txtNavigateUrl.Text = string.Empty;
			this.txtImpressions.Text = string.Empty;
			this.btnCanel.Visible = false;
			this.btnAddAdvertisement.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Button_AddAdvertisement");
			this.btnAddAdvertisement.CommandName = "Add";
			this.litAddAdvertisements.Text = (string)HttpContext.GetGlobalResourceObject("Advertisements", "IDS_Literal_AddAdvertisements");
		}

		private void BindAdvertisement()
		{
			long advPositionId = Convert.ToInt64(Page.Request.QueryString["advPositionId"]);
			this.grdAdvertisement.DataSource = Sales.GetAdvertisements(advPositionId);
			this.grdAdvertisement.DataBind();
			// Runs after each bind so the grid's check-all checkboxes get their client-side events
			// on the form.
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}
	}
}
