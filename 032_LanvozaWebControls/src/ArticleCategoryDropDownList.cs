namespace Lanvoza.Web.Controls
{
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The article categories (Articles.GetMainArticleCategories), in their display order.
    /// </summary>
    public class ArticleCategoryDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay = "--请选择--";

        /// <summary>
        /// With AllowNull a first item NullToDisplay stands for no choice (null).
        /// </summary>
        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }

        public override void DataBind()
        {
            this.Items.Clear();
            if (this.AllowNull)
            {
                this.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            foreach (ArticleCategoryInfo category in Articles.GetMainArticleCategories())
            {
                this.Items.Add(new ListItem(Globals.HtmlDecode(category.Name), category.CategoryId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// The chosen id, null for the empty item; setting an id that is not listed selects nothing.
        /// </summary>
        public new int? SelectedValue
        {
            get
            {
                int value;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                this.SelectedIndex = -1;
                string text = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                ListItem item = this.Items.FindByValue(text);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }
}
