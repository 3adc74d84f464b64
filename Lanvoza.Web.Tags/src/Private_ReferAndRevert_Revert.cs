/*
 * Literal that shows the ReplyText field of the current data item during data binding. Its server
 * ID is fixed to TagID.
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
        /// <summary>
        /// Text is replaced only when ReplyText holds a value, and null or DBNull leaves the
        /// existing Text alone. A value that is not a string makes the cast throw.
        /// </summary>
        protected override void OnDataBinding(System.EventArgs e)
        {
            object replyText = DataBinder.Eval(this.Page.GetDataItem(), "ReplyText");

            if (replyText != null && replyText != DBNull.Value)
            {
                Text = (string)replyText;
            }
            // This runs after Text is assigned, so handlers of the DataBinding event see the new
            // value.
            base.OnDataBinding(e);
        }
    }
}
