/*
 * Edits an existing quantity-discount promotion. On the first load it checks that the id in the
 * query string names a promotion of that type, then fills the shared promotion view and the
 * quantity view from it. The save click validates the page, then the promote view, then the
 * quantity view, stopping at the first failure. It builds a QuantityDiscountInfo from both views
 * and stores it with SalesManager.UpdatePromote, showing a message for each outcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.DiscountPromotionManagement)]
    public class EditQuantityDiscount : AdminFramedTemplatedWebControl
    {
        #region 声明控件变量

        /// <summary>
        /// 引用控件
        /// </summary>
        private PromoteView editpromoteSales;
        private QuantityDiscountView editQuantityDiscount;
        private IButton btnEditQuantityDiscount;
        #endregion
        /// <summary>
        /// Set only in the first-load branch of AttachChildControls, so on a postback it stays 0
        /// until the click handler reads the query string again.
        /// </summary>
        private int activityId;

        #region 重写 OnInit 方法

        /// <summary>
        /// 引发 System.Web.UI.Control.Init 事件
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs 对象</param>
        /// <exception cref="AppException"></exception>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                ExternalSkinFileName = "Admin/Promote/Skin-EditQuantityDiscount.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        #endregion

        #region OnLoad
        protected override void AttachChildControls()
        {
            this.editpromoteSales = (PromoteView)this.FindControl("editpromoteSales");
            this.editQuantityDiscount = (QuantityDiscountView)this.FindControl("editQuantityDiscount");

            this.btnEditQuantityDiscount = ButtonManager.Create(this.FindControl("btnEditQuantityDiscount"));
            btnEditQuantityDiscount.Click += new EventHandler(btnEditQuantityDiscount_Click);

            if (!Page.IsPostBack)
            {
                // Without an activityId nothing is loaded, and both views stay as the skin renders
                // them.
                if (Page.Request.QueryString["activityId"] != null)
                {
                    activityId = Globals.SafeInt(Page.Request.QueryString["activityId"], 0);
                    PromoteSalesInfo promoteSales = Sales.GetPromote(activityId);
                    // Guards the cast below. A missing promotion, or one of another type such as a
                    // Present offer, ends the request with ResourceNotFoundException instead of a
                    // failed cast.
                    if (promoteSales == null || promoteSales.PromoteType != PromoteType.QuantityDiscount)
                        throw new ResourceNotFoundException();
                    QuantityDiscountInfo quantityInfo = (QuantityDiscountInfo)promoteSales;
                    editQuantityDiscount.Item = quantityInfo;
                    editpromoteSales.Item = promoteSales;
                }
            }
        }
        #endregion

        private void btnEditQuantityDiscount_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            // Each view is read and then checked in turn. The first one that fails shows its own
            // CurrentErrors, and nothing is saved.
            PromoteSalesInfo proSalesInfo = this.editpromoteSales.Item;
            if (!editpromoteSales.IsValid)
            {
                ShowMsg(this.editpromoteSales.CurrentErrors, false);
                return;
            }
            QuantityDiscountInfo line = this.editQuantityDiscount.Item;
            if (!editQuantityDiscount.IsValid)
            {
                ShowMsg(this.editQuantityDiscount.CurrentErrors, false);
                return;
            }
            // Read again here because the field holds its value only on the first load. A missing
            // or non-numeric id becomes 0.
            activityId = Globals.SafeInt(Page.Request.QueryString["activityId"], 0);
            // The type is fixed to QuantityDiscount, and both times are stored in UTC. Quantity
            // and DiscountValue come from the quantity view; the other fields come from the
            // promote view.
            PromoteSalesInfo promoteSales = new QuantityDiscountInfo(activityId, proSalesInfo.Name
                , PromoteType.QuantityDiscount, proSalesInfo.Description
                , proSalesInfo.StartTime.ToUniversalTime(), proSalesInfo.ClosingTime.ToUniversalTime()
                , line.Quantity, line.DiscountValue);


            PromoteActionStatus status = SalesManager.UpdatePromote(promoteSales);
            // Besides Success, only ExcitePromoteName has its own message, the duplicate-name one;
            // any other status shows the generic error.
            if (status == PromoteActionStatus.Success)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.ExcitePromoteName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditQuantityDiscount", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
