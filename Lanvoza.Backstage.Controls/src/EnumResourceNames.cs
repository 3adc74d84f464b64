using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// The member name an enum value's resource key and image file are named after, e.g.
	/// IDS_AuctionType_GroupPurchase or images/auction/GroupPurchase.gif. Enum.ToString cannot give
	/// it: these enums hold several names for one value (older names callers use), and ToString
	/// returns any one of them.
	/// </summary>
	internal static class EnumResourceNames
	{
		public static string Of(AuctionType auctionType)
		{
			switch (auctionType)
			{
				case AuctionType.Common:
					return "Common";
				case AuctionType.GroupPurchase:
					return "GroupPurchase";
				case AuctionType.PackageSales:
					return "PackageSales";
				case AuctionType.PanicBuying:
					return "PanicBuying";
				default:
					return "NotSet";
			}
		}

		public static string Of(ProductType productType)
		{
			switch (productType)
			{
				case ProductType.Common:
					return "Common";
				case ProductType.RechargeableCard:
					return "RechargeableCard";
				case ProductType.Download:
					return "Download";
				case ProductType.Subscribe:
					return "Subscribe";
				case ProductType.OnlineService:
					return "OnlineService";
				default:
					return "NotSet";
			}
		}

		/// <summary>
		/// The order-type keys are IDS_OrderType_General (Common) and IDS_OrderType_Card.
		/// </summary>
		public static string Of(OrderType orderType)
		{
			switch (orderType)
			{
				case OrderType.Common:
					return "General";
				case OrderType.Card:
					return "Card";
				default:
					return "All_Oreder";
			}
		}
	}
}
