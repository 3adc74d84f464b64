/*
 * Renders a Label whose text is recomputed from StatusCode at render time; StatusCode lives in
 * ViewState and reads as NotYet until set. GetStatusText uses the application's global resource
 * for each known status and falls back to the built-in caption. Any other status gives an empty
 * string.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SalesManagement.Components;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// An order's shipping state in words (the Resources "Utilty_ShippingStatus_*" texts).
    /// </summary>
    public class ShippingStatusLabel : Label
    {
        public ShippingStatus StatusCode
        {
            get
            {
                if (this.ViewState["StatusCode"] == null)
                {
                    return ShippingStatus.NotYet;
                }
                return (ShippingStatus) this.ViewState["StatusCode"];
            }
            set
            {
                this.ViewState["StatusCode"] = value;
            }
        }

        public static string GetStatusText(ShippingStatus status)
        {
            switch (status)
            {
                case ShippingStatus.NotYet:
                    return ResourceText("Utilty_ShippingStatus_NotYet", "未发货");

                case ShippingStatus.Packing:
                    return ResourceText("Utilty_ShippingStatus_Packing", "配货中");

                case ShippingStatus.Delivered:
                    return ResourceText("Utilty_ShippingStatus_Delivered", "已发货");
            }
            return string.Empty;
        }

        private static string ResourceText(string key, string text)
        {
            // Outside a request HttpContext.Current is null and no lookup is tried. A resource
            // that is missing, empty or not a string (the as cast) also yields the fallback, e.g.
            // an absent Utilty_ShippingStatus_Packing gives the literal caption.
            string resource = (HttpContext.Current != null) ? (HttpContext.GetGlobalResourceObject("Resources", key) as string) : null;
            return string.IsNullOrEmpty(resource) ? text : resource;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = GetStatusText(this.StatusCode);
            base.Render(writer);
        }
    }
}
