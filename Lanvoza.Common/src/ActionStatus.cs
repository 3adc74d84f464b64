namespace Lanvoza.Common
{
    /// <summary>
    /// The Status a procedure hands back; 0 is success, as in the other *ActionStatus enums.
    /// </summary>
    public enum ActionStatus
    {
        Success = 0
    }
}
