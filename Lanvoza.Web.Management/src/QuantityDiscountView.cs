/*
 * Edits a quantity discount made of a purchase quantity and a discount value. A
 * QuantityDiscountInfo set through Item fills the two text boxes on the first request. Reading
 * Item parses both boxes, validates the discount and sets IsValid and CurrentErrors.
 */
namespace Lanvoza.Web.Management
{
	using Lanvoza.Promotions.Components;
	using Lanvoza.SystemServices;
	using System;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true)]
	public class QuantityDiscountView : AdminTemplatedWebControl
	{
		private TextBox txtBuyQuantity;
		private TextBox txtDiscount;
		private QuantityDiscountInfo quantityDiscount;
		private string errors = string.Empty;
		private bool isValid = true;

		protected override void AttachChildControls()
		{
			this.txtBuyQuantity = (TextBox) this.FindControl("txtBuyQuantity");
			this.txtDiscount = (TextBox) this.FindControl("txtDiscount");
			if (!base.Page.IsPostBack && (this.quantityDiscount != null))
			{
				this.txtBuyQuantity.Text = this.quantityDiscount.Quantity.ToString(CultureInfo.InvariantCulture);
				this.txtDiscount.Text = this.quantityDiscount.DiscountValue.ToString("F", CultureInfo.InvariantCulture);
			}
		}

		public string CurrentErrors
		{
			get
			{
				return this.errors;
			}
		}

		public bool IsValid
		{
			get
			{
				return this.isValid;
			}
		}

		public QuantityDiscountInfo Item
		{
			get
			{
				QuantityDiscountInfo info = null;
				DiscountValueType percentageValue = DiscountValueType.PercentageValue;
                // Unparsable text becomes 0 in both fields rather than throwing.
                int BuyQuantity = Globals.SafeInt(this.txtBuyQuantity.Text, 0);
                decimal Discount = Globals.SafeDecimal(this.txtDiscount.Text.Trim(), 0);
				// The local type is set to PercentageValue just above, so this range check always
				// runs. The discount must be above 0 and at most 10: for example, 8.5 passes,
				// while 0 or 12 return null with the length error.
				if (percentageValue == DiscountValueType.PercentageValue)
				{
                    if (Discount <= 0M || Discount > 10M)
					{
						this.isValid = false;
						this.errors = (string) HttpContext.GetGlobalResourceObject("QuantityDiscountView", "IDS_ErrorMessage_Discount_Length");
						return info;
					}
				}
				info = new QuantityDiscountInfo(BuyQuantity, Discount);
				return info;
			}
			set
			{
				this.quantityDiscount = value;
			}
		}

		public void Reset()
		{
			this.txtBuyQuantity.Text = string.Empty;
			this.txtDiscount.Text = string.Empty;
		}
	}
}
