/*
 * A drop-down list of payment gateway providers from PayConfiguration, with one item per
 * configured key. Each item shows the provider's DisplayName and has its Name as value, and an
 * optional blank entry can be added.
 */
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management 
{
    public class PayInterfaceDropDownList : DropDownList
    {
        private string nullToDisplay = "";
        private bool allowNull=true;


        public string NullToDisplay //未选择时的显示文本
        {
            get { return nullToDisplay; }
            set { nullToDisplay = value; }
        }
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }


        public override void DataBind()
        {
            PayConfiguration pay = PayConfiguration.GetConfig();

            GatewayProvider provider = null;
            // Items are not cleared first, so each DataBind appends after whatever the list
            // already holds.
            for (int i = 0; i < pay.Keys.Count; i++)
            {
                provider = pay.Providers[pay.Keys[i]] as GatewayProvider;
                Items.Add(new ListItem(provider.DisplayName, provider.Name));
            }
            if (AllowNull)
            {
                // The blank entry is inserted at index 0 after the loop, so it still ends up
                // first.
                Items.Insert(0, new ListItem(NullToDisplay, ""));
            }
        }
    }
}
