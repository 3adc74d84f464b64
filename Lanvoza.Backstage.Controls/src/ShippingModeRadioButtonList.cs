/*
 * Lists the shipping modes from Order.GetShippingModes as radio buttons keyed by ModeId, and
 * exposes the chosen mode's ID as a nullable int in which null means no choice.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class ShippingModeRadioButtonList : RadioButtonList
    {
        public override void DataBind()
        {
            // Items are appended without clearing, so each call to DataBind adds the whole set
            // again after any items already present.
            IList<ShippingModeInfo> shippingModeInfos = Order.GetShippingModes();

            foreach (ShippingModeInfo shipping in shippingModeInfos)
            {
                //列表项
                this.Items.Add(new ListItem(shipping.Name, shipping.ModeId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// 获取或设置所选的运送方式
        /// </summary>
        public int? SelectedValue
        {
            get
            {
                // Unlike a DropDownList, a RadioButtonList with no checked button gives an empty
                // SelectedValue, and that maps to null here.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }

                return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
            }
            set
            {
                if (value != null)
                {
                    base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    // Null unchecks every button, so the getter reads null again afterwards.
                    base.SelectedIndex = -1;
                }
            }
        }
    }
}
