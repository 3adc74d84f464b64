namespace Lanvoza.Common
{
    /// <summary>
    /// OneNumberAndPassword equals OneNumber plus OnePassword: 1 + 2 = 3.
    /// </summary>
    public enum RowContent
    {
        OneNumber = 1,
        OnePassword = 2,
        OneNumberAndPassword = 3
    }
}
