namespace Lanvoza.Web.Controls
{
    using System.Web.UI;

    /// <summary>
    /// Storefront tag whose skin is an .ascx user control of the theme, named by SkinName
    /// ("/ascx/tags/Common_X/Skin-Common_X.ascx" is looked for under the theme folder).
    /// </summary>
    [ParseChildren(true)]
    public abstract class AscxTemplatedWebControl : TemplatedWebControl
    {
    }
}
