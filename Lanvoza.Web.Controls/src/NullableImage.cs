namespace Lanvoza.Web.Controls
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An image whose url may be missing: shows Icon, and writes nothing while Icon is empty.
    /// </summary>
    public class NullableImage : Image
    {
        public string Icon
        {
            get
            {
                return (string) this.ViewState["Icon"];
            }
            set
            {
                this.ViewState["Icon"] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Icon))
            {
                return;
            }
            this.ImageUrl = this.Icon;
            base.Render(writer);
        }
    }
}
