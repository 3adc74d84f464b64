/*
 * Loads the related-products skin template, finds its rptRelatedTypes repeater, and calls BindList
 * on first load only.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class RelatedProducts : TemplatedWebControl
    {

        #region Control Fields
        private Repeater rptRelatedTypes;
        #endregion


        #region Methods
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)

                ExternalSkinFileName = "Tags/Skin-RelatedProducts.ascx";
            else
                ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptRelatedTypes = (Repeater)FindControl("rptRelatedTypes");

            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        public void BindList()
        {

        }
        #endregion

        #region Properties

        protected int GetProductId
        {
            // Reads productId from the query string, with 0 passed as SafeInt's fallback.
            get { return Globals.SafeInt(Page.Request.QueryString["productId"], 0); }
            
        }



        #endregion

    }
}
