namespace Lanvoza.SystemServices
{
    /// <summary>
    /// 一套后台可选的模板（主题）：Name 为显示名，ThemeName 为模板目录名，ThemeImgUrl 为预览图
    /// </summary>
    public class ManageThemeInfo
    {
        public string Name { get; set; }

        public string ThemeName { get; set; }

        public string ThemeImgUrl { get; set; }
    }
}
