/*
 * Back button whose Render falls back to a fixed literal caption, rather than a resource lookup,
 * when Text is empty. Its ID override discards every assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
	public class Common_FindPassword_BackButton : Button
    {
        public const string TagID = "btn_Common_FindPassword_BackButton";

        public Common_FindPassword_BackButton()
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
                Text = "上一步";

            base.Render(writer);

        }
    }
}
