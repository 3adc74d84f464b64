namespace Lanvoza.Web.Controls
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The product categories as a tree (ProductCatalog.GetCategories): each category follows its parent,
    /// indented by its depth, siblings in display order.
    /// </summary>
    public class ProductCategoriesDropDownList : DropDownList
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
            DataTable categories = ProductCatalog.GetCategories();
            if (categories != null)
            {
                this.AddChildren(categories, null, 0);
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

        private void AddChildren(DataTable categories, int? parentId, int depth)
        {
            foreach (DataRow row in categories.Rows)
            {
                int? parent = (row["ParentCategoryId"] == DBNull.Value) ? null : new int?(Convert.ToInt32(row["ParentCategoryId"], CultureInfo.InvariantCulture));
                if (parent == 0)
                {
                    parent = null;
                }
                if (parent != parentId)
                {
                    continue;
                }
                int categoryId = Convert.ToInt32(row["CategoryId"], CultureInfo.InvariantCulture);
                // A category that names itself as its own ancestor would loop forever.
                if ((categoryId == parentId) || (depth > 20))
                {
                    continue;
                }
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < depth; i++)
                {
                    text.Append("\u3000\u3000");
                }
                text.Append(Globals.HtmlDecode((string) row["Name"]));
                this.Items.Add(new ListItem(text.ToString(), categoryId.ToString(CultureInfo.InvariantCulture)));
                this.AddChildren(categories, categoryId, depth + 1);
            }
        }
    }
}
