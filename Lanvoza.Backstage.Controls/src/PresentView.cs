/*
 * Edits a present rule's amount and present count through two text boxes. The Item setter only
 * stores a PresentInfo. AttachChildControls copies it into the boxes on a fresh request, so Item
 * has to be set before that runs for the values to show. The Item getter builds a new PresentInfo
 * from the current text on each read.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.Common;
	using System;
	using System.Globalization;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class PresentView : AdminTemplatedWebControl
	{
		private TextBox txtAmount;
		private TextBox txtPresentCount;
		private PresentInfo presentInfo;

		protected override void AttachChildControls()
		{
			this.txtAmount = (TextBox)this.FindControl("txtAmount");
			this.txtPresentCount = (TextBox)this.FindControl("txtPresentCount");
			if (!base.Page.IsPostBack && (this.presentInfo != null))
			{
				// The amount is written with the invariant "N2" format, so 1234.5 shows as
				// "1,234.50". The getter parses it back with the same culture, and the thousands
				// separator is accepted.
				this.txtAmount.Text = this.presentInfo.Amount.ToString("N2", CultureInfo.InvariantCulture);
				this.txtPresentCount.Text = this.presentInfo.PresentCount.ToString(CultureInfo.InvariantCulture);
			}
		}

		public PresentInfo Item
		{
			get
			{
				// Empty or non-numeric text throws FormatException here, which includes the state
				// Reset leaves behind.
				return new PresentInfo(Convert.ToDecimal(this.txtAmount.Text, CultureInfo.InvariantCulture), int.Parse(this.txtPresentCount.Text, CultureInfo.InvariantCulture));
			}
			set
			{
				this.presentInfo = value;
			}
		}

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Promote/Skin-PresentView.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		public void Reset()
		{
			// This clears only the text boxes. A PresentInfo stored through the setter is kept.
			this.txtAmount.Text = string.Empty;
			this.txtPresentCount.Text = string.Empty;
		}
	}
}
