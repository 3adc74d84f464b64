/*
 * A literal that assigns TagID to its ID during rendering, so the ID takes that value only when
 * output is written.
 */
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_ReviewTitle : Literal
    {
        public const string TagID = "Private_ViewProduct_ReviewTitle";
        protected override void Render(HtmlTextWriter writer)
        {
            base.ID = TagID;
            base.Render(writer);
        }

    }
}
