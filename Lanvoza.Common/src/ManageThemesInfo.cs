/*
 * Serializable record that pairs an administrator's display name with a theme name and the URL of
 * the theme's preview image.
 */
using System;

namespace Lanvoza.Common
{
	[Serializable]
	public  class ManageThemesInfo
	{
		

		private string name;
		/// <summary>
		/// 管理员昵称（留言时的姓名）
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		private string themeName;
		/// <summary>
		/// 样式名称
		/// </summary>
		public string ThemeName
		{
			get { return themeName; }
			set { themeName = value; }
		}
		private string themeImgUrl;
		/// <summary>
		/// 样式展示图
		/// </summary>
		public string ThemeImgUrl
		{
			get { return themeImgUrl; }
			set { themeImgUrl = value; }
		}
		public ManageThemesInfo()
		{}
		/// <summary>
		/// Takes its arguments in the order name, theme name, image URL; all three are strings, so
		/// swapping them still compiles.
		/// </summary>
		public ManageThemesInfo(string name,string themeName,string themeImgUrl)
		{
		
			
			this.name = name;
			this.themeName = themeName;
			this.themeImgUrl = themeImgUrl;
		}

		
	}
}
