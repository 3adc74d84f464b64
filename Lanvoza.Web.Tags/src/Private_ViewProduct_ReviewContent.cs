/*
 * A literal that sets its own ID to TagID each time it renders, so any ID given earlier is
 * replaced just before output.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_ReviewContent : Literal
    {
        public const string TagID = "lit_Private_ViewProduct_ReviewContent";

        protected override void Render(HtmlTextWriter writer)
        {
            base.ID = TagID;
            base.Render(writer);
        }
    }
}
