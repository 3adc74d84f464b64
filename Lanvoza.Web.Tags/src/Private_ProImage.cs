/*
 * Image whose URL comes from the bound item's ThumbnailsUrl field and whose size comes from
 * ImageWeight and ImageHeight. A null or DBNull URL keeps whatever ImageUrl was set before.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 私有模板标签，用于ProductList模板，表示商品小图片
    /// </summary>
    public class Private_ProImage:Image
    {
		private Unit weight;
		private Unit height;
		public Unit ImageWeight
		{
			get { return weight; }
			set { weight = value; }
		}

		public Unit ImageHeight
		{
			get { return height; }
			set { height = value; }
		}
		protected override void OnDataBinding(System.EventArgs e)
		{
			object thumbnailsUrl = DataBinder.Eval(Page.GetDataItem(), "ThumbnailsUrl");
			if (thumbnailsUrl != null && thumbnailsUrl != System.DBNull.Value)
			{
				ImageUrl = thumbnailsUrl.ToString();
			}

			base.OnDataBinding(e);
		}


		/// <summary>
		/// Size is copied at render time, so it overrides any Width or Height set earlier. An unset
		/// ImageWeight or ImageHeight is an empty Unit.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			Height = ImageHeight;
			Width = ImageWeight;
			base.Render(writer);
		}
    }
}
