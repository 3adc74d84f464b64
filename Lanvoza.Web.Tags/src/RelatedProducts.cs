/*
 * Related products block that finds the skin Repeater and calls BindList on the first request.
 * GetProductId supplies the product id from the query string.
 */
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class RelatedProducts : AscxTemplatedWebControl
    {
        #region Private Members
        private Repeater rptRelatedTypes;
        #endregion

        protected override void OnInit(System.EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Skin-RelatedProducts.ascx";
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            rptRelatedTypes = (Repeater)FindControl("rptRelatedTypes");

            // Skipped on postbacks, so the repeater keeps what it rendered through its view state.
            if (!Page.IsPostBack)
                this.BindList();
        }

        /// <summary> 绑定列表数据</summary>
        public void BindList()
        {
        }

        /// <summary> 购买的商品的ID </summary> 
        protected int GetProductId
        {
            // Reads productId from the query string, passing 0 as the fallback for SafeInt.
            get { return Globals.SafeInt(Page.Request.QueryString["productId"], 0); }
        }
    }
}
