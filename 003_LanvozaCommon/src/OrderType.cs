namespace Lanvoza.Common
{
    /// <summary>
    /// NotSet is 0; Common and Card use 4 and 5.
    /// </summary>
    public enum OrderType
    {
        NotSet,
        Common = 4,
        Card = 5
    }
}
