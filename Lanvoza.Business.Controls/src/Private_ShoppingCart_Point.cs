/*
 * Literal that shows the current item's Points during data binding. A null or DBNull value leaves
 * Text unset, and any other value must be a boxed int.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_Point : Literal
    {
        protected override void OnDataBinding(EventArgs e)
        {

            object num = DataBinder.Eval(Page.GetDataItem(), "Points");

            if (num != null && num != DBNull.Value)
            {
                Text = ((int)num).ToString();
            }

            base.OnDataBinding(e);
        }
    }
}
