/*
 * Lets an agent choose a theme from the theme folders on disk. On the first request the folders
 * are scanned and each one's XML descriptor becomes a ManageThemesInfo item, which is bound to the
 * data list. When OK is clicked, the handler finds the first checked radio button. It saves the
 * matching image's AlternateText as the agent's theme and rebinds the list. AttachChildControls
 * looks up the controls and wires the click event, so it must run before any postback event can
 * reach the handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls {
    [ParseChildren(true)]
    public class AgentManageThemes : AgentTemplatedWebControl {
        private DataList dtManageThemes;
        private IButton btnManageThemesOK;

        /// <summary>
        /// Uses the default agent theme skin when no SkinName is set, otherwise the configured one,
        /// and assigns it before base initialization runs.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            if (SkinName == null) {
                this.ExternalSkinFileName = "Agent/Skin-AgentManageThemes.ascx";
            } else {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// The list is bound only on the first request. On postbacks it is not rebound here, so the
        /// click handler reads the items rendered on the previous request.
        /// </summary>
        protected override void AttachChildControls() {
            this.dtManageThemes = (DataList)this.FindControl("dtManageThemes");
            this.btnManageThemesOK = ButtonManager.Create(this.FindControl("btnManageThemesOK"));
            this.btnManageThemesOK.Click += new EventHandler(this.btnManageThemesOK_Click);
            if (!base.Page.IsPostBack) {
                this.GetThemes();
            }
        }

        /// <summary>
        /// Only the first checked item is saved because of the break. If nothing is checked, the
        /// agent record is not updated, but the list is still rebound. The stored theme is whatever
        /// the skin placed in the item's image AlternateText.
        /// </summary>
        private void btnManageThemesOK_Click(object sender, EventArgs e) {
            UserAgent agent = Users.GetUserAgent(HiContext.Current.User.UserId);
            foreach (DataListItem item in this.dtManageThemes.Items) {
                GroupRadioButton button = item.FindControl("rbCheckThemes") as GroupRadioButton;
                if (button.Checked) {
                    System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image)item.FindControl("themeImg");
                    agent.Theme = image.AlternateText;
                    Users.UpdateUserAgent(agent);
                    break;
                }
            }
            this.GetThemes();
        }

        /// <summary>
        /// Builds the path from the physical application path, the configured FilesPath and
        /// "\themes\_agents". A missing folder yields an empty list. Folder names are lower-cased
        /// with the invariant culture, and names starting with "_" are skipped. A folder only
        /// yields an item when it holds a file named after it, so folder "Blue" becomes "blue" and
        /// needs "blue.xml". The single XmlDocument is reused, and each Load replaces its contents.
        /// </summary>
        protected IList<ManageThemesInfo> LoadThemes() {
            HttpContext ctx = HiContext.Current.Context;
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by a descriptor are not
            // fetched.
            document.XmlResolver = null;
            IList<ManageThemesInfo> list = new List<ManageThemesInfo>();
            string path = ctx.Request.PhysicalApplicationPath + HiConfiguration.GetConfig().FilesPath + @"\themes\_agents";
            string[] directories = Directory.Exists(path) ? Directory.GetDirectories(path) : new string[0];
            ManageThemesInfo item = null;
            foreach (string directoryPath in directories) {
                string themeDir;
                DirectoryInfo info = new DirectoryInfo(directoryPath);
                themeDir = info.Name.ToLower(CultureInfo.InvariantCulture);
                if ((themeDir.Length > 0) && !themeDir.StartsWith("_")) {
                    foreach (FileInfo themeFile in info.GetFiles(themeDir + ".xml")) {
                        item = new ManageThemesInfo();
                        FileStream inStream = themeFile.OpenRead();
                        document.Load(inStream);
                        inStream.Close();
                        // SelectSingleNode returns null when a descriptor lacks ManageTheme/Name
                        // or ManageTheme/ImageUrl, so such a file throws here.
                        item.Name = document.SelectSingleNode("ManageTheme/Name").InnerText;
                        item.ThemeImgUrl = document.SelectSingleNode("ManageTheme/ImageUrl").InnerText;
                        item.ThemeName = themeDir;
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reloads from disk on every call, so after a save the list shows the current folder
        /// contents.
        /// </summary>
        public void GetThemes() {
            this.dtManageThemes.DataSource = this.LoadThemes();
            this.dtManageThemes.DataBind();
        }
    }
}
