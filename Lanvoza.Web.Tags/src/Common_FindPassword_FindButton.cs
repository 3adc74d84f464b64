/*
 * Find button whose Render falls back to a fixed literal caption, rather than a resource lookup,
 * when Text is empty. Its ID override discards every assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_FindButton : Button
    {
        public const string TagID = "btn_Common_FindPassword_FindButton";

        public Common_FindPassword_FindButton()
        {
            ID = TagID;
        }


        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
                Text = "找回";

            base.Render(writer);

        }
    }
}
