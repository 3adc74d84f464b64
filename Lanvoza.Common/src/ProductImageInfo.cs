/*
 * Immutable record of one product image: the image and product ids, an optional image type id, a
 * description and an image URL. All values are fixed by the constructor and exposed through
 * read-only properties. The type is marked Serializable, so all five fields are part of its
 * serialized form.
 */
using System;
using System.Web;

namespace Lanvoza.Common
{
    [Serializable]
    public class ProductImageInfo
    {
        int productImageId;
        int productId;
        /// <summary>
        /// Nullable: null means the image carries no type id, which is distinct from a type id of
        /// 0.
        /// </summary>
        int? imageTypeId;
        string description;
        string imageUrl;

        public ProductImageInfo(int productImageId, int productId, int? imageTypeId, string description, string imageUrl)
        {
            this.productImageId = productImageId;
            this.productId = productId;
            this.imageTypeId = imageTypeId;
            this.description = description;
            this.imageUrl = imageUrl;
        }

        public string ImageUrl
        {
            get { return this.imageUrl; }
        }

        public int ProductImageId
        {
            get { return this.productImageId; }
        }

        public int ProductId
        {
            get { return this.productId; }
        }

        public int? ImageTypeId
        {
            get { return this.imageTypeId; }
        }

        public string Description
        {
            get { return this.description; }
        }
    }
}
