/*
 * Shows a product's rating as a skin image chosen by its numeric value. It renders only the child
 * image and no wrapper tag of its own.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class ProductRateImage : System.Web.UI.WebControls.WebControl
    {
        private object rate;
        public object Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps repeated calls from stacking several images.
            Controls.Clear();
            Lanvoza.Web.Controls.NullableImage NullableImage = new Lanvoza.Web.Controls.NullableImage();
            NullableImage.Attributes.Add("Style", "boder:0px");
            // Rate must hold a boxed int for the cast. For example, 4 gives the skin path plus
            // "/images/rate/4.gif", while null, DBNull or 0 leave Icon unset.
            if (Rate != null && Rate != DBNull.Value && (int)Rate != 0)
            {
                NullableImage.Icon = Globals.GetSkinPath() + "/images/rate/" + Rate + ".gif";
            }
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                NullableImage.Attributes.Add("class", this.CssClass);
            }
            Controls.Add(NullableImage);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (HasControls())
            {// render child controls
                foreach (Control ctl in Controls)
                {
                    ctl.RenderControl(writer);
                }
            }
        }
    }
}
