namespace Lanvoza.Web.Controls
{
    using System.Web;

    /// <summary>
    /// ImageLinkButton for deleting: it asks for confirmation before posting back.
    /// </summary>
    public class DeleteImageLinkButton : ImageLinkButton
    {
        public DeleteImageLinkButton()
        {
            this.CausesValidation = false;
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            if (string.IsNullOrEmpty(this.DeleteMsg))
            {
                this.DeleteMsg = "确定要删除吗？";
            }
            base.OnPreRender(e);
        }
    }
}
