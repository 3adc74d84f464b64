/*
 * Shows the result of ProductCatalog.GetNoProductCheck in a grid on the administration screen. The
 * query runs and the grid is bound only on the first request, not on postbacks.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class NoProductCheck : AdminFramedTemplatedWebControl
    {
        private Lanvoza.Web.Controls.CustomGridView grdNoProductCheckList;

        protected override void AttachChildControls()
        {
            this.grdNoProductCheckList = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdNoProductCheckList");
            if(!this.Page.IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The whole result set is bound at once. No pager or filter is applied.
            Lanvoza.SystemServices.DbQueryResult noProduct = Lanvoza.Commodities.Components.ProductCatalog.GetNoProductCheck();
            this.grdNoProductCheckList.DataSource = noProduct.Data;
            this.grdNoProductCheckList.DataBind();
        }
    }
}
