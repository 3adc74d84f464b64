/*
 * Rebuilds the help category list on every DataBind, from a leading empty item plus one item per
 * category from Article. Its nullable SelectedValue turns the empty item into null and any other
 * value into the category id.
 */
using System;
using System.Web.UI.WebControls;
using System.Globalization;
using Lanvoza.Common;
namespace Lanvoza.Backstage.Controls
{
	public class HelpCategoryDropDownList : DropDownList
	{
		public override void DataBind()
		{
			this.Items.Clear();
			// The empty value is what makes the getter return null, so it stands for "no
			// category".
			this.Items.Add(new ListItem(string.Empty, string.Empty));
            System.Collections.Generic.IList<HelpCategoryInfo> categories = Article.GetHelpCategorys();
            foreach (HelpCategoryInfo category in categories)
			{
				// CategoryId is nullable, and .Value throws InvalidOperationException for a
				// category with no id.
				this.Items.Add(new ListItem(category.Name, category.CategoryId.Value.ToString()));
			}
		}

		public int? SelectedValue
		{
			get
			{
				if (string.IsNullOrEmpty(base.SelectedValue))
				{
					return null;
				}
				else
				{
					return int.Parse(base.SelectedValue, CultureInfo.InvariantCulture);
				}
			}
			set
			{
				if (value.HasValue)
				{
					// An id with no matching item gives index -1, which has the same effect as
					// setting null.
					this.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)));
				}
				else
				{
					this.SelectedIndex = -1;
				}
			}
		}
	}
}
