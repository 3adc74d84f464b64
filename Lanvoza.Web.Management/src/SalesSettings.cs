/*
 * Settings page for the referral deduction, which is stored as a fraction and shown and edited as
 * a percentage. The first load multiplies the stored value by 100, and saving divides the entered
 * value by 100 and writes the site settings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.Configuration;


namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SetSalesParam)]
    [ParseChildren(true)]
    public class SalesSettings : AdminFramedTemplatedWebControl
    {

        private TextBox txtReferralDeduct;
        private IButton btnChangeSalesSettings;

        protected override void AttachChildControls()
        {
            this.txtReferralDeduct = (TextBox)this.FindControl("txtReferralDeduct");
            this.btnChangeSalesSettings = ButtonManager.Create(this.FindControl("btnChangeSalesSettings"));
            this.btnChangeSalesSettings.Click += new EventHandler(this.btnChangeSalesSettings_Click);

            if (!Page.IsPostBack)
            {
                SiteSettings masterSettings = HiContext.Current.SiteSettings;
                // A stored 0.05 is shown as 5.00, since decimal multiplication keeps the scale of
                // its operands.
                this.txtReferralDeduct.Text = (masterSettings.ReferralDeduct * 100M).ToString();
            }
        }

        private void btnChangeSalesSettings_Click(object sender, EventArgs e)
        {
            SiteSettings masterSettings = HiContext.Current.SiteSettings;
            // An entry of 8 is saved as 0.08; 0M is passed as the fallback for text that cannot be
            // read as a number, which then saves zero.
            masterSettings.ReferralDeduct = Globals.SafeDecimal((string)txtReferralDeduct.Text, 0M) / 100M;
            SiteSettingsManager.Save(masterSettings);

            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("SalesSettings", "IDS_btnChangeDateTimeSettings_Click_Msg_OK"), true);
        }


    }
}
