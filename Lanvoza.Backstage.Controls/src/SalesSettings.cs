/*
 * Shows and saves two site-wide sales settings: whether orders are confirmed automatically, and
 * the referral deduction. The first request copies them from HiContext.Current.SiteSettings into
 * the form. The button writes the form back into that same settings object and saves it through
 * SiteSettingsManager.
 */
using System;
using System.Web.UI;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 销售设置
    /// </summary>
    [PrivilegeCheckAttribute(Resource.SaleSetting)]
    [ParseChildren(true)]
    public class SalesSettings : AdminFramedTemplatedWebControl
    {
        private YesNoRadioButtonList ynrblAutoConfirmOrder;

        private System.Web.UI.WebControls.TextBox txtReferralDeduct;

        private IButton btnChangeSalesSettings;

        #region 控件绑定
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SalesSettings.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.ynrblAutoConfirmOrder = (YesNoRadioButtonList)this.FindControl("ynrblAutoConfirmOrder");
            this.txtReferralDeduct =(System.Web.UI.WebControls.TextBox)this.FindControl("txtReferralDeduct");

            this.btnChangeSalesSettings = ButtonManager.Create(this.FindControl("btnChangeSalesSettings"));

            this.btnChangeSalesSettings.Click += new EventHandler(btnChangeSalesSettings_Click);

            if (!Page.IsPostBack)
            {
                SiteSettings settings = HiContext.Current.SiteSettings;
                this.ynrblAutoConfirmOrder.SelectedValue = settings.AutoConfirmOrder;
                // ReferralDeduct is held as a fraction and shown as a percentage, so a stored 0.05
                // is shown as the percentage 5.
                this.txtReferralDeduct.Text = (settings.ReferralDeduct * 100).ToString();
            }
        }
        #endregion

        #region 按钮控制
        private void btnChangeSalesSettings_Click(object sender, EventArgs e)
        {
            SiteSettings setting = HiContext.Current.SiteSettings;
            setting.AutoConfirmOrder = this.ynrblAutoConfirmOrder.SelectedValue;
            // The entry is divided by 100 to get back to a fraction, so typing 5 stores 0.05;
            // SafeDecimal is given 0 as its second argument.
            setting.ReferralDeduct = Globals.SafeDecimal(this.txtReferralDeduct.Text, 0) / 100;
            SiteSettingsManager.Save(setting);

            this.ShowMsg(((string)HttpContext.GetGlobalResourceObject("SalesSettings", "IDS_btnChangeDateTimeSettings_Click_Msg_OK")), true);
        }
        #endregion
    }
}
