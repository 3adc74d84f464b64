namespace Lanvoza.SystemServices
{
    /// <summary>
    /// The site's global resource classes (App_GlobalResources) that the validation attributes of this
    /// assembly take their messages from: the validation block reads a message by its key from the
    /// global resource class named as the type.
    /// </summary>
    internal static class GlobalResources
    {
        internal sealed class Resources
        {
        }

        internal sealed class MemberRanks
        {
        }

        internal sealed class Roles
        {
        }
    }
}
