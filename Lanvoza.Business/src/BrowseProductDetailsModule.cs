/*
 * Subscribes to the application's ViewProduct event. On each view it adds one to the product's
 * browse count and records the product in the browse-history cookie.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using System.Xml;

namespace Lanvoza.Business
{
    /// <summary>
    /// 表示商品详细模块
    /// </summary>
    public class BrowseProductDetailsModule : IHiModule
    {
        #region IHiModule 成员


        public void Init(HiApplication hia, XmlNode node)
        {
            
            // Without an application there is nothing to subscribe to, so the module stays
            // inactive.
            if (hia == null)
                return;
            hia.ViewProduct += new ProductEventHandler(hia_ViewProduct);
        }

        void hia_ViewProduct(IBizObject bizObject, HiEventArgs e)
        {
            ProductBrowseItem productBrowseItem = (ProductBrowseItem)bizObject;

            // The count is incremented only for positive product ids, but the cookie is updated
            // for every view.
            if (productBrowseItem.ProductId > 0)
            {
                BrowseDataProvider.Instance().UpdateProductBrowseTimes(productBrowseItem.ProductId, 1);
            }

            ProductBrowseRecordsCookie.SetProductBrowseRecords(productBrowseItem.ProductId, productBrowseItem.Length);
        }

        #endregion
    }

}
