namespace Lanvoza.Web.Controls
{
    /// <summary>
    /// The row radio button under the name the admin lists use: the buttons of all rows with the
    /// same GroupName (or ID) form one group, as ListRadioButton.
    /// </summary>
    public class GroupRadioButton : ListRadioButton
    {
    }
}
