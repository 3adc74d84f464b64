/*
 * On DataBind, adds one item for each payment gateway provider in the pay configuration. Each
 * item's value is the provider name, and its text comes from the "IDS_PayInterface_" resource for
 * that name. When AllowNull is true, an item with the text NullToDisplay and an empty value is
 * placed first.
 */
using System.Web.UI.WebControls;
using Lanvoza.Common;
using System.Web;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Backstage.Controls
{
	public class PayInterfaceDropDownList : DropDownList
	{
		private string nullToDisplay = "";
		private bool allowNull = true;
		public string NullToDisplay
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
            PayConfiguration section = PayConfiguration.GetConfig();
			GatewayProvider prodider = null;
			// Walks the configured keys in order and looks each provider up by its key.
			for (int i = 0; i < section.Keys.Count; i++)
			{
				prodider = section.Providers[section.Keys[i]] as GatewayProvider;
				this.Items.Add(new ListItem( ( (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PayInterface_" + prodider.Name )),prodider.Name));
			}
		    

			if (AllowNull)
			{
				// Inserted after the loop at index 0, so it sits above every provider whatever
				// their order.
				this.Items.Insert(0, new ListItem(NullToDisplay, string.Empty));
			}
		}
	}
}
