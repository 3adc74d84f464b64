namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Lets the buyer pick one item of each option list of a product (ProductInfo.Options: the
    /// items of all its lists, each list named by DisplayName). One drop-down per list, the
    /// default item chosen first; the options are kept in the view state, so SelectedItems can be
    /// read on postback without binding again.
    /// </summary>
    public class ProductOptionSelector : CompositeControl
    {
        public delegate void SelectedItemChangedEventHandler(object sender, EventArgs e);

        private IList<ProductLookupListInfo> dataSource;

        /// <summary>
        /// Raised on postback when the buyer picked another item; the lists post back on change
        /// while a handler is attached.
        /// </summary>
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        public IList<ProductLookupListInfo> DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }

        private List<ProductLookupListInfo> Options
        {
            get
            {
                List<ProductLookupListInfo> options = this.ViewState["Options"] as List<ProductLookupListInfo>;
                return options ?? new List<ProductLookupListInfo>();
            }
            set
            {
                this.ViewState["Options"] = value;
            }
        }

        public override void DataBind()
        {
            this.Options = (this.dataSource == null) ? new List<ProductLookupListInfo>() : new List<ProductLookupListInfo>(this.dataSource);
            this.ChildControlsCreated = false;
            this.EnsureChildControls();
            foreach (ProductLookupListInfo option in this.Options)
            {
                DropDownList list = this.FindList(option.CLListId);
                if (option.IsDefault && list != null)
                {
                    list.SelectedIndex = list.Items.IndexOf(list.Items.FindByValue(option.CLLItemId.ToString(CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>
        /// The chosen item of each list, in the order of the lists.
        /// </summary>
        public IList<ProductLookupListInfo> SelectedItems
        {
            get
            {
                this.EnsureChildControls();
                IList<ProductLookupListInfo> selected = new List<ProductLookupListInfo>();
                foreach (ProductLookupListInfo option in this.Options)
                {
                    DropDownList list = this.FindList(option.CLListId);
                    if (list != null && list.SelectedValue == option.CLLItemId.ToString(CultureInfo.InvariantCulture))
                    {
                        selected.Add(option);
                    }
                }
                return selected;
            }
        }

        private DropDownList FindList(int listId)
        {
            return this.FindControl("list" + listId.ToString(CultureInfo.InvariantCulture)) as DropDownList;
        }

        /// <summary>
        /// Each list is filled before it is added, so its items are not kept in its own view state
        /// as well.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            List<int> listIds = new List<int>();
            Dictionary<int, DropDownList> lists = new Dictionary<int, DropDownList>();
            Dictionary<int, string> names = new Dictionary<int, string>();
            foreach (ProductLookupListInfo option in this.Options)
            {
                DropDownList list;
                if (!lists.TryGetValue(option.CLListId, out list))
                {
                    list = new DropDownList();
                    list.ID = "list" + option.CLListId.ToString(CultureInfo.InvariantCulture);
                    list.SelectedIndexChanged += new EventHandler(this.list_SelectedIndexChanged);
                    lists.Add(option.CLListId, list);
                    names.Add(option.CLListId, option.DisplayName);
                    listIds.Add(option.CLListId);
                }
                list.Items.Add(new ListItem(option.ItemValue, option.CLLItemId.ToString(CultureInfo.InvariantCulture)));
            }
            foreach (int listId in listIds)
            {
                Label label = new Label();
                label.Text = names[listId];
                label.CssClass = "optionName";
                this.Controls.Add(label);
                this.Controls.Add(lists[listId]);
                this.Controls.Add(new LiteralControl(" "));
            }
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged(this, e);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            foreach (Control control in this.Controls)
            {
                DropDownList list = control as DropDownList;
                if (list != null)
                {
                    list.AutoPostBack = this.SelectedItemChanged != null;
                }
            }
        }
    }
}
