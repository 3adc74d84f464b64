/*
 * A horizontal radio list with two items whose values are bool.TrueString and bool.FalseString, so
 * a bool SelectedValue maps directly to one item. The constructor builds both items and selects
 * the yes item. The YesText and NoText setters relabel the existing items in place.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 真假单选列表控件
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:YesNoRadioButtonList runat=server></{0}:YesNoRadioButtonList>")]
    public class YesNoRadioButtonList : System.Web.UI.WebControls.RadioButtonList
    {
        private string yesText = null;
        /// <summary>
        /// “真”时显示的文本。
        /// </summary>
        public string YesText
        {
            get
            {
                // A null or empty text falls back to the default label.
                return string.IsNullOrEmpty(yesText) ? "是" : yesText;
            }
            set
            {
                yesText = value;
                // The item is found by its value rather than its position, so relabeling still
                // works if the item order changes.
                ListItem item = this.Items.FindByValue(bool.TrueString);
                if (item != null) item.Text = this.YesText;
            }
        }

        private string noText = null;
        /// <summary>
        /// “否”时显示的文本。
        /// </summary>
        public string NoText
        {
            get
            {
                return string.IsNullOrEmpty(noText) ? "否" : noText;
            }
            set
            {
                noText = value;
                ListItem item = this.Items.FindByValue(bool.FalseString);
                if (item != null) item.Text = this.NoText;
            }
        }

        /// <summary>
        /// 构造函数，添加“是”“否”两项并默认选中“是”
        /// </summary>
        public YesNoRadioButtonList()
        {
            // Clearing first guarantees that exactly these two items exist.
            this.Items.Clear();
            // The texts are read in the constructor; setting YesText or NoText later from markup
            // updates these item labels.
            this.Items.Add(new ListItem(this.YesText, bool.TrueString));
            this.Items.Add(new ListItem(this.NoText, bool.FalseString));
            this.RepeatDirection = RepeatDirection.Horizontal;
            // The yes item starts selected, so a fresh list reads as true.
            this.SelectedValue = true;
        }

        /// <summary>
        /// 获取或设置一个值，该值指示选定的项（如果有）。
        /// </summary>
        public bool SelectedValue
        {
            // With no item selected, base.SelectedValue is an empty string and bool.Parse throws
            // FormatException.
            get { return bool.Parse(base.SelectedValue); }
            set
            {
                // If the matching item is missing, FindByValue returns null, IndexOf returns -1,
                // and the selection is cleared.
                base.SelectedIndex = base.Items.IndexOf(value ? base.Items.FindByValue(bool.TrueString) : base.Items.FindByValue(bool.FalseString));
            }
        }
    }

}
