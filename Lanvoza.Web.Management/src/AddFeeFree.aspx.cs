/*
 * Handles the admin form that creates a free-freight promotion, open only to users with the
 * PresentPromotion privilege. AttachChildControls looks up the shared promotion view, the fee-free
 * view and the submit button, and wires the button's click. The click handler checks both views,
 * merges their values into one FeeFreeInfo and passes it to Promotion.CreatePromote. It then picks
 * a message from the returned status.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Plugins;
using Lanvoza.Promotions.Components;
using Lanvoza.Components.Validation;
using Lanvoza.Web.Validator;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheckAttribute(Privilege.PresentPromotion)]
    [ParseChildren(true)]
    public class AddFeeFree : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private FeeFreeView addFeeFree;
        private IButton btnAddFeeFree;
        /// <summary>
        /// Event delegates are not kept between requests, so the click must be wired here on every
        /// request, postbacks included, or btnAddFeeFree_Click would never run.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addFeeFree = (FeeFreeView)this.FindControl("addFeeFree");
            this.btnAddFeeFree = ButtonManager.Create(this.FindControl("btnAddFeeFree"));
            this.btnAddFeeFree.Click += new EventHandler(this.btnAddFeeFree_Click);
        }

        private void btnAddFeeFree_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                FeeFreeInfo giveInfo = addFeeFree.Item;
                // The fee-free view is checked first, so when both views have errors only its
                // messages are shown; the promotion view's errors appear on the next submit.
                if (!addFeeFree.IsValid)
                {
                    ShowMsg(addFeeFree.CurrentErrors, false);
                    return;
                }
                PromoteSalesInfo promoteSale = addpromoteSales.Item;
                if (!addpromoteSales.IsValid)
                {
                    ShowMsg(addpromoteSales.CurrentErrors, false);
                    return;
                }

                // Id 0 is passed for the new record. Name, description and the time window come
                // from the shared view, while Amount and the three charge-free flags come from the
                // fee-free view.
                PromoteSalesInfo itemFull = new FeeFreeInfo(0, promoteSale.Name, PromoteType.FreeFreight, promoteSale.Description
                    , promoteSale.StartTime, promoteSale.ClosingTime, giveInfo.Amount, giveInfo.ShipChargeFree, giveInfo.PackingChargeFree, giveInfo.ServiceChargeFree);

                // Success and an unrecognised failure both clear the two forms. A duplicate name
                // or clashing conditions keep the input so it can be corrected and resubmitted.
                PromoteActionStatus status = Lanvoza.Promotions.Components.Promotion.CreatePromote(itemFull);
                if (status == PromoteActionStatus.Success)
                {
                    addFeeFree.Reset();
                    addpromoteSales.Reset();
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_Message_AddFeeFree_Success"), true);
                }
                else if (status == PromoteActionStatus.DuplicateName)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_Message_AddFeeFree_DuplicateName"), false, true);
                }
                else if (status == PromoteActionStatus.SameCondition)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
                }
                else
                {
                    addFeeFree.Reset();
                    addpromoteSales.Reset();
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_ErrorMessage_AddFeeFree_Error"), false);
                }
            }
        }
    }
}
