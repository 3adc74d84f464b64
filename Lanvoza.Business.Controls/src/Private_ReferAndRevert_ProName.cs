/*
 * Literal that shows the bound item's ProductName, HTML-encoded, and keeps TagID as its ID.
 */
using System;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（有回复的商品名称）
    /// </summary>
    public class Private_ReferAndRevert_ProName : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Private_ReferAndRevert_ProName";
        public Private_ReferAndRevert_ProName()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are ignored, so markup or code cannot rename this control.
            set
            {
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object obj2 = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ProductName");
            // Only a real value replaces Text. Null or DBNull keeps what was there, and a
            // non-string value makes the cast throw.
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                this.Text = System.Web.HttpUtility.HtmlEncode((string)obj2);
            }
            base.OnDataBinding(e);
        }
    }
}
