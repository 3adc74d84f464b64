using System.Web;
using System.Web.UI;

using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
	public class AuctionTypeDisplayImage : System.Web.UI.HtmlControls.HtmlImage
	{
		public AuctionType AuctionType
		{
			get
			{
				if (this.ViewState["AuctionType"] == null)
				{
					// 99 stands for "never set".
					return AuctionType.NotSet;
				}
				return (AuctionType)this.ViewState["AuctionType"];
			}
			set
			{
				this.ViewState["AuctionType"] = value;
			}
		}
		protected override void Render(HtmlTextWriter writer)
		{
			// Nothing is rendered when the type is unset or General. The file name and alt key
			// come from the enum name, for example ".../Admin/images/auction/GroupPurchase.gif".
			if (AuctionType != AuctionType.NotSet && AuctionType != AuctionType.General)
			{
                this.Src = Globals.ApplicationPath + "/Admin/images/auction/" + EnumResourceNames.Of(AuctionType) + ".gif";
                this.Alt = ((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(AuctionType)));
				base.Render(writer);
			}
		}
	}
}
