/*
 * Lists the advertising position types. Each item's value is the enum's number as
 * invariant-culture text, and its text is a global resource or a built-in fallback. The
 * SelectedValue shadow converts between those numbers and AdvPositionType.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.StoreManagement.Components;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The ways an advertising position can be shown (AdminGift only means "any" in queries and is
    /// not listed).
    /// </summary>
    public class AdvPositionTypeDropDownList : DropDownList
    {
        public AdvPositionTypeDropDownList()
        {
            // The first five texts come from global resources with a fallback; the rest are fixed.
            this.AddItem(AdvPositionType.Html, ResourceText("Utilty_AdvPositionType_AdvHtml", "HTML代码广告"));
            this.AddItem(AdvPositionType.Vertical, ResourceText("Utilty_AdvPositionType_Vertical", "垂直排列"));
            this.AddItem(AdvPositionType.Horizontal, ResourceText("Utilty_AdvPositionType_Horizontal", "水平排列"));
            this.AddItem(AdvPositionType.AdRotator, ResourceText("Utilty_AdvPositionType_AdRotator", "轮播广告"));
            this.AddItem(AdvPositionType.FrashUpdate, ResourceText("Utilty_AdvPositionType_FrashUpdate", "Flash广告"));
            this.AddItem(AdvPositionType.Images, "图片广告");
            this.AddItem(AdvPositionType.ImagesJquery, "图片切换广告");
            this.AddItem(AdvPositionType.FlashJquery, "Flash切换广告");
            this.AddItem(AdvPositionType.Loop, "循环广告");
            this.AddItem(AdvPositionType.Marquee, "滚动广告");
            this.AddItem(AdvPositionType.Rotation, "轮换广告");
            this.AddItem(AdvPositionType.Tile, "平铺广告");
        }

        private void AddItem(AdvPositionType type, string text)
        {
            this.Items.Add(new ListItem(text, ((int) type).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Returns the given text when there is no current HTTP request, for example when the list
        /// is built outside one, or when the resource is missing or empty.
        /// </summary>
        private static string ResourceText(string key, string text)
        {
            string resource = (HttpContext.Current != null) ? (HttpContext.GetGlobalResourceObject("Resources", key) as string) : null;
            return string.IsNullOrEmpty(resource) ? text : resource;
        }

        /// <summary>
        /// The chosen type; setting a type that is not listed selects nothing.
        /// </summary>
        public new AdvPositionType SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return (AdvPositionType) value;
                }
                // When nothing is selected or the value does not parse as an integer, AdminGift is
                // returned.
                return AdvPositionType.AdminGift;
            }
            set
            {
                // Clearing first means an unlisted type leaves no item selected rather than the
                // previous one; for example, setting AdminGift finds no item.
                this.SelectedIndex = -1;
                ListItem item = this.Items.FindByValue(((int) value).ToString(CultureInfo.InvariantCulture));
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
