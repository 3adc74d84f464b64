/*
 * Edits a coupon's fields: name, usage count, days until expiry, threshold amount, discount value,
 * points needed and an HTML description. The Item setter only stores a coupon, which
 * AttachChildControls copies into the controls on first load. The Item getter builds a new
 * CouponInfo from the current control text and, as a side effect, records failed checks in isValid
 * and errors, so callers must read Item before checking IsValid or CurrentErrors. Expiry is held
 * in the form as a day count and turned back into an absolute closing time measured from the
 * moment Item is read.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Template-based control; every child control is found by id in AttachChildControls.
    /// </summary>
    [ParseChildren(true)]
    public class CouponView : AdminTemplatedWebControl
    {
        /// <summary>
        /// Holds the coupon id across postbacks; the getter reads it back with 0 as the fallback,
        /// so an empty label gives id 0.
        /// </summary>
        private System.Web.UI.WebControls.Label lblEditCouponId;
        private System.Web.UI.WebControls.TextBox txtCouponName;
        private System.Web.UI.WebControls.TextBox txtEnabledTimes;
        /// <summary>
        /// Number of days from now until the coupon closes, not a date.
        /// </summary>
        private System.Web.UI.WebControls.TextBox txtDateTo;
        private System.Web.UI.WebControls.TextBox txtAmount;
        private System.Web.UI.WebControls.TextBox txtNeedPoint;
        private System.Web.UI.WebControls.TextBox txtDiscountValue;
        private kindeditor.Net.KindeditorControl fckDesc;
        /// <summary>
        /// Coupon given through the Item setter; it is used only to fill the controls on first
        /// load.
        /// </summary>
        private CouponInfo couponInfo;
        /// <summary>
        /// Starts true; only the Item getter changes it, and only to false.
        /// </summary>
        private bool isValid = true;
        /// <summary>
        /// Message text built by the Item getter; null until Item has been read.
        /// </summary>
        private string errors;

        /// <summary>
        /// The coupon must be assigned through Item before this runs, because the fields are filled
        /// only here and only when the page is not a postback.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.lblEditCouponId = (System.Web.UI.WebControls.Label)this.FindControl("lblEditCouponId");
            this.txtCouponName = (System.Web.UI.WebControls.TextBox)this.FindControl("txtCouponName");
            this.txtEnabledTimes = (System.Web.UI.WebControls.TextBox)this.FindControl("txtEnabledTimes");
            this.txtDateTo = (System.Web.UI.WebControls.TextBox)this.FindControl("txtDateTo");
            this.txtAmount = (System.Web.UI.WebControls.TextBox)this.FindControl("txtAmount");
            this.txtNeedPoint = (System.Web.UI.WebControls.TextBox)this.FindControl("txtNeedPoint");
            this.txtDiscountValue = (System.Web.UI.WebControls.TextBox)this.FindControl("txtDiscountValue");
            this.fckDesc = (kindeditor.Net.KindeditorControl)this.FindControl("fckDesc");
            this.txtAmount = (System.Web.UI.WebControls.TextBox)FindControl("txtAmount");
            this.txtDiscountValue = (System.Web.UI.WebControls.TextBox)FindControl("txtDiscountValue");
            if (!Page.IsPostBack)
            {
                if (this.couponInfo != null)
                {
                    this.lblEditCouponId.Text = this.couponInfo.CouponId.ToString(CultureInfo.InvariantCulture);
                    // The getter HTML-encodes the name, so the stored name is decoded before being
                    // shown for editing.
                    this.txtCouponName.Text = Globals.HtmlDecode(this.couponInfo.Name);
                    this.txtEnabledTimes.Text = this.couponInfo.EnabledTimes.ToString(CultureInfo.InvariantCulture);
                    this.txtNeedPoint.Text = this.couponInfo.NeedPoint.ToString();
                    this.fckDesc.Text = this.couponInfo.Description;
                    // The "F" format with the invariant culture gives two decimal places, so 50 is
                    // shown as "50.00".
                    this.txtAmount.Text = this.couponInfo.Amount.Value.ToString("F", CultureInfo.InvariantCulture);
                    this.txtDiscountValue.Text = this.couponInfo.DiscountValue.ToString("F", CultureInfo.InvariantCulture);
                    // The closing time is shown as whole days left. TimeSpan.Days drops the
                    // fraction, so a coupon closing in 3 days 20 hours shows 3, and one that
                    // closed 5 hours ago shows 0.
                    TimeSpan time = this.couponInfo.ClosingTime.Subtract(DateTime.Now);
                    this.txtDateTo.Text = time.Days.ToString();
                }
                else
                {
                    // With no coupon supplied, the description starts as the default HTML mail
                    // template, which holds dollar-delimited tokens such as $Username$,
                    // $SiteName$, $CouponName$ and $CouponCode$.
                    this.fckDesc.Text = "<table style=\"border-bottom:#336699 1px solid;border-left:#336699 1px solid;border-top:#336699 1px solid;border-right:#336699 1px solid;\" class=\"ke-zeroborder\" border=\"0\" cellspacing=\"1\" cellpadding=\"0\"><tbody><tr><td style=\"border-bottom:#336699 1px solid;\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"10\" width=\"580\"><tbody><tr><td valign=\"top\" width=\"261\"><p><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>Dear $Username$</strong> ，<br /><br />您好！您收到了来自<strong><span style=\"font-family:Tahoma;\">$SiteName$</span></strong>的优惠券，下次可以使用优惠券直接抵扣订单金额哦，请您妥善保管。</span></span></p><strong>$SiteName$</strong></td><td valign=\"top\" width=\"279\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\" width=\"100%\" bgcolor=\"#ffffff\" align=\"center\"><tbody><tr><td bgcolor=\"#e1edfe\" align=\"middle\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;color:#003366;font-size:x-small;\"><b>您收到的优惠券</b></span></td></tr><tr><td bgcolor=\"#ffffee\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" width=\"100%\" align=\"left\"><tbody><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>优惠券名称：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><span style=\"font-family:Tahoma;\">$CouponName$</span></span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>优惠券号码：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><span style=\"font-family:Tahoma;\">$CouponCode$</span></span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>满足金额：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Amount</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>抵扣金额：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Discount</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>有效期至：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">CouponTime</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>可使用次数：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Times</span>$</span></span></td></tr></tbody></table></td></tr><tr><td bgcolor=\"#ffffee\">&nbsp;</td></tr></tbody></table></td></tr></tbody></table></td></tr><tr><td bgcolor=\"#ffffff\"></td></tr></tbody></table>";
                }
            }
        }

        /// <summary>
        /// The getter builds a new coupon from the controls each time it is read and appends a
        /// message to errors for each failed check. The setter stores a coupon for the first-load
        /// fill.
        /// </summary>
        public CouponInfo Item
        {
            get
            {
                // errors is cleared at the start of each read, so it holds only the messages from
                // this read.
                errors = string.Empty;
                CouponInfo info = new CouponInfo();
                // Numeric fields are read with 0 passed as the fallback value.
                info.CouponId = Globals.SafeInt(this.lblEditCouponId.Text, 0);
                info.Name = Globals.HtmlEncode(this.txtCouponName.Text);
                info.EnabledTimes = Globals.SafeInt(this.txtEnabledTimes.Text, 0);
                double enabledDays;
                // If the text does not parse, TryParse leaves enabledDays at 0, which the check
                // below rejects. Fractions are kept, so 1.5 days closes 36 hours from now.
                double.TryParse(this.txtDateTo.Text, out enabledDays);
                // The closing time is measured from the moment of reading, so two reads of Item
                // give slightly different times.
                info.ClosingTime = DateTime.Now.AddDays(enabledDays);
                info.Description = this.fckDesc.Text;
                info.Amount = new decimal?(Globals.SafeDecimal(this.txtAmount.Text, 0M));
                info.NeedPoint = Globals.SafeInt(this.txtNeedPoint.Text, 0);
                info.DiscountValue = Globals.SafeDecimal(this.txtDiscountValue.Text, 0M);
                // Less than one day is rejected, for example 0, 0.5 or empty text. The coupon is
                // still returned, so callers must check IsValid.
                if (enabledDays < 1)
                {
                    this.isValid = false;
                    this.errors += (string)HttpContext.GetGlobalResourceObject("CouponView", "IDS_Message_EnabledDay");
                }
                // The discount must be below the threshold amount: amount 100 with discount 100 or
                // 120 fails, while 100 with 99.99 passes.
                if (info.DiscountValue >= info.Amount && info.Amount != null)
                {
                    this.isValid = false;
                    this.errors += (string)HttpContext.GetGlobalResourceObject("CouponView", "IDS_Message_AmountThenDiscountValue");
                }
                // An empty editor falls back to the same default template used for a new coupon.
                if (string.IsNullOrEmpty(info.Description))
                    info.Description = "<table style=\"border-bottom:#336699 1px solid;border-left:#336699 1px solid;border-top:#336699 1px solid;border-right:#336699 1px solid;\" class=\"ke-zeroborder\" border=\"0\" cellspacing=\"1\" cellpadding=\"0\"><tbody><tr><td style=\"border-bottom:#336699 1px solid;\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"10\" width=\"580\"><tbody><tr><td valign=\"top\" width=\"261\"><p><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>Dear $Username$</strong> ，<br /><br />您好！您收到了来自<strong><span style=\"font-family:Tahoma;\">$SiteName$</span></strong>的优惠券，下次可以使用优惠券直接抵扣订单金额哦，请您妥善保管。</span></span></p><strong>$SiteName$</strong></td><td valign=\"top\" width=\"279\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\" width=\"100%\" bgcolor=\"#ffffff\" align=\"center\"><tbody><tr><td bgcolor=\"#e1edfe\" align=\"middle\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;color:#003366;font-size:x-small;\"><b>您收到的优惠券</b></span></td></tr><tr><td bgcolor=\"#ffffee\"><table class=\"ke-zeroborder\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" width=\"100%\" align=\"left\"><tbody><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>优惠券名称：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><span style=\"font-family:Tahoma;\">$CouponName$</span></span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>优惠券号码：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><span style=\"font-family:Tahoma;\">$CouponCode$</span></span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>满足金额：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Amount</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>抵扣金额：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Discount</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>有效期至：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">CouponTime</span>$</span></span></td></tr><tr><td class=\"small\" width=\"35%\"><div align=\"right\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\"><strong>可使用次数：</strong> </span></span></div></td><td class=\"small\" width=\"65%\"><span style=\"font-family:Verdana, Arial, Helvetica, sans-serif;\"><span style=\"font-size:x-small;\">$<span style=\"font-family:Tahoma;\">Times</span>$</span></span></td></tr></tbody></table></td></tr><tr><td bgcolor=\"#ffffee\">&nbsp;</td></tr></tbody></table></td></tr></tbody></table></td></tr><tr><td bgcolor=\"#ffffff\"></td></tr></tbody></table>";
                return info;
            }
            set
            {
                this.couponInfo = value;
            }
        }

        /// <summary>
        /// Clears the form for a new coupon: usage count goes back to 1, points to 0, and every
        /// other field to empty. isValid and errors are left as they are.
        /// </summary>
        public void Reset()
        {
            this.lblEditCouponId.Text = string.Empty;
            this.txtCouponName.Text = string.Empty;
            this.txtEnabledTimes.Text = "1";
            this.txtNeedPoint.Text = "0";
            this.txtDateTo.Text = string.Empty;
            this.txtAmount.Text = string.Empty;
            this.txtDiscountValue.Text = string.Empty;
            this.fckDesc.Text = string.Empty;
        }

        /// <summary>
        /// Messages from the last read of Item, joined in the order the checks ran.
        /// </summary>
        public string CurrentErrors
        {
            get { return this.errors; }
        }
        /// <summary>
        /// Reflects only the checks made by Item reads so far, so it is true if Item has not been
        /// read.
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
        }
    }
}
