/*
 * Thumbnail image for a consultation that has a reply, set per row during data binding.
 */
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 用户中心商品咨询管理（有回复的商品图片）
    /// </summary>
    public class Private_ReferAndRevert_ProImage : System.Web.UI.WebControls.Image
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
            // Reads ThumbnailsUrl from the current data item via Page.GetDataItem; a missing value
            // (null or DBNull) leaves ImageUrl as configured, and a non-string throws on the cast.
            object obj2 = System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), "ThumbnailsUrl");
            if ((obj2 != null) && (obj2 != DBNull.Value))
            {
                this.ImageUrl = (string)obj2;
            }
            base.OnDataBinding(e);
        }
    }
}
