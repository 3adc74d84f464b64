/*
 * Delete link whose CommandName, not its ID, is fixed to TagID for row command handlers; an empty
 * caption defaults to IDS_Button_Delete from Resources.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_ShoppingCart_Delete : LinkButton
    {
        public const string TagID = "btn_Private_ShoppingCart_Delete";






        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Delete");
            }


            base.Render(writer);
        }

        public Private_ShoppingCart_Delete()
        {
            base.CommandName = TagID;
        }


        /// <summary>
        /// This hides rather than overrides the base property, so writes through a LinkButton
        /// reference still change base.CommandName.
        /// </summary>
        public new string CommandName
        {
            get { return base.CommandName; }
            set { }
        }
    }
}
