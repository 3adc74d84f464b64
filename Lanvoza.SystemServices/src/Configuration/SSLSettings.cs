namespace Lanvoza.SystemServices.Configuration
{
    /// <summary>
    /// Whether secure pages are forced onto https: Ignore never, Default for the pages that ask for it, Always everywhere.
    /// </summary>
    public enum SSLSettings
    {
        Ignore = 0,
        Default = 1,
        Always = 2
    }
}
