namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// A list bound like a Repeater that lays its items out in RepeatColumns columns.
    /// </summary>
    public class CustomRepeater : DataList
    {
    }
}
