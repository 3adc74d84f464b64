/*
 * A literal that, as it is data-bound, takes the current data item's ReplyText field as its Text.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_Revert : Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_Revert";

        public Private_ReferAndRevert_Revert()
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
        protected override void OnDataBinding(System.EventArgs e)
        {
            // GetDataItem needs an active data-binding context, for example inside a templated
            // list item. Outside one it throws.
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReplyText");

            // A missing reply, null or DBNull, keeps the existing Text. Otherwise the value is
            // cast to string.
            if (dataItem != null && dataItem != DBNull.Value)
            {
                Text = (string)dataItem;
            }
            base.OnDataBinding(e);
        }
    }
}
