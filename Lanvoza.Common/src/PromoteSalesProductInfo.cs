/*
 * Links a promotion activity to a product id. ProductType records which kind of link this is,
 * using the PromoteSalesProductType enum.
 */
namespace Lanvoza.Common
{
	public class PromoteSalesProductInfo
	{
		private int activityId;
		private int productId;
		private PromoteSalesProductType productType;
		public int ActivityId
		{
			get
			{
				return this.activityId;
			}
			set
			{
				this.activityId = value;
			}
		}
		public int ProductId
		{
			get
			{
				return this.productId;
			}
			set
			{
				this.productId = value;
			}
		}
		public PromoteSalesProductType ProductType
		{
			get
			{
				return this.productType;
			}
			set
			{
				this.productType = value;
			}
		}
		public PromoteSalesProductInfo()
		{
		}
		public PromoteSalesProductInfo(int activityId, int productId, PromoteSalesProductType productType)
		{
			this.activityId = activityId;
			this.productId = productId;
			this.productType = productType;
		}
	}
}
