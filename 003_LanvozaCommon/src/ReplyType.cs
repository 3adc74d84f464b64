namespace Lanvoza.Common
{
    /// <summary>
    /// Reply is 1 and Complain 2; 0 is undefined.
    /// </summary>
    public enum ReplyType
    {
        Reply = 1,
        Complain
    }
}
