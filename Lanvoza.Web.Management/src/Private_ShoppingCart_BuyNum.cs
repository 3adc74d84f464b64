/*
 * A text box for a cart line's quantity inside a data-bound template, filled from the data item's
 * Quantity field and pinned to the fixed ID TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    public class Private_ShoppingCart_BuyNum : TextBox
    {
        public const string TagID = "txt_Private_ShoppingCart_BuyNum";
        protected override void OnDataBinding(EventArgs e)
        {
            // The cast below requires Quantity to be a boxed int.
            object quantity = DataBinder.Eval(Page.GetDataItem(), "Quantity");

            if ((quantity != null) && (quantity != DBNull.Value))
            {
                Text = ((int)quantity).ToString();
            }

            base.OnDataBinding(e);
        }

        /// <summary>
        /// Assignments to ID are ignored, so an ID given in markup cannot replace TagID.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Private_ShoppingCart_BuyNum()
        {
            base.ID = TagID;
        }
    }
}
