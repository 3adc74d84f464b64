namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The date-picker box of the admin and storefront skins (the same as Calendar).
    /// </summary>
    public class WebCalendar : Calendar
    {
    }
}
