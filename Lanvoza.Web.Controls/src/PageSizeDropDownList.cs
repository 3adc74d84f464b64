namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// How many rows a list shows per page: 10, 20, 30, 40 or 50.
    /// </summary>
    public class PageSizeDropDownList : DropDownList
    {
        private static readonly int[] sizes = new int[] { 10, 20, 30, 40, 50 };

        public PageSizeDropDownList()
        {
            foreach (int size in sizes)
            {
                string text = size.ToString(CultureInfo.InvariantCulture);
                this.Items.Add(new ListItem(text, text));
            }
        }

        /// <summary>
        /// The chosen size; 10 when nothing valid is chosen. Setting a size that is not listed adds it.
        /// </summary>
        public new int SelectedValue
        {
            get
            {
                int size;
                if (int.TryParse(base.SelectedValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out size) && (size > 0))
                {
                    return size;
                }
                return sizes[0];
            }
            set
            {
                string text = value.ToString(CultureInfo.InvariantCulture);
                if (this.Items.FindByValue(text) == null)
                {
                    this.Items.Add(new ListItem(text, text));
                }
                base.SelectedValue = text;
            }
        }
    }
}
