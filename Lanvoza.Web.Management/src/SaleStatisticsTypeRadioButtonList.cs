using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// This  control  provides  a  set  of  radio  button  for  SaleStatisticsType
    /// </summary>
    public class SaleStatisticsTypeRadioButtonList : RadioButtonList
    {
        /// <summary>
        /// Initializes a new instance of the SaleStatisticsTypeRadioButtonList class.
        /// </summary>
        public SaleStatisticsTypeRadioButtonList()
        {
            // Values are the enum integers. The first item, sales counts, is selected by the
            // constructor.
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Counts"), ((int)SaleStatisticsType.SalesCounts).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Totals"), ((int)SaleStatisticsType.SalesAmounts).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_SaleStatisticsTypeRadioButtonList_Profits"), ((int)SaleStatisticsType.Profits).ToString(CultureInfo.InvariantCulture)));
            this.RepeatDirection = RepeatDirection.Horizontal;
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets or sets the selected value.
        /// </summary>
        /// <value>The selected value.</value>
        public SaleStatisticsType SelectedValue
        {
            // Enum.Parse accepts the numeric string. An empty value, when nothing is selected,
            // throws an ArgumentException.
            get { return (SaleStatisticsType)System.Enum.Parse(typeof(SaleStatisticsType), base.SelectedValue); }
            // An unknown value leaves FindByValue null, so IndexOf gives -1 and the selection is
            // cleared.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
