namespace Lanvoza.SystemServices
{
    /// <summary>
    /// The action a CreateUpdateDelete* provider method performs; the stored procedures receive it
    /// as an int in their @Action parameter: Create 0, Update 1, Delete 2.
    /// The IDTP_* names are the same three actions under the names the older code uses.
    /// </summary>
    public enum DataProviderAction
    {
        Create = 0,
        Update = 1,
        Delete = 2,
        IDTP_CREATE = Create,
        IDTP_UPDATE = Update,
        IDTP_DELETE = Delete
    }
}
