/*
 * Binds the shipping modes from Order.GetShippingModes as soon as the control is constructed,
 * showing each Name and storing its ModeId, and exposes the choice as a nullable int.
 */
using System.Globalization;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class ShippingModesRadioButtonList : RadioButtonList
    {
        public ShippingModesRadioButtonList()
        {
            this.DataSource = Order.GetShippingModes();
            this.DataTextField = "Name";
            this.DataValueField = "ModeId";
            this.DataBind();
        }

        /// <summary>
        /// 获取或设置所选的运送方式
        /// </summary>
        public int? SelectedValue
        {
            get
            {
                // Conversion is left to Globals.SafeInt with 0 as its second argument. That
                // includes the empty string seen when no button is checked.
                return Globals.SafeInt(base.SelectedValue, 0);
            }
            set
            {
                if (value != null)
                {
                    base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    base.SelectedIndex = -1;
                }
            }
        }
    }
}
