/*
 * A Button whose ID cannot be changed from TagID and which, when its Text is left empty, renders a
 * caption read from the SubmitOrder global resources.
 */
using Lanvoza.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 购物车上一步按钮
    /// </summary>
    public partial class Common_ShoppingCart_BackButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_BackButton";
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_BackButton()
        {
            base.ID = TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The fallback runs at render time, after view state has been saved, so it is not
            // persisted and the resource is read again on every render.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (String)HttpContext.GetGlobalResourceObject("SubmitOrder", "IDS_Button_ProButton");
            }
            base.Render(writer);
        }
    }
}
