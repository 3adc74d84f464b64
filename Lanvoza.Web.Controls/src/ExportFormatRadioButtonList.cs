namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The file formats of an export: "csv" (comma separated, selected) or "txt" (tab separated).
    /// </summary>
    public class ExportFormatRadioButtonList : RadioButtonList
    {
        public ExportFormatRadioButtonList()
        {
            this.RepeatDirection = RepeatDirection.Horizontal;
            ListItem csv = new ListItem("CSV格式", "csv");
            csv.Selected = true;
            this.Items.Add(csv);
            this.Items.Add(new ListItem("TXT格式", "txt"));
        }
    }
}
