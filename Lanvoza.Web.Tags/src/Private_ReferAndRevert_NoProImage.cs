/*
 * Shows a product thumbnail inside a data-bound template, with a fixed ID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_NoProImage : Image
    {
        public const string TagID = "img_Private_ReferAndRevert_NoProImage";


        public Private_ReferAndRevert_NoProImage()
        {
            base.ID = TagID;
        }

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

        /// <summary>
        /// Page.GetDataItem returns the item of the template being bound, and its ThumbnailsUrl
        /// becomes ImageUrl. A null or DBNull keeps the current ImageUrl, and a non-string value
        /// makes the cast throw.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            object thumbnailsUrl = DataBinder.Eval(this.Page.GetDataItem(), "ThumbnailsUrl");

            if (thumbnailsUrl != null && thumbnailsUrl != DBNull.Value)
            {
                this.ImageUrl = (string)thumbnailsUrl;
            }
            base.OnDataBinding(e);
        }
    }
}
