/*
 * Literal for the reply text of an answered consultation, filled from the current row's ReplyText
 * during data binding.
 */
using System;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（有回复的商品回复内容）
    /// </summary>
    public class Private_ReferAndRevert_Revert : System.Web.UI.WebControls.Literal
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

        protected override void OnDataBinding(EventArgs e)
        {
            // Unlike the consultation text, ReplyText is assigned without HtmlEncode; null or
            // DBNull keeps the existing Text, and GetDataItem throws when no binding container is
            // active.
            object obj2 = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ReplyText");
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                this.Text = (string)obj2;
            }
            base.OnDataBinding(e);
        }
    }
}
