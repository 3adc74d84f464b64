/*
 * On DataBind, lists the payment modes from SalesManager, using the mode name as the text and the
 * gateway as the value. Modes whose gateway is "AdvanceAccount" are left out, and the first item
 * is selected.
 */
using System.Web;
using System.Web.UI.WebControls;

using Lanvoza.Common;
using System.Collections.Generic;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
	public class PaymentRadioButtonList : RadioButtonList
	{
		public override void DataBind()
		{
			IList<PaymentModeInfo> paymentModes = SalesManager.GetPaymentModes();

			foreach (PaymentModeInfo paymentMode in paymentModes)
			{
				if (paymentMode.Gateway != "AdvanceAccount")
				{
					this.Items.Add(new ListItem(paymentMode.Name, paymentMode.Gateway));
					// Each pass reselects index 0, so the first item added ends up selected. If
					// every mode is skipped, this line is never reached.
					this.Items[0].Selected = true;
				} 
			}
		}
	}
}
