using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Represents a Control that displays the set ShippingMode
    /// </summary>
    public class ShippingModeRadioButtonList : RadioButtonList
    {
        /// <remarks>
        /// Modify 2007-11-14 for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public int? SelectedValue
        {
            // The control adds no items itself. Item values must be invariant integers or the
            // getter throws; an empty value gives null.
            get 
            {
                if (string.IsNullOrEmpty(base.SelectedValue))
                    return null;

                return int.Parse(base.SelectedValue,CultureInfo.InvariantCulture);
            }

            set
            {
                // Null clears the selection, and so does a value with no matching item.
                if (value.HasValue)
                    base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
                else
                    base.SelectedIndex = -1;
            }
        }
    }
}
