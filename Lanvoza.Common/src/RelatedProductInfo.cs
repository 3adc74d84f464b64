/*
 * Links a product to another product under a relation type id. The constructor takes productId,
 * relatedProductId and relatedTypeId in that order, although it assigns them in a different order.
 */
namespace Lanvoza.Common
{
	public class RelatedProductInfo
	{
		private int productId;
		private int relatedProductId;
		private int relatedTypeId;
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
		public int RelatedProductId
		{
			get
			{
				return this.relatedProductId;
			}
			set
			{
				this.relatedProductId = value;
			}
		}
		public int RelatedTypeId
		{
			get
			{
				return this.relatedTypeId;
			}
			set
			{
				this.relatedTypeId = value;
			}
		}
		public RelatedProductInfo()
		{
		}
		public RelatedProductInfo(int productId, int relatedProductId, int relatedTypeId)
		{
			this.productId = productId;
			this.relatedTypeId = relatedTypeId;
			this.relatedProductId = relatedProductId;
		}
	}
}
