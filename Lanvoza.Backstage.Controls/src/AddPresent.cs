/*
 * Creates a new present promotion by combining the shared promotion view with a present view that
 * holds an amount and a present count. The skin is chosen in OnInit, and AttachChildControls finds
 * both views and hooks the save button. On click the handler reads both Items and checks the
 * promotion view's IsValid. It then builds one PresentInfo with id 0 and UTC times and hands it to
 * SalesManager.CreatePromote. The returned status selects the message and whether both views are
 * reset.
 */
using Lanvoza.SystemServices;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), PrivilegeCheck(Lanvoza.SystemServices.Resource.PromoteSales)]
    public class AddPresent : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private PresentView addPresent;
        private Lanvoza.Web.Controls.IButton btnAddPresent;
        protected override void OnInit(EventArgs e)
        {
            // An explicit skin name overrides the default Admin/Promote skin path.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-AddPresent.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addPresent = (PresentView)this.FindControl("addPresent");
            this.btnAddPresent = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddPresent"));
            this.btnAddPresent.Click += new EventHandler(this.btnAddPresent_Click);
        }
        private void btnAddPresent_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // The amount and present count are taken straight from the present view's Item; only
            // the promotion view's errors are shown below.
            Lanvoza.Common.PresentInfo item = this.addPresent.Item;
            Lanvoza.Promotions.Components.PromoteSalesInfo info2 = this.addpromoteSales.Item;
            if (!this.addpromoteSales.IsValid)
            {
                base.ShowMsg(this.addpromoteSales.CurrentErrors, false);
                return;
            }
            // The type is fixed to Present and both times are converted with ToUniversalTime
            // before saving.
            Lanvoza.Promotions.Components.PromoteSalesInfo info3 = new Lanvoza.Common.PresentInfo(0, info2.Name, Lanvoza.Promotions.Components.PromoteType.Present, info2.Description, info2.StartTime.ToUniversalTime(), info2.ClosingTime.ToUniversalTime(), item.Amount, item.PresentCount);
            PromoteActionStatus status = SalesManager.CreatePromote(info3);
            // Success resets both views; a duplicate name keeps them so the user can rename; any
            // other status resets and shows the generic error.
            if (status == PromoteActionStatus.Success)
            {
                this.addPresent.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                // The third argument true is used only for the duplicate-name message.
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                this.addPresent.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPresent", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
