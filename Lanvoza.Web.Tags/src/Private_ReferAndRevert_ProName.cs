/*
 * Writes the ProductName of the item being bound, HTML encoded, into a Literal whose ID is fixed
 * to TagID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_ProName : Literal
    {

        public const string TagID = "lit_Private_ReferAndRevert_ProName";

        public Private_ReferAndRevert_ProName()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The empty setter drops every assignment, so an ID given in markup cannot override TagID.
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

        protected override void OnDataBinding(EventArgs e)
        {
            // Page.GetDataItem needs an active data-binding context and throws outside one, so
            // this runs only while a template is being bound.
            object productName = DataBinder.Eval(this.Page.GetDataItem(), "ProductName");

            // A null or DBNull name leaves the markup Text; the value is written HTML encoded.
            if (productName != null && productName != DBNull.Value)
            {
                this.Text = System.Web.HttpUtility.HtmlEncode((string)productName);
            }
            base.OnDataBinding(e);
        }

    }
}
