namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// Plain submit button usable as an IButton; it skips page validation.
    /// </summary>
    public class ClientButton : Button, IButton
    {
        public ClientButton()
        {
            this.CausesValidation = false;
        }
    }
}
