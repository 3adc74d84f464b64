using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// This  control  provides  how  using  DropDownList  to  feed  back SaleStatistics
    /// </summary>
    public class SelectModeDropDownList : DropDownList
    {
        /// <summary>
        /// Initializes  a  new  instance  of  the  SelectModeDropDownList class.
        /// </summary>
        public SelectModeDropDownList()
        {
            // Nothing is selected here. A DropDownList falls back to its first item, so drop-down
            // mode is the default.
            this.Items.Clear();
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_SelectModeDropDownList_DropDownList"), ((int)SelectModeTypes.DropDownList).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string) HttpContext.GetGlobalResourceObject("Resources", "IDS_SelectModeDropDownList_SingleButton"), ((int)SelectModeTypes.SingleButton).ToString(CultureInfo.InvariantCulture)));
        }

        /// <remarks>
        /// 2008-1-22 Modify for  Setting  invalid  value  or  empty  string  is IndexOf(-1)
        /// </remarks>
        public SelectModeTypes SelectedValue
        {
            // Values are enum integers in invariant form, and parsing uses the same culture.
            get { return (SelectModeTypes)int.Parse(base.SelectedValue, CultureInfo.InvariantCulture); }
            // An unknown value clears the selection rather than throwing.
            set { base.SelectedIndex = base.Items.IndexOf(base.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture))); }
        }
    }
}
