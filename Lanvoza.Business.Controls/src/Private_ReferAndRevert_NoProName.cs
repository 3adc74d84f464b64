/*
 * Literal that shows the bound item's ProductName, HTML-encoded, under an ID fixed to its TagID.
 */
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理无回复的商品名
    /// </summary>
    public class Private_ReferAndRevert_NoProName : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_NoProName";
        public Private_ReferAndRevert_NoProName()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The setter discards every value, so the ID always stays TagID.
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
            object obj2 = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ProductName");
            // A null or DBNull name leaves Text unchanged. Any other value must be a string, or
            // the cast throws.
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                this.Text = System.Web.HttpUtility.HtmlEncode((string)obj2);
            }
            base.OnDataBinding(e);
        }

    }
}
