namespace Lanvoza.Web.Controls
{
    using System.Globalization;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A list whose item values are ids, chosen as an int?. DataBind lists the items AddItems
    /// gives, after the empty item when AllowNull is set; a list no caller bound lists them before
    /// it is shown.
    /// </summary>
    public abstract class NullableIntDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay;

        protected NullableIntDropDownList(string nullToDisplay)
        {
            this.nullToDisplay = nullToDisplay;
        }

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
            this.AddItems();
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            if (this.Items.Count == 0)
            {
                this.DataBind();
            }
            base.OnPreRender(e);
        }

        /// <summary>
        /// Adds the items of the list, each valued with its id.
        /// </summary>
        protected abstract void AddItems();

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
