/*
 * A TextBox with its ID fixed to TagID that, during data binding, fills its Text from the Quantity
 * field of the current data item.
 */
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ShoppingCart_BuyNum : TextBox
    {
        public const string TagID = "txt_Private_ShoppingCart_BuyNum";

        protected override void OnDataBinding(EventArgs e)
        {
            object quantity = DataBinder.Eval(this.Page.GetDataItem(), "Quantity");
            // A missing or database-null Quantity leaves Text unchanged, and the control must sit
            // inside a data-bound template.
            if (quantity != null && quantity != DBNull.Value)
            {
                // The value must be a boxed int, so 3 gives "3"; any other numeric type makes the
                // cast throw.
                this.Text = ((int)quantity).ToString();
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
