/*
 * Lets an admin edit a discount promotion identified by the activityId query value. PromoteView
 * holds the shared promotion fields: name, description, start and closing time. DiscountView holds
 * the discount terms. On first load both views get the same object from Message.GetPromote, cast
 * to DiscountInfo. On save each view is validated in turn, a new DiscountInfo is built from both,
 * and the status from Message.UpdatePromote chooses the message shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using System.ComponentModel;

using Message = Lanvoza.Promotions.Components.Promotion;
using Lanvoza.Promotions.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.EditPromotion)]
    [ParseChildren(true)]
    public class EditDiscount : AdminFramedTemplatedWebControl
    {
        private PromoteView editpromoteSales;
        private DiscountView editDiscount;
        private IButton btnSaveDiscount;
        int activityId;

        protected override void AttachChildControls()
        {
            // This is read on every request, postbacks included, because the save handler needs it
            // to build the updated record; a bad value becomes 0.
            activityId = Globals.SafeInt(Page.Request.QueryString["activityId"], 0);
            editpromoteSales = (PromoteView)FindControl("editpromoteSales");
            editDiscount = (DiscountView)FindControl("editDiscount");
            btnSaveDiscount = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnSaveDiscount"));
            btnSaveDiscount.Click += new EventHandler(btnSaveDiscount_Click);



            // Filling the views only on the first request keeps posted edits from being replaced
            // by stored values.
            if (!Page.IsPostBack)
            {
                DiscountInfo discountInfo = (DiscountInfo)Message.GetPromote(activityId);
                editDiscount.Item = discountInfo;
                editpromoteSales.Item = discountInfo;

            }
        }

        private void btnSaveDiscount_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            PromoteSalesInfo promote = editpromoteSales.Item;
            // The shared fields are checked first; if they fail, the discount view is not checked,
            // so only PromoteView's errors are shown.
            if (!editpromoteSales.IsValid)
            {
                this.ShowMsg(editpromoteSales.CurrentErrors, false);
                return;
            }

            Lanvoza.Promotions.Components.DiscountInfo discount = editDiscount.Item;
            if (!editDiscount.IsValid)
            {
                this.ShowMsg(editDiscount.CurrentErrors, false);
                return;
            }

            // The record is rebuilt instead of saving either view's Item directly: the id comes
            // from the query string, the type is fixed to Discount, and the other fields come from
            // the two views.
            PromoteSalesInfo DiscountInfo = new Lanvoza.Promotions.Components.DiscountInfo(activityId, promote.Name, PromoteType.Discount, promote.Description, promote.StartTime, promote.ClosingTime, discount.Amount, discount.DiscountValue, discount.ValueType);
            PromoteActionStatus status = Message.UpdatePromote(DiscountInfo);

            if (status == PromoteActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_Message_DuplicateName"), false,true);
            }
            else if (status == PromoteActionStatus.SameConditionValue)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
