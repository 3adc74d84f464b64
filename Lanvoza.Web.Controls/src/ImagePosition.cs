namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// Which side of its text a control puts its image.
    /// </summary>
    public enum ImagePosition
    {
        Left,
        Right
    }
}
