/*
 * Image element that shows the icon for the product type held in view state and renders nothing
 * when the type is Hidden. At render time it builds the image path and alt text from the type's
 * resource name.
 */
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    public class ProductTypeDisplayImage : HtmlImage
    {
        public ProductType ProductType
        {
            get
            {
                //Load from view state, this value persisted across post backs
                if (ViewState["ProductType"] == null)
                {
                    // Hidden is the default, which suppresses rendering until a type is set.
                    return ProductType.Hidden;
                }
                else
                {
                    return (ProductType)ViewState["ProductType"];
                }
            }
            set
            {
                ViewState["ProductType"] = value;
            }
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // For Hidden no markup is written at all, not even an empty img tag.
            if (this.ProductType != ProductType.Hidden)
            {
                // Path is {application path}/Admin/images/type/{resource name}.gif, and the same
                // resource name selects the alt text below.
                this.Src = Globals.ApplicationPath + "/Admin/images/type/" + EnumResourceNames.Of(this.ProductType) + ".gif";
                this.Alt = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ProductType_" + EnumResourceNames.Of(this.ProductType));
                base.Render(writer);
            }
        }
    }
}
