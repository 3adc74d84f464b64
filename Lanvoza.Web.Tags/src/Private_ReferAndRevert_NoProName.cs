/*
 * Writes a product name from the current data item into a Literal with a fixed ID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;



namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_NoProName : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_NoProName";

        public Private_ReferAndRevert_NoProName()
        {
            base.ID = TagID;
        }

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

        protected override void OnDataBinding(EventArgs e)
        {
            // Reads ProductName from the item that Page.GetDataItem returns for the template being
            // bound. A null or DBNull leaves Text unchanged, and a value that is not a string
            // makes the cast throw.
            object productName = DataBinder.Eval(this.Page.GetDataItem(), "ProductName");

            if (productName != null && productName != DBNull.Value)
            {
                // The name goes out HTML encoded, like the question text.
                this.Text = System.Web.HttpUtility.HtmlEncode((string)productName);
            }
            base.OnDataBinding(e);
        }

    }
}
