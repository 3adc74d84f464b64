/*
 * Provides an admin page control for changing existing advertising slots, using a skin file whose
 * control ids must match the FindControl lookups in AttachChildControls. The grid lists every
 * slot, with its type label and a paste-ready tag. RowEditing copies the chosen slot into the form
 * and records it as the grid's SelectedIndex. The update button builds an AdvPositionInfo from the
 * form, validates it and saves it through SalesManager. Save and cancel both reset SelectedIndex
 * to -1, rebind the grid and blank the form, so grid selection is the only state linking edit to
 * update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// Edits existing advertising slots only. The update button always works on the grid row
	/// selected by RowEditing.
	/// </summary>
	[ParseChildren(true)]
	public class AdvPositions : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// Each field is filled in AttachChildControls; a missing id leaves it null, and a control
		/// of the wrong type makes the cast throw.
		/// </summary>
		private GridView grdAdvPosition;
		private Label lblAdvPositionId;
		private DefaultButtonTextBox txtUpdateAdvPositionName;
		private AdvPositionTypeDropDownList dropShopType;
		private HtmlTableRow trRepeatColumns;
		private TextBox txtRepeatColumns;
		private HtmlTableRow trHightOrWidth;
		private TextBox txtHeight;
		private TextBox txtWidth;
		private HtmlTableRow trAdvHtml;
		private FCKeditor fcContent;
		private Button btnUpdateAdvPosition;
		private Button btnCanel;
		protected override void OnInit(EventArgs e)
		{
			if (null == this.SkinName)
			{
				// Used only when no SkinName is supplied; either path is set before base.OnInit
				// runs.
				this.ExternalSkinFileName = "Admin/Shop/Skin-AdvPositions.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}


		protected override void AttachChildControls()
		{
			this.grdAdvPosition = (GridView)this.FindControl("grdAdvPosition");
			this.lblAdvPositionId = (Label)this.FindControl("lblAdvPositionId");
			this.txtUpdateAdvPositionName = (DefaultButtonTextBox)this.FindControl("txtUpdateAdvPositionName");
			this.dropShopType = (AdvPositionTypeDropDownList)this.FindControl("dropShopType");
			this.trRepeatColumns = (HtmlTableRow)this.FindControl("trRepeatColumns");
			this.txtRepeatColumns = (TextBox)this.FindControl("txtRepeatColumns");
			this.trHightOrWidth = (HtmlTableRow)this.FindControl("trHightOrWidth");
			this.txtHeight = (TextBox)this.FindControl("txtHeight");
			this.txtWidth = (TextBox)this.FindControl("txtWidth");
			this.trAdvHtml = (HtmlTableRow)this.FindControl("trAdvHtml");
			this.fcContent = (FCKeditor)this.FindControl("fcContent");
			this.btnUpdateAdvPosition = (Button)this.FindControl("btnUpdateAdvPosition");
			this.btnCanel = (Button)this.FindControl("btnCanel");

			// Handlers are attached on every request, postbacks included, because ASP.NET does not
			// keep event wiring between requests.
			this.grdAdvPosition.RowDataBound += new GridViewRowEventHandler(grdAdvPosition_RowDataBound);
			this.grdAdvPosition.RowEditing += new GridViewEditEventHandler(grdAdvPosition_RowEditing);
			this.btnUpdateAdvPosition.Click += new EventHandler(btnUpdateAdvPosition_Click);
			this.btnCanel.Click += new EventHandler(btnCanel_Click);
			this.dropShopType.SelectedIndexChanged += new EventHandler(dropShopType_SelectedIndexChanged);
			// On postbacks the grid is not rebound here; BindAdvPosition runs again only after a
			// save or cancel.
			if (!this.Page.IsPostBack)
			{
				this.BindAdvPosition();
			}
		}

		private void grdAdvPosition_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// Each data row makes its own GetAdvPositionById call, keyed by the grid's data
				// key at this row's index.
				long advPositionId = Convert.ToInt64(grdAdvPosition.DataKeys[e.Row.RowIndex].Value);
				AdvPositionInfo advPosition = Sales.GetAdvPositionById(advPositionId);

				Label labelAdv = (Label)e.Row.FindControl("lblAdv");
				Literal advPositionType = (Literal)e.Row.FindControl("litShopType");
				HyperLink hypPositionName = (HyperLink)e.Row.FindControl("lkbAdvPositionName");

				// Shows the control tag to paste into a page, with the slot id filled in.
				labelAdv.Text = string.Format("&ltLanvoza:Common_ShowAds runat=\"server\" AdsID=\"{0}\" /&gt;", advPositionId); ;
				// Slots of any type other than the four banner types show the custom-HTML label
				// and hide the name link.
				if (advPosition.ShowType == AdvPositionType.AdvertisementRotation)
				{
					advPositionType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdRotator");
				}
				else if (advPosition.ShowType == AdvPositionType.FlashAdvertisement)
				{
					advPositionType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_FrashUpdate");
				}
				else if (advPosition.ShowType == AdvPositionType.Horizontal)
				{
					advPositionType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Horizontal");
				}
				else if (advPosition.ShowType == AdvPositionType.Vertical)
				{
					advPositionType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_Vertical");
				}
				else
				{
					// Only this branch changes the name link; banner types leave its visibility as
					// the skin set it.
					hypPositionName.Visible = false;
					advPositionType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_AdvPositionType_AdvHtml");
				 }
			}
		}

		private void grdAdvPosition_RowEditing(object sender, GridViewEditEventArgs e)
		{
			this.grdAdvPosition.SelectedIndex = e.NewEditIndex;
			long advPositionIdId = (long)grdAdvPosition.DataKeys[e.NewEditIndex].Value;
			AdvPositionInfo advPosition = Sales.GetAdvPositionById(advPositionIdId);

			// The type is set before ShowRepeatColumns so the visible rows match this slot.
			this.dropShopType.SelectedValue = advPosition.ShowType;
			this.ShowRepeatColumns();
			// Names are stored HTML-encoded by the update handler, so decoding here shows "A&B"
			// rather than "A&amp;B".
			this.txtUpdateAdvPositionName.Text = HiContext.Current.Context.Server.HtmlDecode(advPosition.AdvPositionName);
			// RepeatColumns can be null after a save with blank columns; an empty int? prints as
			// an empty string, so the box stays blank.
			this.txtRepeatColumns.Text = advPosition.RepeatColumns.ToString();
			this.txtWidth.Text = advPosition.Width.ToString();
			this.txtHeight.Text = advPosition.Height.ToString();
			this.fcContent.Value = advPosition.AdvHtml;

		}

		private void dropShopType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ShowRepeatColumns();
		}

		/// <summary>
		/// Builds a new object from the form rather than editing the fetched one, so only the
		/// fields set below are passed to UpdateAdvPosition.
		/// </summary>
		private void btnUpdateAdvPosition_Click(object sender, EventArgs e)
		{
			AdvPositionInfo advPosition = new AdvPositionInfo();
			// Requires a row chosen for editing. SelectedIndex is -1 after a save or cancel, and
			// DataKeys[-1] throws, so an error is shown instead.
			if (grdAdvPosition.SelectedIndex < 0)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("AdvPositions", "IDS_Message_UpdateAdvPosition_Error"), false);
				return;
			}
			advPosition.AdvPositionId = Convert.ToInt64(grdAdvPosition.DataKeys[grdAdvPosition.SelectedIndex].Value);
			// Encoding here pairs with the decode in RowEditing; "<b>" is stored as "&lt;b&gt;".
			advPosition.AdvPositionName = HiContext.Current.Context.Server.HtmlEncode(this.txtUpdateAdvPositionName.Text.Trim());
			advPosition.ShowType = this.dropShopType.SelectedValue;
			// HTML slots save only the editor HTML. Other slots save columns and size and leave
			// AdvHtml unset.
			if (advPosition.ShowType == AdvPositionType.AdvHtml)
			{
				advPosition.AdvHtml = this.fcContent.Value;
			}
			else
			{
				// Blank columns are stored as null. Non-numeric text becomes 0 through SafeInt.
				if (string.IsNullOrEmpty(this.txtRepeatColumns.Text))
				{
					advPosition.RepeatColumns = null;
				}
				else
				{
					// Text "3" gives 3 and "abc" gives 0; unlike width and height, this text is
					// not trimmed first.
					advPosition.RepeatColumns = new int?(Globals.SafeInt(this.txtRepeatColumns.Text, 0));
				}
				advPosition.Width =Globals.SafeInt(txtWidth.Text.Trim(),0);
				advPosition.Height = Globals.SafeInt(txtHeight.Text.Trim(), 0);
			}
			// On failure the selection and form are kept, so the user can correct the input and
			// press update again.
			if (!this.Validate(advPosition))
			{
				return;
			}
			// Only a result above zero counts as success; otherwise the error shows and the form
			// and selection stay as they are.
			if (SalesManager.UpdateAdvPosition(advPosition) > 0)
			{
				// The selection is cleared so the next update needs another RowEditing.
				this.grdAdvPosition.SelectedIndex = -1;
				this.BindAdvPosition();
				this.Clear();
			}
			else
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("AdvPositions", "IDS_Message_UpdateAdvPosition_Error"), false);
			}
		}

		private bool Validate(AdvPositionInfo advPosition)
		{
			bool valid = true;
			// Checks the object against the Enterprise Library validation rules for
			// AdvPositionInfo.
			ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<AdvPositionInfo>(advPosition);
			if (!results.IsValid)
			{
				valid = false;
				// Starting from null is fine because concatenating null adds nothing, so the
				// message is all formatted errors joined end to end.
				string msg = null;
				foreach (ValidationResult result in results)
				{
					msg = msg + Formatter.FormatErrorMessage(result.Message);
				}
				this.ShowMsg(msg, false);
			}
			return valid;
		}
		private void btnCanel_Click(object sender, EventArgs e)
		{
			// Same reset as a successful save, minus the update call.
			this.grdAdvPosition.SelectedIndex = -1;
			this.BindAdvPosition();
			this.Clear();
		}
		/// <summary>
		/// Leaves the dropdown and lblAdvPositionId untouched, so the visible rows still follow the
		/// last selected type.
		/// </summary>
		private void Clear()
		{
			this.txtUpdateAdvPositionName.Text = string.Empty;
			this.txtRepeatColumns.Text = string.Empty;
			this.txtWidth.Text = string.Empty;
			this.txtHeight.Text = string.Empty;
			this.fcContent.Value = string.Empty;
		}

		private void BindAdvPosition()
		{
			// Loads every slot; row data binding then makes one extra lookup per row.
			this.grdAdvPosition.DataSource = SalesManager.GetAdvPositions();
			this.grdAdvPosition.DataBind();
			// After a rebind, row visibility is reset to whatever type the dropdown currently
			// holds.
			this.ShowRepeatColumns();
		}

		/// <summary>
		/// Which rows show: AdvHtml shows only the editor, Horizontal shows size and columns, and
		/// every other type shows size only.
		/// </summary>
		private void ShowRepeatColumns()
		{
			// Runs after RowEditing, after dropdown changes and after each rebind, so the visible
			// rows track the dropdown's current value.
			if (dropShopType.SelectedValue == AdvPositionType.AdvHtml)
			{
				trAdvHtml.Visible = true;
				trHightOrWidth.Visible = false;
				trRepeatColumns.Visible = false;
			}
			else if (dropShopType.SelectedValue == AdvPositionType.Horizontal)
			{
				trAdvHtml.Visible = false;
				trHightOrWidth.Visible = true;
				trRepeatColumns.Visible = true;
			}
			else
			{
				trAdvHtml.Visible = false;
				trHightOrWidth.Visible = true;
				trRepeatColumns.Visible = false;
			}
		}

	}
}
