/*
 * Edits the site-wide time zone offset, time format and date format. On first load,
 * GetDateTimeSettings copies these three values from the SiteSettings object in HiContext into
 * dropdowns. Saving writes the selections back into that same object and persists it through
 * SiteSettingsManager.Save. Other settings on the object are stored with their current values.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), AdministerCheck(true)]
    public class DateTimeSettings : AdminFramedTemplatedWebControl
    {
        private TimezoneDropDownList dropTimezoneOffset;
        private TimeFormatDropDownList dropTimeFormat;
        private DateFormatDropDownList dropDateFormat;
        private IButton btnChangeDateTimeSettings;

        protected override void OnInit(System.EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-DateTimeSettings.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dropTimezoneOffset = (TimezoneDropDownList)this.FindControl("dropTimezoneOffset");
            this.dropTimeFormat = (TimeFormatDropDownList)this.FindControl("dropTimeFormat");
            this.dropDateFormat = (DateFormatDropDownList)this.FindControl("dropDateFormat");
            this.btnChangeDateTimeSettings = ButtonManager.Create(this.FindControl("btnChangeDateTimeSettings"));
            // The click handler must be attached on every request, postbacks included. A skin
            // without the button gets no handler and cannot save.
            this.InitializeChildControls();
            this.dropTimezoneOffset.Focus();
            // Loading only on first load keeps the posted selections from being overwritten before
            // the click handler reads them.
            if (!base.Page.IsPostBack)
            {
                this.GetDateTimeSettings();
            }
        }

        public void InitializeChildControls()
        {
            if (this.btnChangeDateTimeSettings != null)
            {
                this.btnChangeDateTimeSettings.Click += new System.EventHandler(this.btnChangeDateTimeSettings_Click);
            }
        }

        private void btnChangeDateTimeSettings_Click(object sender, System.EventArgs e)
        {
            // The object in HiContext is changed in place, so the new values are visible to the
            // rest of this request before Save runs.
            SiteSettings _siteSettings = HiContext.Current.SiteSettings;
            // The dropdown and the setting both hold a double, so a fractional offset is kept.
            _siteSettings.TimezoneOffset = this.dropTimezoneOffset.SelectedValue;
            _siteSettings.TimeFormat = this.dropTimeFormat.SelectedValue;
            _siteSettings.DateFormat = this.dropDateFormat.SelectedValue;
            SiteSettingsManager.Save(_siteSettings);
    
            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("DateTimeSettings", "IDS_btnChangeDateTimeSettings_Click_Msg_OK"), true);
        }

        public void GetDateTimeSettings()
        {
            SiteSettings _siteSettings = HiContext.Current.SiteSettings;

            this.dropTimezoneOffset.SelectedValue = _siteSettings.TimezoneOffset;
            this.dropTimeFormat.SelectedValue = _siteSettings.TimeFormat;
            this.dropDateFormat.SelectedValue = _siteSettings.DateFormat;
        }
    }
}
