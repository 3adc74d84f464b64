/*
 * Literal for the date of an unanswered consultation: OnDataBinding reads ConsultationDate from
 * the current row and hands it with ShowTime to Formatter.FormatDate.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（无回复的商品咨询日期）
    /// </summary>
    public class Private_ReferAndRevert_NoReferTime : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_NoReferTime";
        /// <summary>
        /// Defaults to false; set it in markup before binding, since OnDataBinding reads it at that
        /// moment.
        /// </summary>
        private bool showTime;

        public Private_ReferAndRevert_NoReferTime()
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
            object obj2 = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ConsultationDate");
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                // The value must be a DateTime, as the unboxing cast throws otherwise; null or
                // DBNull skips formatting.
                this.Text = Formatter.FormatDate((DateTime)obj2, this.ShowTime);
            }
            base.OnDataBinding(e);
        }


        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
