/*
 * Templated admin control that edits one quantity-discount rule: a buy quantity and a discount
 * value typed into two text boxes. A caller may assign an existing rule through Item before child
 * controls are attached. On the first request that rule's values fill the boxes. Reading Item
 * later parses the boxes back, checks the discount range and builds a new rule. IsValid and
 * CurrentErrors report the outcome of that read, so callers read Item first and then check
 * IsValid.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// MethodBase：初始化数量折扣的视图
	/// </summary>
	[System.Web.UI.ParseChildren(true)]
	public class QuantityDiscountView : AdminTemplatedWebControl
	{
        /// <summary>
        /// Starts true and is cleared by the Item getter when the discount is out of range,
        /// together with a localized message in errors.
        /// </summary>
        private bool isValid = true;
        private string errors = string.Empty;
        private TextBox txtBuyQuantity;
        private TextBox txtDiscount;
        private QuantityDiscountInfo quantityDiscount;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-QuantityDiscountView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtBuyQuantity = (TextBox)FindControl("txtBuyQuantity");
            this.txtDiscount = (TextBox)FindControl("txtDiscount");

            // Prefills only on the first load so that values the user edited and posted back are
            // not overwritten; N2 with the invariant culture turns 7.5 into "7.50".
            if (!this.Page.IsPostBack && this.quantityDiscount != null)
            {
                this.txtBuyQuantity.Text = this.quantityDiscount.Quantity.ToString(CultureInfo.InvariantCulture);
                this.txtDiscount.Text = this.quantityDiscount.DiscountValue.ToString("N2", CultureInfo.InvariantCulture); 
            }            
        }
       
        /// <summary>
        /// 根据用户填写的内容，得到一个数量折扣对象
        /// </summary>
        public QuantityDiscountInfo Item
        {
            get
            {
                QuantityDiscountInfo disount = null;

                DiscountValueType discountValueType = DiscountValueType.New;
                // Text that does not parse becomes 0. The discount text is trimmed before parsing
                // and also falls back to 0, which the range check below then rejects.
                int quantity = Globals.SafeInt(this.txtBuyQuantity.Text, 0);
                //用户填写的折扣值
                decimal discountValue = Globals.SafeDecimal(this.txtDiscount.Text.Trim(), 0);
                if (discountValueType == DiscountValueType.New)
                {
                    /*
                     * 折扣必须大于0且不超过10
                    */
                    if (discountValue <= 0 || discountValue > 10)
                    {
                        this.isValid = false;
                        this.errors = (string)HttpContext.GetGlobalResourceObject("QuantityDiscountView", "IDS_ErrorMessage_Discount_Length");
                        return disount;
                    }
                }
                disount = new QuantityDiscountInfo(quantity, discountValue);

                return disount;
            }
            set
            {
                this.quantityDiscount = value;
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            this.txtBuyQuantity.Text = string.Empty;
            this.txtDiscount.Text = string.Empty;           
        }

        /// <summary>
        /// 当前错误信息
        /// </summary>
        public string CurrentErrors
        {
            get { return this.errors; }
        }

        /// <summary>
        /// 检查输入值是否合法
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
        }
	}
}
