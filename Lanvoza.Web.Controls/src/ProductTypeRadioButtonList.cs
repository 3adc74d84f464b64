namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The kinds of product the older shop sells: 普通商品 (Common) and 充值卡 (RechargeableCard),
    /// side by side; nothing is chosen until one is set or picked.
    /// </summary>
    public class ProductTypeRadioButtonList : RadioButtonList
    {
        public ProductTypeRadioButtonList()
        {
            this.Add("IDS_ProductType_Common", ProductType.Common);
            this.Add("IDS_ProductType_RechargeableCard", ProductType.RechargeableCard);
            this.RepeatDirection = RepeatDirection.Horizontal;
        }

        private void Add(string resourceKey, ProductType productType)
        {
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", resourceKey), ((int) productType).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// NotSet (no filter in a ProductQuery) while nothing is chosen.
        /// </summary>
        public new ProductType SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (ProductType) value;
                }
                return ProductType.NotSet;
            }
            set
            {
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
