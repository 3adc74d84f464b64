/*
 * Templated view for the fee-free part of a promotion: a minimum amount and three check boxes for
 * shipping, packing and service charges. A host page sets Item to show stored values, reads Item
 * back to save, and checks IsValid first to get a message from CurrentErrors.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
	[ParseChildren(true)]
    public class FeeFreeView : AdminTemplatedWebControl
	{
        private TextBox txtAmount;
        private CheckBox chkShipChargeFee;
        private CheckBox chkPackingChargeFree;
        private CheckBox chkServiceChargeFree;

		/// <summary>
		/// Holds the value given through the Item setter. It is copied into the controls only in
		/// AttachChildControls on the first request, so it must be set before the child controls
		/// are attached.
		/// </summary>
		private FeeFreeInfo feeFree;
		private string errors = string.Empty;

		protected override void AttachChildControls()
		{
            this.txtAmount = (TextBox)FindControl("txtAmount");
            this.chkShipChargeFee = (CheckBox)FindControl("chkShipChargeFee");
            this.chkPackingChargeFree = (CheckBox)FindControl("chkPackingChargeFree");
            this.chkServiceChargeFree = (CheckBox)FindControl("chkServiceChargeFree");

			if (!Page.IsPostBack && feeFree != null)
			{
				// The "F" format with the invariant culture writes two decimals and a dot
				// separator, so 12.5 shows as "12.50", which the getter can parse back.
				this.txtAmount.Text = feeFree.Amount.ToString("F",CultureInfo.InvariantCulture);
				chkShipChargeFee.Checked = feeFree.ShipChargeFree;
				chkPackingChargeFree.Checked = feeFree.PackingChargeFree;
				chkServiceChargeFree.Checked = feeFree.ServiceChargeFree;
			}
		}

		public FeeFreeInfo Item
		{
			get
			{
                // Builds a new object from the current inputs each time it is read. Invariant
                // parsing accepts "12.50" but throws FormatException on "12,50" or on the empty
                // text left by Reset.
                FeeFreeInfo FeeFreeAmountInfo = new FeeFreeInfo(decimal.Parse(txtAmount.Text, CultureInfo.InvariantCulture), chkShipChargeFee.Checked, chkPackingChargeFree.Checked, chkServiceChargeFree.Checked);
				return FeeFreeAmountInfo;
			}
			set
			{
				feeFree = value;
			}
			
		}

		public void Reset()
		{
            txtAmount.Text = string.Empty;
            chkShipChargeFee.Checked = false;
            chkPackingChargeFree.Checked = false;
            chkServiceChargeFree.Checked = false;
		}


		#region Validate
		public string CurrentErrors
		{
			get { return errors; }
		}

		public bool IsValid
		{
			get
			{
				bool valid = true;

				// At least one charge must be ticked. CurrentErrors is written only when this
				// check fails.
				if (!chkShipChargeFee.Checked && !chkServiceChargeFree.Checked && !chkPackingChargeFree.Checked)
				{
                    this.errors = (string)HttpContext.GetGlobalResourceObject("FeeFreeView", "IDM_Invalid_FeeFree_Check");
					valid = false;
				}
				return valid;
			}
		}

		#endregion
	} 
}
