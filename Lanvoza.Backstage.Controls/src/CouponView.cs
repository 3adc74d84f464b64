/*
 * Coupon editing form that turns a CouponInfo into text and back, and collects validation errors
 * while rebuilding it. On a first load AttachChildControls copies the stored coupon into the
 * fields, showing the closing time as whole days from now. Reading Item builds a fresh CouponInfo
 * from the fields and rebuilds ClosingTime as now plus those days. It then runs its own checks and
 * Enterprise Library attribute validation. Failures set isValid to false and append messages to
 * errors for callers to read through IsValid and CurrentErrors.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FredCK.FCKeditorV2;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class CouponView : AdminTemplatedWebControl
    {
        private Label lblEditCouponId;
        private TextBox txtCouponName;
        private TextBox txtEnabledTimes;
        private TextBox txtDateTo;
        private TextBox txtAmount;
        private TextBox txtDiscountValue;
        private FCKeditor fckDesc;
        private Lanvoza.Common.CouponInfo couponInfo;
        private string errors;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-CouponView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.lblEditCouponId = (Label)this.FindControl("lblEditCouponId");
            this.txtCouponName = (TextBox)this.FindControl("txtCouponName");
            this.txtEnabledTimes = (TextBox)this.FindControl("txtEnabledTimes");
            this.txtDateTo = (TextBox)this.FindControl("txtDateTo");
            this.txtAmount = (TextBox)this.FindControl("txtAmount");
            this.txtDiscountValue = (TextBox)this.FindControl("txtDiscountValue");
            this.fckDesc = (FCKeditor)this.FindControl("fckDesc");
            this.txtAmount = (TextBox)this.FindControl("txtAmount");
            this.txtDiscountValue = (TextBox)this.FindControl("txtDiscountValue");
            // Fields are filled only on a first load with a coupon set, so postbacks keep the
            // user's edits.
            if (!base.Page.IsPostBack && (this.couponInfo != null))
            {
                this.lblEditCouponId.Text = this.couponInfo.CouponId.ToString(CultureInfo.InvariantCulture);
                this.txtCouponName.Text = this.couponInfo.Name;
                this.txtEnabledTimes.Text = this.couponInfo.EnabledTimes.ToString(CultureInfo.InvariantCulture);
                this.fckDesc.Value = this.couponInfo.Description;
                // N2 gives two decimals with group separators, e.g. 1234.5 becomes "1,234.50".
                this.txtAmount.Text = this.couponInfo.Amount.Value.ToString("N2", CultureInfo.InvariantCulture);
                this.txtDiscountValue.Text = this.couponInfo.DiscountValue.ToString("N2", CultureInfo.InvariantCulture);
                // TimeSpan.Days keeps only whole days, so a coupon closing 2 days and 20 hours
                // from now shows "2".
                TimeSpan span = this.couponInfo.ClosingTime.Subtract(DateTime.UtcNow);
                this.txtDateTo.Text = span.Days.ToString();
            }
        }
        public Lanvoza.Common.CouponInfo Item
        {
            get
            {
                // Errors are cleared on each read, but isValid is never set back to true here;
                // once a read fails, IsValid stays false for this instance.
                this.errors = string.Empty;
                Lanvoza.Common.CouponInfo coupon = new Lanvoza.Common.CouponInfo();
                // The id comes back from the label; after Reset the label is empty, so the
                // fallback 0 is used.
                coupon.CouponId = Globals.SafeInt(this.lblEditCouponId.Text, 0);
                coupon.Name = this.txtCouponName.Text;
                coupon.EnabledTimes = Globals.SafeInt(this.txtEnabledTimes.Text, 0);
                double days;
                // If the text does not parse, TryParse leaves days at 0, which the days < 1 check
                // below rejects. Fractional values such as 2.5 are allowed.
                double.TryParse(this.txtDateTo.Text, out days);
                // The closing time is always relative to the moment Item is read, not to the
                // original closing time.
                coupon.ClosingTime = DateTime.UtcNow.AddDays(days);
                coupon.Description = this.fckDesc.Value;

                coupon.Amount = new decimal?(Globals.SafeDecimal(this.txtAmount.Text, decimal.Zero));
                coupon.DiscountValue = Globals.SafeDecimal(this.txtDiscountValue.Text, decimal.Zero);

                // A coupon must last at least one day from now; 0.5 is rejected.
                if (days < 1)
                {
                    this.isValid = false;
                    this.errors += (string)HttpContext.GetGlobalResourceObject("CouponView", "IDS_Message_EnabledDay");
                }

                // The discount check runs only for a nonzero amount: amount 100 with discount 100
                // fails, while amount 0 skips it.
                if (coupon.Amount != 0 || !coupon.Amount.HasValue)
                {
                    if (coupon.DiscountValue >= coupon.Amount.GetValueOrDefault() && coupon.Amount.HasValue)
                    {
                        this.isValid = false;
                        this.errors += (string)HttpContext.GetGlobalResourceObject("CouponView", "IDS_Message_AmountThenDiscountValue");
                    }
                }
                // Attribute rules on CouponInfo run after the custom checks; each message is
                // formatted and appended, so several errors can stack up.
                ValidationResults results = Validation.Validate<Lanvoza.Common.CouponInfo>(coupon);
                if (!results.IsValid)
                {
                    this.isValid = false;
                    foreach (ValidationResult result in results)
                    {
                        this.errors += Formatter.FormatErrorMessage(result.Message);
                    }
                }
                return coupon;
            }
            set
            {
                this.couponInfo = value;
            }
        }
        public void Reset()
        {
            this.lblEditCouponId.Text = string.Empty;
            this.txtCouponName.Text = string.Empty;
            // Enabled times resets to "1" rather than empty.
            this.txtEnabledTimes.Text = "1";
            this.txtDateTo.Text = string.Empty;
            this.txtAmount.Text = string.Empty;
            this.txtDiscountValue.Text = string.Empty;
            this.fckDesc.Value = string.Empty;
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
        /// <summary>
        /// Starts true; only the Item getter sets it, and only ever to false.
        /// </summary>
        private bool isValid = true;
    }
}
