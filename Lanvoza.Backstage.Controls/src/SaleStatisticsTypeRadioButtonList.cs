/*
 * Presents the three sale statistics measures, Counts, Totals and Profits, as a horizontal radio
 * button group. Item values are the enum's integers, the first item is preselected, and the choice
 * is exposed as a SaleStatisticsType.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Web.UI;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    public class SaleStatisticsTypeRadioButtonList : RadioButtonList
    {
        public SaleStatisticsTypeRadioButtonList()
        {
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Counts"), ((int)SaleStatisticsType.Counts).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Totals"), ((int)SaleStatisticsType.Totals).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Profits"), ((int)SaleStatisticsType.Profits).ToString(CultureInfo.InvariantCulture)));
            RepeatDirection = RepeatDirection.Horizontal;
            // A RadioButtonList has no implicit selection. Without this line the getter would pass
            // an empty string to Enum.Parse, which throws.
            this.SelectedIndex = 0;
        }

        public SaleStatisticsType SelectedValue
        {
            get
            {

                // Enum.Parse accepts the stored integer text as well as member names, so the
                // numeric item values parse directly.
                return (SaleStatisticsType)System.Enum.Parse(typeof(SaleStatisticsType), base.SelectedValue);

            }
            set
            {
                // A value with no matching item clears the selection, and reading the getter after
                // that throws as described above.
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));

            }
        }
    }
}
