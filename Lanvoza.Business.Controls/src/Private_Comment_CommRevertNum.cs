/*
 * Literal for bound templates that shows the current item's ReplyCount as plain digits.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertNum : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertNum";

        public Private_Comment_CommRevertNum()
        {
            base.ID = "lit_Private_Comment_CommRevertNum";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReplyCount");
            // A null or DBNull value leaves Text as it was.
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // The invariant culture keeps the output, including any negative sign, independent
                // of the request culture; 1200 renders as "1200". The field must be a boxed int,
                // or the unboxing throws.
                this.Text = ((int)dataItem).ToString(CultureInfo.InvariantCulture);
            }
            base.OnDataBinding(e);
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
    }
}
