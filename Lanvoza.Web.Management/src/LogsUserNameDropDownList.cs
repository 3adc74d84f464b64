/*
 * A drop-down list filled on DataBind from EventLogs.GetOperationUseNames. Each name serves as
 * both the shown text and the value, and an optional blank entry can come first.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Commodities.Components;

namespace Lanvoza.Web.Management
{
    public class LogsUserNameDropDownList : DropDownList
    {
        private bool allowNull = true;//是否允许为空，默认允许
        private string nullToDisplay = "";
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }
        public string NullToDisplay //未选择时的显示文本
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }
        public override void DataBind()
        {
            // Clearing first keeps a repeated DataBind from adding a second copy of the names.
            Items.Clear();
            IList<string> items = new List<string>();
            items = EventLogs.GetOperationUseNames();
            // The blank entry has an empty value, so a caller can treat an empty SelectedValue as
            // no choice; its text comes from NullToDisplay.
            if (AllowNull)
            {
                Items.Add(new ListItem(NullToDisplay, string.Empty));
            }
            foreach (string item in items)
            {             
                Items.Add(new ListItem(item,item));
            }
        }
    }
}
