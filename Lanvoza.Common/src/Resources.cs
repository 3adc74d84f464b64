namespace Lanvoza.Common
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Web;

    /// <summary>
    /// The site's global resource class "Resources" (App_GlobalResources/Resources.resx) as the
    /// validation attributes of this assembly name it: the validation block reads a message by its
    /// key through ResourceManager.
    /// </summary>
    internal sealed class Resources
    {
        private static readonly ResourceManager resourceManager = new GlobalResourceManager("Resources");

        private Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get { return resourceManager; }
        }

        /// <summary>
        /// Reads keys of one global resource class of the running site.
        /// </summary>
        private sealed class GlobalResourceManager : ResourceManager
        {
            private readonly string classKey;

            public GlobalResourceManager(string classKey)
            {
                this.classKey = classKey;
            }

            public override string GetString(string name)
            {
                return this.GetString(name, null);
            }

            public override string GetString(string name, CultureInfo culture)
            {
                if (HttpContext.Current == null)
                {
                    return null;
                }
                return (culture == null ? HttpContext.GetGlobalResourceObject(this.classKey, name) : HttpContext.GetGlobalResourceObject(this.classKey, name, culture)) as string;
            }
        }
    }
}
