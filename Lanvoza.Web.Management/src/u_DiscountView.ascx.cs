/*
 * Edits a discount rule: a threshold amount, a discount value, and whether that value is a
 * discount rate or a fixed amount. The Item setter only stores a rule for the first-load fill. The
 * Item getter validates the form, sets IsValid and CurrentErrors, and returns null when a check
 * fails.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class DiscountView : AdminTemplatedWebControl
    {
        private System.Web.UI.WebControls.TextBox txtAmount;
        private System.Web.UI.WebControls.TextBox txtDiscountValue;
        private DiscountValueTypeRadioButtonList radioValueType;
        private DiscountInfo discountInfo;
        private string errors = string.Empty;
        private bool isValid = true;

        protected override void AttachChildControls()
        {
            this.txtAmount = (System.Web.UI.WebControls.TextBox)this.FindControl("txtAmount");
            this.txtDiscountValue = (System.Web.UI.WebControls.TextBox)this.FindControl("txtDiscountValue");
            this.radioValueType = (DiscountValueTypeRadioButtonList)this.FindControl("radioValueType");
            if (!Page.IsPostBack && this.discountInfo != null)
            {
                this.txtAmount.Text = this.discountInfo.Amount.ToString("F", CultureInfo.InvariantCulture);
                this.txtDiscountValue.Text = this.discountInfo.DiscountValue.ToString("F", CultureInfo.InvariantCulture);
                this.radioValueType.SelectedValue = this.discountInfo.ValueType;
            }
        }

        public DiscountInfo Item
        {
            // Amount and value are read with 1 and 0 passed as fallbacks. For the Discount type
            // the value must be above 0 and at most 10: 8.5 passes, but 0 or 12 returns null at
            // once. For the DiscountValue type the value must be below the amount, so amount 50
            // with value 50 returns null. errors is assigned, not appended, so only the last
            // message is kept.
            get
            {
                DiscountInfo info = null;
                decimal amount = Globals.SafeDecimal(this.txtAmount.Text.Trim(), 1M);
                DiscountValueType valueType = this.radioValueType.SelectedValue;
                decimal discountValue = Globals.SafeDecimal(this.txtDiscountValue.Text.Trim(), 0M);
                if (valueType == DiscountValueType.Discount)
                {
                    if (discountValue <= 0M || discountValue > 10M)
                    {
                        this.isValid = false;
                        this.errors = (string)HttpContext.GetGlobalResourceObject("DiscountView", "IDS_Messag_DiscountValue_ErrorFormat");
                        return info;
                    }
                }
                if ((valueType == DiscountValueType.DiscountValue) && (discountValue >= amount))
                {
                    this.isValid = false;
                    this.errors = (string)HttpContext.GetGlobalResourceObject("DiscountView", "IDS_Messag_DiscountAmount_ErrorFormat");
                }
                else
                {
                    info = new DiscountInfo(amount, discountValue, valueType);
                }
                return info;
            }
            set
            {
                this.discountInfo = value;
            }
        }

        /// <summary>
        /// Clears both amounts but leaves the selected value type unchanged.
        /// </summary>
        public void Reset()
        {
            this.txtAmount.Text = string.Empty;
            this.txtDiscountValue.Text = string.Empty;
        }

        public string CurrentErrors
        {
            get { return this.errors; }
        }
        public bool IsValid
        {
            get { return this.isValid; }
        }
    }
}
