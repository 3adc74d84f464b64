/*
 * Literal that, during data binding inside a template, shows the current item's ReplyCount as
 * digits. Its ID is fixed to TagID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Globalization;
namespace Lanvoza.Web.Tags
{
    public class Private_Comment_CommRevertNum : Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertNum";
        public Private_Comment_CommRevertNum()
            : base()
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
            // Page.GetDataItem throws when no data-binding context is active.
            object replyCount = DataBinder.Eval(Page.GetDataItem(), "ReplyCount");
            if ((replyCount != null) && (replyCount != DBNull.Value))
            {
                // The unboxing cast needs a boxed int; a long or decimal value throws
                // InvalidCastException. The invariant culture keeps the digits and minus sign
                // independent of the request culture.
                Text = ((int)replyCount).ToString(CultureInfo.InvariantCulture);
            }
            base.OnDataBinding(e);
        }
    }
}
