/*
 * Fills a language drop-down with zh-CN, then one item per culture named in the site's
 * Resources.*.resx global resource files, each shown by its native name and valued by its culture
 * name.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The languages a user can pick for Profile.Language: 简体中文 (zh-CN, the site's own texts)
    /// and every culture the site has global resources for (App_GlobalResources/Resources.xx-XX.resx).
    /// Value is the culture name.
    /// </summary>
    public class LanguageDropDownList : DropDownList
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Binding happens on init only when the markup declared no items, so declared items
            // are kept.
            if (this.Items.Count == 0)
            {
                this.DataBind();
            }
        }

        public override void DataBind()
        {
            // Clearing first means a repeated DataBind does not list any language twice.
            this.Items.Clear();
            this.Items.Add(new ListItem("简体中文", "zh-CN"));
            string folder = HttpContext.Current.Request.MapPath(Globals.ApplicationPath + "/App_GlobalResources");
            if (!Directory.Exists(folder))
            {
                // Without the folder only zh-CN is listed.
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "Resources.*.resx"))
            {
                // Resources.en-US.resx yields en-US.
                string name = Path.GetFileNameWithoutExtension(file).Substring("Resources.".Length);
                CultureInfo culture;
                try
                {
                    culture = CultureInfo.GetCultureInfo(name);
                }
                catch (ArgumentException)
                {
                    // A name that is not a culture, such as one with an extra dot, is skipped.
                    continue;
                }
                // A culture already listed, such as zh-CN, is not added again.
                if (this.Items.FindByValue(culture.Name) == null)
                {
                    this.Items.Add(new ListItem(culture.NativeName, culture.Name));
                }
            }
        }
    }
}
