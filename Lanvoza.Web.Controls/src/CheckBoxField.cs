namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The tick-box grid column under the name the product lists use; it works as CheckBoxColumn.
    /// </summary>
    public class CheckBoxField : CheckBoxColumn
    {
        protected override DataControlField CreateField()
        {
            return new CheckBoxField();
        }
    }
}
