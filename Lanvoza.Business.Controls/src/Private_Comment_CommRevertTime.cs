/*
 * Literal for bound templates that formats the current item's ReplyDate through
 * Formatter.FormatDate, optionally including the time.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertTime : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_Comment_CommRevertTime";
        /// <summary>
        /// Defaults to false and is passed to FormatDate as its second argument.
        /// </summary>
        private bool showTime;

        public Private_Comment_CommRevertTime()
        {
            base.ID = "lit_Private_Comment_CommRevertTime";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "ReplyDate");
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // The field must be a boxed DateTime, since other types make the unboxing throw.
                // ShowTime is read here, so it has to be set before data binding.
                this.Text = Formatter.FormatDate((DateTime)dataItem, this.ShowTime);
            }
            base.OnDataBinding(e);
        }

        public bool ShowTime
        {
            get
            {
                return this.showTime;
            }
            set
            {
                this.showTime = value;
            }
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
