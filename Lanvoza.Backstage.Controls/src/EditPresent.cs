/*
 * Edits an existing gift-with-purchase ("Present") promotion in the admin area.
 * AttachChildControls finds the two views and the save button in the skin and reads the activity
 * id from the query string on every request. On the first load it fills both views from the stored
 * promotion. The save click checks the page and then the shared promotion fields. It merges those
 * fields with the present view's amount and count into a new PresentInfo, passes that to
 * SalesManager.UpdatePromote and reports the returned status.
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
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.DiscountPromotionManagement)]
    public class EditPresent : AdminFramedTemplatedWebControl
    {

        /// <summary>
        /// 引用控件
        /// </summary>
        private PromoteView editpromoteSales;
        private PresentView editPresent;
        private IButton btnEditPresent;

        /// <summary>
        /// Id of the promotion being edited. AttachChildControls sets it on every request,
        /// postbacks included, so the click handler can rely on it.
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
            // A skin named by the page takes precedence; otherwise the default edit-present skin
            // file is used.
            if (SkinName == null)
                ExternalSkinFileName = "Admin/Promote/Skin-EditPresent.ascx";
            else
                ExternalSkinFileName = SkinName;
            base.OnInit(e);
        }
        #endregion

        #region OnLoad
        protected override void AttachChildControls()
        {
            this.editpromoteSales = (PromoteView)this.FindControl("editpromoteSales");
            this.editPresent = (PresentView)this.FindControl("editPresent");

            this.btnEditPresent = ButtonManager.Create(this.FindControl("btnEditPresent"));
            btnEditPresent.Click += new EventHandler(btnEditPresent_Click);

            // The offer is loaded into both views only on the first request that carries an
            // activityId. On postback the views keep what the user entered.
            // A missing or non-numeric value becomes 0.
            activityId = Globals.SafeInt(Page.Request.QueryString["activityId"], 0);
            if (!Page.IsPostBack && Page.Request.QueryString["activityId"] != null)
            {
                // One loaded object feeds both views, since PresentInfo can stand as a
                // PromoteSalesInfo (the constructor call below assigns one to that type).
                PresentInfo present = (PresentInfo)Sales.GetPromote(activityId);
                editPresent.Item = present;
                editpromoteSales.Item = present;
            }
        }
        #endregion
        private void btnEditPresent_Click(object sender, EventArgs e)
        {
            // Page-level validators are checked first. The promote view's own check follows and,
            // on failure, shows its messages and stops the save.
            if (!Page.IsValid)
            {
                return;
            }
            PresentInfo presentInfo = this.editPresent.Item;
            PromoteSalesInfo proSalesInfo = this.editpromoteSales.Item;
            if (!editpromoteSales.IsValid)
            {
                ShowMsg(this.editpromoteSales.CurrentErrors, false);
                return;
            }
            // Start and closing times are converted to UTC before storage, and the type is fixed
            // to Present. Amount and PresentCount come from the present view; the id, name,
            // description and times come from the promote view or the stored id.
            PromoteSalesInfo promoteSales = new PresentInfo(activityId, proSalesInfo.Name
                , PromoteType.Present, proSalesInfo.Description, proSalesInfo.StartTime.ToUniversalTime()
                , proSalesInfo.ClosingTime.ToUniversalTime(), presentInfo.Amount, presentInfo.PresentCount);

            PromoteActionStatus status = SalesManager.UpdatePromote(promoteSales);
            // ExcitePromoteName gets the duplicate-name message. Any status other than Success or
            // that one gets the generic error message.
            if (status == PromoteActionStatus.Success)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_Message_Success"), true);
            } else if (status == PromoteActionStatus.ExcitePromoteName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPresent", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
