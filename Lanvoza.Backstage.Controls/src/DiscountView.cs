/*
 * Discount form fragment holding a threshold amount, a discount value and a value type chosen with
 * a radio list. On a first load a stored DiscountInfo is copied into the fields. Reading Item
 * parses the fields and checks the value against its type. It returns a new DiscountInfo, or null
 * with isValid false and one error message when the check fails. Callers therefore have to test
 * IsValid before using the result.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class DiscountView : AdminTemplatedWebControl
    {
        private TextBox txtAmount;
        private TextBox txtDiscountValue;
        private Lanvoza.Backstage.Controls.DiscountValueTypeRadioButtonList radioValueType;
        private Lanvoza.Common.DiscountInfo discountInfo;
        private string errors = string.Empty;
        private bool isValid = true;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-DiscountView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.txtAmount = (TextBox)this.FindControl("txtAmount");
            this.txtDiscountValue = (TextBox)this.FindControl("txtDiscountValue");
            this.radioValueType = (Lanvoza.Backstage.Controls.DiscountValueTypeRadioButtonList)this.FindControl("radioValueType");
            // Fields are filled only on the first load with a stored value, so postback edits
            // survive.
            if (!base.Page.IsPostBack && (this.discountInfo != null))
            {
                this.txtAmount.Text = this.discountInfo.Amount.ToString("N2", CultureInfo.InvariantCulture);
                this.txtDiscountValue.Text = this.discountInfo.DiscountValue.ToString("N2", CultureInfo.InvariantCulture);
                // Restores the chosen type as well as the two numbers.
                this.radioValueType.SelectedValue = this.discountInfo.ValueType;
            }
        }
        public Lanvoza.Common.DiscountInfo Item
        {
            get
            {
                Lanvoza.Common.DiscountInfo info = null;
                // Text is trimmed before parsing, with zero as the fallback for blank or
                // unparsable input.
                decimal amount = Lanvoza.SystemServices.Globals.SafeDecimal(this.txtAmount.Text.Trim(), decimal.Zero);
                Lanvoza.Promotions.Components.DiscountValueType valueType = this.radioValueType.SelectedValue;
                decimal discountValue = Lanvoza.SystemServices.Globals.SafeDecimal(this.txtDiscountValue.Text.Trim(), decimal.Zero);
                // A percent value must be above 0 and at most 10: 8.5 passes, while 0 or 12 fail.
                if ((valueType == Lanvoza.Promotions.Components.DiscountValueType.Percent) && ((discountValue <= decimal.Zero) || (discountValue > 10M)))
                {
                    this.isValid = false;
                    // Errors are assigned rather than appended, so only one message is reported
                    // per read.
                    this.errors = (string)HttpContext.GetGlobalResourceObject("DiscountView", "IDS_Messag_DiscountValue_ErrorFormat");
                }
                else if ((valueType == Lanvoza.Promotions.Components.DiscountValueType.Money) && (discountValue >= amount))
                {
                    this.isValid = false;
                    this.errors = (string)HttpContext.GetGlobalResourceObject("DiscountView", "IDS_Messag_DiscountAmount_ErrorFormat");
                }
                else
                {
                    info = new Lanvoza.Common.DiscountInfo(amount, discountValue, valueType);
                }
                // Null here means invalid; reading its members without checking IsValid first
                // throws NullReferenceException.
                return info;
            }
            set
            {
                this.discountInfo = value;
            }
        }
        /// <summary>
        /// Clears the two text boxes; the selected value type is kept.
        /// </summary>
        public void Reset()
        {
            this.txtAmount.Text = string.Empty;
            this.txtDiscountValue.Text = string.Empty;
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
    }
}
