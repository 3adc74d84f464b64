/*
 * Lets an administrator choose the site's default theme from theme folders found on disk.
 * LoadThemes scans the themes directory under the configured files path. Each subfolder whose name
 * does not start with an underscore and that holds an XML file named after the folder yields one
 * entry: the display name and image URL come from that XML, and the lower-cased folder name
 * becomes the theme key. GetThemes binds these entries to the DataList. The OK button takes the
 * first checked radio button, saves that item's theme key as DefaultTheme, and rebinds the list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.IO;
using System.Configuration;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Web.Controls;
namespace Lanvoza.Backstage.Controls{
	[System.Web.UI.ParseChildren(true)]
	public class ManageThemes : AdminFramedTemplatedWebControl{
		private System.Web.UI.WebControls.DataList dtManageThemes;
		private Lanvoza.Web.Controls.IButton btnManageThemesOK;
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Shop/Skin-ManageThemes.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.dtManageThemes = (System.Web.UI.WebControls.DataList)this.FindControl("dtManageThemes");	
			this.btnManageThemesOK = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnManageThemesOK"));
			this.btnManageThemesOK.Click += new System.EventHandler(this.btnManageThemesOK_Click);
			// Themes are bound only on the first request; on postback the existing items remain so
			// the OK handler can read their radio buttons.
			if (!this.Page.IsPostBack)
			{
				this.GetThemes();
			}
		
		}

		private void btnManageThemesOK_Click(object sender, System.EventArgs e)
		{
			SiteSettings siteSettings = HiContext.Current.SiteSettings;

            Lanvoza.Web.Controls.GroupRadioButton rbt;
            DisplayThemesImages imgControl;
            foreach (System.Web.UI.WebControls.DataListItem item in this.dtManageThemes.Items)
            {
                rbt = item.FindControl("rbCheckThemes") as Lanvoza.Web.Controls.GroupRadioButton;
                // The first checked item wins and the loop stops. If no item is checked, nothing
                // is saved, but the message and the rebind below run either way.
                if (rbt.Checked)
                {
                    imgControl = (DisplayThemesImages)item.FindControl("themeImg");
                    // ThemeName is the lower-cased folder name assigned in LoadThemes, so that key
                    // is what gets stored.
                    siteSettings.DefaultTheme = imgControl.ThemeName;
                    SiteSettingsManager.Save(siteSettings);
                    break;
                }
            }
			ShowMsg(HttpContext.GetGlobalResourceObject("ManageThemes", "IDS_Message_ManageThemes_Success") as string, true);
			GetThemes();
		}
		//加载主题
		protected IList<ManageThemesInfo> LoadThemes()
		{
			HttpContext context = HiContext.Current.Context;
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, the document does not fetch external DTDs or entities that a theme
			// file references.
			xmlDocument.XmlResolver = null;
			IList<ManageThemesInfo> list = new List<ManageThemesInfo>();
			// The path is built by plain concatenation with a backslash separator onto the
			// physical application path and FilesPath.
			string text = context.Request.PhysicalApplicationPath + Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig().FilesPath + "\\themes";
			// A missing themes directory yields an empty list instead of an exception.
			string[] directories = Directory.Exists(text) ? Directory.GetDirectories(text) : null;
			if (directories == null)
			{
				return list;
			}
			
			foreach (string path in directories)
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(path);
				// The name is lower-cased invariantly and reused both to find the XML and as the
				// theme key; for example, folder "Blue" gives key "blue" and looks for "blue.xml".
				string text2 = directoryInfo.Name.ToLower(CultureInfo.InvariantCulture);
				// Empty names and names beginning with "_" are skipped, so such folders never
				// appear as choices.
				if (text2.Length > 0 && !text2.StartsWith("_"))
				{
                    // A folder without a matching XML file adds no entry.
                    FileInfo[] files = directoryInfo.GetFiles(text2 + ".xml");
                    ManageThemesInfo skinInfo = null;
					FileInfo[] array = files;
					for (int i = 0; i < array.Length; i++)
					{
						FileInfo fileInfo = array[i];
						skinInfo = new ManageThemesInfo();
						// The stream is closed right after loading; the single XmlDocument is
						// reused, and each Load replaces its previous content.
						FileStream inStream = fileInfo.OpenRead();
						xmlDocument.Load(inStream);
						inStream.Close();
						// Both nodes must exist: a missing one makes SelectSingleNode return null,
						// and the InnerText access then throws.
						skinInfo.Name = xmlDocument.SelectSingleNode("ManageTheme/Name").InnerText;
						skinInfo.ThemeImgUrl = xmlDocument.SelectSingleNode("ManageTheme/ImageUrl").InnerText;
						skinInfo.ThemeName = text2;
						list.Add(skinInfo);
					}
				}
			}
			return list;
		}
		/// <summary>
		/// 获取所有主题信息
		/// </summary> 
		public void GetThemes()
		{
			this.dtManageThemes.DataSource = this.LoadThemes();
			this.dtManageThemes.DataBind();
		}
	}
}
