/*
 * Edits a present amount: a value set through Item fills the text box on the first request, and
 * reading Item builds a new PresentInfo from the typed text.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Promotions.Components;
	using System;
	using System.Globalization;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class PresentView : AdminTemplatedWebControl
	{
		private TextBox txtAmount;
		private PresentInfo presentInfo;

		protected override void AttachChildControls()
		{
            this.txtAmount = (TextBox)this.FindControl("txtAmount");
            if (!Page.IsPostBack && this.presentInfo != null)
			{
                this.txtAmount.Text = this.presentInfo.Amount.ToString("F", CultureInfo.InvariantCulture);
			}
		}

		public PresentInfo Item
		{
			get
			{
                // Parses with the invariant culture, so "12.50" works but non-numeric text throws;
                // the second argument is fixed at 0.
                PresentInfo present = new PresentInfo(Convert.ToDecimal(this.txtAmount.Text, CultureInfo.InvariantCulture), 0);
				return present;
			}
			set
			{
				this.presentInfo = value;
			}
		}

		public void Reset()
		{
            this.txtAmount.Text = string.Empty;
		}
	}
}
