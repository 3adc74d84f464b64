/*
 * Admin framed template control that attaches no child controls or events.
 */
namespace Lanvoza.Web.Management
{
    public class ResourceNotFound : AdminFramedTemplatedWebControl
    {
        protected override void AttachChildControls()
        {
        }
    }
}
