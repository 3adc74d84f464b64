namespace Lanvoza.Common.BaseStationService.ServiceAuthorization
{
    /// <summary>
    /// Whether the site holds a commercial licence. No licence server or key exists for this
    /// site, so the check always refuses.
    /// </summary>
    public static class CommercialLicenser
    {
        public static bool CheckCommercial()
        {
            return false;
        }
    }

    /// <summary>
    /// Whether the site is licensed to replace the maker's copyright notice with its own. No licence
    /// server or key exists for this site, so the check always refuses.
    /// </summary>
    public static class CopyrightLicenser
    {
        public static bool CheckCopyright()
        {
            return false;
        }
    }

    /// <summary>
    /// Whether agents may bind their own domain names, and how many. No licence server or key
    /// exists for this site, so binding is never allowed and the licensed quantity is 0.
    /// </summary>
    public static class UrlBindLicenser
    {
        public static bool AllowBind()
        {
            return false;
        }

        public static int GetQuantity()
        {
            return 0;
        }
    }
}
