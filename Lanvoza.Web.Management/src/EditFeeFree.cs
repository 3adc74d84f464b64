/*
 * Lets an admin edit a fee-free promotion identified by the activityId query value. PromoteView
 * holds the shared promotion fields, and FeeFreeView holds the threshold amount and the three
 * charge-free flags. On first load the object from Message.GetPromote fills both views. On save
 * the fee-free view is validated first and the shared fields second. A new FeeFreeInfo is then
 * built from both views and passed to Message.UpdatePromote, whose status chooses the message
 * shown.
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
    public class EditFeeFree : AdminFramedTemplatedWebControl
    {
        private PromoteView editpromoteSales;
        private FeeFreeView editFeeFree;
        private IButton btnEditFeeFree;
        int activityId = 0;

        protected override void AttachChildControls()
        {
            // activityId is read on every request, because the save handler builds the record with
            // it; a missing or invalid value becomes 0.
            activityId =Globals.SafeInt(Page.Request.QueryString["activityId"],0);
            editpromoteSales = (PromoteView)FindControl("editpromoteSales");
            editFeeFree = (FeeFreeView)FindControl("editFeeFree");
            btnEditFeeFree = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnEditFeeFree"));
            btnEditFeeFree.Click += new EventHandler(btnEditFeeFree_Click);



            // The views are filled only on the first request, so posted edits survive the save
            // round trip.
            if (!Page.IsPostBack)
            {
               
                    PromoteSalesInfo promote = Message.GetPromote(activityId);
                    // The same promotion object is cast for the fee-free view and passed uncast to
                    // the shared view, so both views start from one stored record.
                    FeeFreeInfo feeFree = (FeeFreeInfo)promote;
                  
                    editFeeFree.Item = feeFree;
                    editpromoteSales.Item = promote;
            }
        }

        private void btnEditFeeFree_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }

            Lanvoza.Promotions.Components.FeeFreeInfo feeFree = editFeeFree.Item;
            // Unlike the discount editor, this page checks the fee-free terms before the shared
            // fields, so their errors are reported first.
            if (!editFeeFree.IsValid)
            {
                this.ShowMsg(editFeeFree.CurrentErrors, false);
                return;
            }

            PromoteSalesInfo promote = editpromoteSales.Item;
            if (!editpromoteSales.IsValid)
            {
                this.ShowMsg(editpromoteSales.CurrentErrors, false);
                return;
            }

            // The saved record takes its id from the query string, its type fixed to FeeFree, its
            // name, description and dates from PromoteView, and its amount and shipping, packing
            // and service flags from FeeFreeView.
            PromoteSalesInfo FeeFreeInfo = new Lanvoza.Promotions.Components.FeeFreeInfo(activityId, promote.Name, PromoteType.FeeFree, promote.Description, promote.StartTime, promote.ClosingTime, feeFree.Amount, feeFree.ShipChargeFree,feeFree.PackingChargeFree,feeFree.ServiceChargeFree);
            PromoteActionStatus status = Message.UpdatePromote(FeeFreeInfo);

            if (status == PromoteActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_Message_DuplicateName"), false,true);
            }
            else if (status == PromoteActionStatus.SameConditionValue)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
