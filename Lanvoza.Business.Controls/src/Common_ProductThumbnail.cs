namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品缩略图，图片地址由页面设置
    /// </summary>
    public class Common_ProductThumbnail : System.Web.UI.WebControls.Image
    {
    }
}
