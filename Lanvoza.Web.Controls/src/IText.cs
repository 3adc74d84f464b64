namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// A control that shows a text and can be hidden, e.g. the buttons ButtonManager.Create hands out.
    /// </summary>
    public interface IText
    {
        string Text { get; set; }

        bool Visible { get; set; }
    }
}
