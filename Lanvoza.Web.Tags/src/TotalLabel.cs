/*
 * A PriceLabel created with the productDetails_Total and productDetails_Total_v names.
 */
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class TotalLabel : PriceLabel
    {
        public TotalLabel()
            : base("productDetails_Total", "productDetails_Total_v")
        {
        }

    }
}
