/*
 * Sets a product image's URL from the current data item's ThumbnailsUrl during data binding, with
 * an ID fixed to TagID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Lanvoza.Web.Tags
{
    public class Private_ReferAndRevert_ProImage : Image
    {
        public const string TagID = "img_Private_ReferAndRevert_ProImage";


        public Private_ReferAndRevert_ProImage()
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
        protected override void OnDataBinding(EventArgs e)
        {
            object thumbnailsUrl = DataBinder.Eval(this.Page.GetDataItem(), "ThumbnailsUrl");

            // A null or DBNull URL keeps whatever ImageUrl the markup gave, and a non-string value
            // makes the cast throw.
            if (thumbnailsUrl != null && thumbnailsUrl != DBNull.Value)
            {
                this.ImageUrl =(string) thumbnailsUrl;
            }
            base.OnDataBinding(e);
        }
    }
}
