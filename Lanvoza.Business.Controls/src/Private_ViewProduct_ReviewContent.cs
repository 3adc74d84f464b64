/*
 * Literal whose ID is reset to TagID at each render, just before the base render, so any ID
 * assigned earlier is replaced at output time.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewContent : Literal
    {
        public const string TagID = "lit_Private_ViewProduct_ReviewContent";

        protected override void Render(HtmlTextWriter writer)
        {
            this.ID = TagID;
            base.Render(writer);
        }
    }
}
