namespace Lanvoza.Common
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid position type.
    /// </summary>
    public enum AdvPositionType
    {
        Vertical = 1,
        Horizontal = 2,
        AdRotator = 3,
        FrashUpdate = 4,
        AdvHtml = 5
    }
}
