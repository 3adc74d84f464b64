/*
 * Plug-in module that sends stock notification emails. Init subscribes to the application's
 * ProductStockUpdate event, and the handler queues an email for each address the provider returns
 * for the product, then clears that product's notify records.
 */
namespace Lanvoza.Backstage
{
    using Lanvoza.SystemServices;
    using Lanvoza.Messages;
    using Lanvoza.Common;
    using System.Data.Common;

    public class ProductStockUpdateModule : IHiModule
    {
        public void Init(HiApplication hia, System.Xml.XmlNode node)
        {
            if (hia == null)
            {
                return;
            }
            hia.ProductStockUpdate += new ProductEventHandler(this.hia_ProductStockUpdate);
        }

        private void hia_ProductStockUpdate(IBizObject bizObject, HiEventArgs e)
        {
            ProductInfo product = (ProductInfo) bizObject;
            foreach (string emailAddress in ProductManagerDataProvider.Instance().ProductStockUpdate(product.ProductId))
            {
                // Queuing depends on the site's admin email setting being non-empty, not on the
                // recipient address.
                if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress))
                {
                    Emails.EnqueuEmail(BizEmails.ProductNotify("ProductNotify", emailAddress, product));
                }
            }
            // The notify records are cleared whether or not any email was queued.
            ProductManagerDataProvider.Instance().DeleteProductNotify(product.ProductId);
        }
    }
}
