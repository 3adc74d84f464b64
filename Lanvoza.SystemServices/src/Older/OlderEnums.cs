namespace Lanvoza.SystemServices
{
    /// <summary>
    /// The outcome of creating a site: Success, or what is already taken (application name, user
    /// name, email, url).
    /// </summary>
    public enum CreateSiteStatus
    {
        Success = 0,
        ApplicationName = 1,
        UserName = 2,
        Email = 3,
        UrlReserve = 4,
        UnknownError = 99
    }

    public enum EventType
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        Debug = 3
    }
}
