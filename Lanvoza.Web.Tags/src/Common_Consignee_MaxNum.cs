/*
 * Literal with the fixed ID lbl_Common_Consignee_MaxNum that, when left empty, renders the global
 * resource IDS_UserShippingAddresses_Add_Many formatted with the site's ShippingAddressQuantity.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Tags
{
    public class Common_Consignee_MaxNum : System.Web.UI.WebControls.Literal
	{
		public Common_Consignee_MaxNum()
		{
			base.ID = TagID;
		}
		public const string TagID = "lbl_Common_Consignee_MaxNum";

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Any Text set beforehand is kept. Otherwise the resource string is used as a format
			// pattern, so with a quantity of 5 its {0} placeholder becomes 5.
			if (string.IsNullOrEmpty(base.Text))
			{
				Lanvoza.SystemServices.SiteSettings siteSetting= Lanvoza.SystemServices.HiContext.Current.SiteSettings;
				base.Text =string.Format((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_UserShippingAddresses_Add_Many"), siteSetting.ShippingAddressQuantity);
			}
			base.Render(writer);
		}
	}
}
