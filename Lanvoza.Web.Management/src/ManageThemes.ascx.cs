/*
 * Lists the admin themes found on disk and lets the administrator pick one as the site default.
 * LoadThemes scans the themes folder under the configured files path, reads one XML descriptor per
 * theme folder and returns the list, which GetThemes binds to the DataList. The list is bound on
 * first load, and the OK click saves the checked theme's name into the site settings before
 * rebinding.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Web.Controls;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Web;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台主题管理
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Privilege.ResetTheme)]
    public class ManageThemes : AdminFramedTemplatedWebControl
    {
        private DataList dtManageThemes;
        private IButton btnManageThemesOK;
        /// <summary>
        /// 包含子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            // The template must contain these controls; the lookups and the event hookup run on
            // every request, so the click handler is also attached on postbacks.
            this.dtManageThemes = (DataList)this.FindControl("dtManageThemes");
            this.btnManageThemesOK = ButtonManager.Create(this.FindControl("btnManageThemesOK"));
            this.btnManageThemesOK.Click += new EventHandler(this.btnManageThemesOK_Click);

            // Binding only on the first load keeps the user's radio selection from view state, so
            // the click handler can still read it.
            if (!Page.IsPostBack)
            {
                this.GetThemes();
            }
        }

        /// <summary>
        /// 单击更换主题触发事件，对默认主题进行更换
        /// </summary>
        private void btnManageThemesOK_Click(object sender, EventArgs e)
        {
            SiteSettings reSettings = HiContext.Current.SiteSettings;
            GroupRadioButton rdBtn;
            // Only the first checked item is used, because the loop stops after saving it. The
            // saved value is the lowercase folder name held by the item's image control, not the
            // display name.
            foreach (DataListItem dtItem in dtManageThemes.Items)
            {
                rdBtn = dtItem.FindControl("rbCheckThemes") as GroupRadioButton;
                if (rdBtn.Checked)
                {
                    DisplayThemesImages themeimg = (DisplayThemesImages)dtItem.FindControl("themeImg");
                    reSettings.DefaultTheme = themeimg.ThemeName;
                    SiteSettingsManager.Save(reSettings);
                    break;
                }
            }

            this.ShowMsg((string)System.Web.HttpContext.GetGlobalResourceObject("ManageThemes", "IDS_Message_ManageThemes_Success"), true);
            GetThemes();//刷新主题
        }

        /// <summary>
        /// 只读取站点所指定的后台主题的方法
        /// </summary>
        /// <returns>返回读取的主题</returns>
        protected IList<ManageThemeInfo> LoadThemes()
        {
            HttpContext context = HiContext.Current.Context;
            XmlDocument xDoc = new XmlDocument();
            IList<ManageThemeInfo> themes = new List<ManageThemeInfo>();

            // Themes live under the application root plus FilesPath plus themes; a missing folder
            // gives an empty list instead of an error.
            string themesPath = context.Request.PhysicalApplicationPath + HiConfiguration.GetConfig().FilesPath + "\\themes";
            string[] paths = Directory.Exists(themesPath) ? Directory.GetDirectories(themesPath) : new string[0];
            string name;

            ManageThemeInfo info = null;
            foreach (string directory in paths)
            {
                DirectoryInfo curDir = new DirectoryInfo(directory);
                name = curDir.Name.ToLower(CultureInfo.InvariantCulture);
                // Folders whose lowercased name starts with an underscore are skipped. For a
                // folder named Blue, name is blue, only blue.xml inside it is read, and ThemeName
                // becomes blue.
                if (name.Length > 0 && !name.StartsWith("_"))
                {
                    FileInfo[] fis = curDir.GetFiles(name + ".xml");
                    foreach (FileInfo fi in fis)
                    {
                        info = new ManageThemeInfo();
                        FileStream infoFileStream = fi.OpenRead();
                        // One XmlDocument is reused for every theme, and each Load replaces its
                        // previous content; the stream is closed as soon as it has been loaded.
                        xDoc.Load(infoFileStream);
                        infoFileStream.Close();

                        // The descriptor must provide ManageTheme/Name and ManageTheme/ImageUrl
                        // elements.
                        info.Name = xDoc.SelectSingleNode("ManageTheme/Name").InnerText;
                        info.ThemeImgUrl = xDoc.SelectSingleNode("ManageTheme/ImageUrl").InnerText;
                        info.ThemeName = name;

                        themes.Add(info);

                    }
                }
            }
            return themes;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public void GetThemes()
        {
            this.dtManageThemes.DataSource = LoadThemes();
            this.dtManageThemes.DataBind();
        }
    }
}
