/*
 * Admin control that edits the site setting for how many days of orders are shown. It loads the
 * current value into a text box on first load, and the button saves the edited value through
 * SiteSettingsManager and reports success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 客户端订单检索选项设置
    /// </summary>
    [ParseChildren(true), AdministerCheck(true)]
    public class OrderSearchSet : AdminFramedTemplatedWebControl
    {
        private TextBox txtShowDays;
        private IButton btnSet;

        /// <summary>
        ///相关外观控件绑定
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtShowDays = (TextBox)FindControl("txtShowDays");
            this.btnSet = ButtonManager.Create(this.FindControl("btnSet"));
            this.btnSet.Click += new EventHandler(btnSet_Click);
            // Loading only on first load keeps the typed value on postback, so the click handler
            // reads what the user entered.
            if (!Page.IsPostBack)
            {
                this.GetSettings();
            }
        }

        /// <summary>
        /// 保存设置事件
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            SiteSettings settings = HiContext.Current.SiteSettings;
            // Input that SafeInt cannot parse is saved as 0, its given fallback.
            settings.OrderShowDays = Globals.SafeInt(this.txtShowDays.Text, 0);
            SiteSettingsManager.Save(settings);
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OrderSearchSet", "IDS_Message_Set_Success"), true);               
        }

        /// <summary>
        /// 读取当前站点设置
        /// </summary>
        public void GetSettings()
        {
            SiteSettings settings = HiContext.Current.SiteSettings;
            // The invariant culture gives plain digits with no locale grouping, so SafeInt can
            // read the value back on save.
            txtShowDays.Text = settings.OrderShowDays.ToString(CultureInfo.InvariantCulture);
        }
    }
}
