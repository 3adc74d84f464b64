/*
 * Shows a cart product image whose URL comes from the ImageUrl field of the current data item. Its
 * size is held in its own Width and Height and applied to the base image at render time.
 */
using System;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 购物车商品图片
    /// </summary>
    public class Private_ShoppingCart_ProductImage : Image
    {
        private Unit weight;
        private Unit height;
        /// <summary>
        /// 宽度
        /// </summary>
        public Unit Width
        {
            get { return weight; }
            set { weight = value; }
        }
        public Unit Height
        {
            get { return height; }
            set { height = value; }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object image = DataBinder.Eval(this.Page.GetDataItem(), "ImageUrl");
            // A null or empty URL leaves the current ImageUrl unchanged.
            if (image != null && image != DBNull.Value && !string.IsNullOrEmpty((string)image))
            {
                this.ImageUrl = image.ToString();
            }
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The base sizes are overwritten on every render; an unset field holds the default,
            // empty Unit.
            base.Height = this.Height;
            base.Width = this.Width;
            base.Render(writer);
        }
    }
}
