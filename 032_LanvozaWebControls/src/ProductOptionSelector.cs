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

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            foreach (ProductLookupListInfo option in this.Options)
            {
                DropDownList list = this.FindList(option.CLListId);
                if (list == null)
                {
                    Label label = new Label();
                    label.Text = option.DisplayName;
                    label.CssClass = "optionName";
                    this.Controls.Add(label);
                    list = new DropDownList();
                    list.ID = "list" + option.CLListId.ToString(CultureInfo.InvariantCulture);
                    list.SelectedIndexChanged += new EventHandler(this.list_SelectedIndexChanged);
                    this.Controls.Add(list);
                    this.Controls.Add(new LiteralControl(" "));
                }
                string text = option.ItemValue;
                if (option.SalePrice.HasValue)
                {
                    text += " (" + option.SalePrice.Value.ToString("F2", CultureInfo.InvariantCulture) + ")";
                }
                list.Items.Add(new ListItem(text, option.CLLItemId.ToString(CultureInfo.InvariantCulture)));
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
