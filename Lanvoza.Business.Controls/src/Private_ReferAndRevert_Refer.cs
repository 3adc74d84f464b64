/*
 * Literal for the question text of an answered consultation, populated from the data item when its
 * container binds.
 */
using System;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（有回复的商品咨询内容）
    /// </summary>
    public class Private_ReferAndRevert_Refer : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_Refer";
        public Private_ReferAndRevert_Refer()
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
            // ConsultationText is HTML-encoded before display, so a stored "a<b" renders as
            // a&lt;b; a null or DBNull field leaves Text untouched.
            object consultationText = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ConsultationText");
            if ((consultationText != null) && (consultationText != DBNull.Value))
            {
                this.Text = System.Web.HttpUtility.HtmlEncode((string)consultationText);
            }
            base.OnDataBinding(e);
        }
    }
}
