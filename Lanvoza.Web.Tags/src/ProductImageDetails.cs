/*
 * Shows the product image from the skin, using the Icon path kept in ViewState and attaching an
 * onload call that resizes it to 250 by 250.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class ProductImageDetails : AscxTemplatedWebControl
    {

        #region Private Members
        private HtmlImage imgProducts;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-ProductImageDetails.ascx";
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Src is assigned while the children are attached, so Icon must be set before that
            // happens. A null Icon leaves the image with no source.
            imgProducts = (HtmlImage)FindControl("imgProducts");
            imgProducts.Src = this.Icon;
            // Passes the image element and the two 250 limits to the client-side ResizeImage
            // function when the image loads.
            imgProducts.Attributes.Add("onload", "ResizeImage(this,250,250);");

        }


        public string Icon
        {
            get 
            {
                if (ViewState["icon"] == null)
                {
                    return null;
                }
                return (string)ViewState["icon"]; 
            }
            set { ViewState["icon"] = value; }
        }

    }
}
