/*
 * Edits two site settings, an embed code and a flag for whether it is on by default, and saves
 * them through SiteSettingsManager. On the first request GetSiteContent loads the stored values
 * into the form. Toggling the yes/no list posts back and enables or disables the code box and
 * whether its validator accepts empty input. Saving checks the code's size, stores it in an
 * escaped form and then reloads the form from settings, so the box shows the stored value after
 * its round trip.
 */
using System;
using System.Text;
using System.Web;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台通讯设置页面
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    [PrivilegeCheck(Privilege.OnlineService)]
    public class TQOnLineServerSet : AdminFramedTemplatedWebControl
    {
        TextBox txtTQCode;
        YesNoRadioButtonList ynrblEnableTQ;
        ValidateTarget validatorTQCode;
        IButton btnSet;
        
        protected override void AttachChildControls()
        {
            txtTQCode = (TextBox)FindControl("txtTQCode");
            ynrblEnableTQ = (YesNoRadioButtonList)FindControl("ynrblEnableTQ");
            validatorTQCode = (ValidateTarget)FindControl("validatorTQCode");
            btnSet = ButtonManager.Create(FindControl("btnSet"));

            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            this.ynrblEnableTQ.SelectedIndexChanged += new EventHandler(this.ynrblEnableTQ_SelectedIndexChanged);

            if (!Page.IsPostBack)
            {
                // Auto postback is switched on only on the first request; the toggle handler needs
                // it to update the form as soon as the choice changes.
                ynrblEnableTQ.AutoPostBack = true;
                GetSiteContent();
            }
        }

        /// <summary>
        /// 选择启用腾
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void ynrblEnableTQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When enabled the code becomes required; when disabled the box is locked and the
            // validator lets it stay empty.
            if (ynrblEnableTQ.SelectedValue)
            {
                txtTQCode.Enabled = true;
                validatorTQCode.Nullable = false;
            }
            else
            {
                txtTQCode.Enabled = false;
                validatorTQCode.Nullable = true;
            }
        }

        /// <summary>
        /// 设置后台通讯
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">参数</param>
        private void btnSet_Click(object sender, EventArgs e)
        {
            SiteSettings setting = HiContext.Current.SiteSettings;

            // The 2000 limit is in bytes under Encoding.Default and is measured on the raw input
            // before escaping, so a character that takes two bytes there counts twice.
            if (Encoding.Default.GetByteCount(txtTQCode.Text) > 2000)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("TQOnlineServerSet", "IDS_MessageError_TQCode"), false);
                return;
            }

            // Saved as HTML-encoded text with each backslash kept as &#92; and each single quote
            // turned into a backslash.
            // GetSiteContent and the storefront reverse these steps (HtmlDecode turns &#92; back),
            // so change them together.
            setting.TQCode = Globals.HtmlEncode(txtTQCode.Text).Replace("\\", "&#92;").Replace("'", "\\");
            setting.DefaultEnableTQ = ynrblEnableTQ.SelectedValue;

            SiteSettingsManager.Save(setting);
            ShowMsg((string)HttpContext.GetGlobalResourceObject("TQOnlineServerSet", "IDS_Message_SetSuccess"), true);
            // Reloading right after saving puts the decoded stored value back in the box and
            // resets its enabled state from the saved flag.
            GetSiteContent();
        }

        /// <summary>
        /// 得到当前通讯栏设置的值
        /// </summary>
        private void GetSiteContent()
        {
            SiteSettings settings = HiContext.Current.SiteSettings;

            // Backslashes are turned back into quotes before HtmlDecode runs, which is why escaped
            // backslashes stored as &#92; do not also become quotes.
            txtTQCode.Text = Globals.HtmlDecode(settings.TQCode.Replace("\\", "'"));
            ynrblEnableTQ.SelectedValue = settings.DefaultEnableTQ;
            // The enabled branch leaves the validator's Nullable as it was; only the disabled
            // branch sets it.
            if (settings.DefaultEnableTQ)
            {
                txtTQCode.Enabled = true;
            }
            else
            {
                txtTQCode.Enabled = false;
                validatorTQCode.Nullable = true;
            }    
        }

    }
}
