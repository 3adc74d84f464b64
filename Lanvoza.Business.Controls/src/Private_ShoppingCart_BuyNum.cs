/*
 * Text box with its ID fixed at TagID that, during data binding, shows the Quantity of the current
 * data item.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_BuyNum : TextBox
    {
        public const string TagID = "txt_Private_ShoppingCart_BuyNum";

        protected override void OnDataBinding(EventArgs e)
        {

            // This needs an enclosing data-bound container. A null or DBNull Quantity keeps the
            // current Text, and any other value must be a boxed int.
            object num = DataBinder.Eval(Page.GetDataItem(), "Quantity");

            if (num != null && num != DBNull.Value)
            {
                Text = ((int)num).ToString();
            }

            base.OnDataBinding(e);
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Private_ShoppingCart_BuyNum()
        {
            base.ID = TagID;
        }
    }
}
