/*
 * A drop-down list of payment modes from Sales.GetPaymentModes, valued by ModeId. Its
 * SelectedValue is typed as a nullable int, and an empty selection maps to null.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    public class PaymentDropDownList : DropDownList
    {
        public override void DataBind()
        {
            Items.Clear();
            if (AllowNull)
            {
                // This blank entry has no configurable text; both its text and its value are
                // empty.
                Items.Add(new ListItem(string.Empty,string.Empty));
            }
            IList<PaymentModeInfo> Payments = Sales.GetPaymentModes(null);
            foreach (PaymentModeInfo Payment in Payments)
            {
                Items.Add(new ListItem(Payment.Name, Payment.ModeId.ToString()));
            }
        }

        private bool allowNull = true;//是否允许为空，默认允许
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }

        
        public new int? SelectedValue
        {
            get
            {
                // An empty value means the blank entry or no selection, and is reported as null.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return new int?(Globals.SafeInt(base.SelectedValue, 0));
            }
            set
            {
                // Null selects the blank entry when AllowNull added one.
                if (!value.HasValue)
                {
                    base.SelectedValue = string.Empty;
                }
                else
                {
                    // A non-null id is written as its decimal text, e.g. 3 becomes "3"; once items
                    // are loaded, the base setter throws if no item has that value.
                    base.SelectedValue = value.ToString();
                }
            }
        }
    }

    
}
