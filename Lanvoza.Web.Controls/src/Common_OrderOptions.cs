/*
 * DataBind flattens DataSource into view state. List IDs, names and select modes are kept as
 * parallel lists at the same index, and every item of every list goes into one list, matched back
 * by LookupListId. CreateChildControls builds the controls from those entries alone: each list is
 * named "list" plus its ID and each input box "input" plus its item ID. On postback the same IDs
 * are rebuilt, so they receive the posted values, and SelectedOptions and Validate find the
 * controls by those IDs.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.Common;
    using OrderLookupItemInfo = Lanvoza.SalesManagement.Components.OrderLookupItemInfo;
    using OrderLookupListInfo = Lanvoza.SalesManagement.Components.OrderLookupListInfo;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The order option lists a buyer may choose from when ordering (e.g. an invoice): per list
    /// (DataSource, Order.GetUsableOrderLookupLists) a drop-down or radio buttons as its SelectMode
    /// says, and a text box beside each item that asks the buyer for input. The lists and items
    /// are kept in the view state, so the choice can be read on postback without binding again.
    /// </summary>
    public class Common_OrderOptions : CompositeControl
    {
        private IList<OrderLookupListInfo> dataSource;
        private string validateMessage;

        public IList<OrderLookupListInfo> DataSource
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

        /// <summary>
        /// Why Validate failed.
        /// </summary>
        public string ValidateMessage
        {
            get
            {
                return this.validateMessage;
            }
        }

        /// <summary>
        /// Each view state getter returns a fresh empty list when nothing is stored, so changing
        /// the list got from the getter saves nothing; values must be assigned through the setter.
        /// </summary>
        private List<string> ListNames
        {
            get { return (this.ViewState["ListNames"] as List<string>) ?? new List<string>(); }
            set { this.ViewState["ListNames"] = value; }
        }

        private List<int> ListIds
        {
            get { return (this.ViewState["ListIds"] as List<int>) ?? new List<int>(); }
            set { this.ViewState["ListIds"] = value; }
        }

        private List<int> ListModes
        {
            get { return (this.ViewState["ListModes"] as List<int>) ?? new List<int>(); }
            set { this.ViewState["ListModes"] = value; }
        }

        private List<OrderLookupItemInfo> Items
        {
            get { return (this.ViewState["Items"] as List<OrderLookupItemInfo>) ?? new List<OrderLookupItemInfo>(); }
            set { this.ViewState["Items"] = value; }
        }

        public override void DataBind()
        {
            List<int> ids = new List<int>();
            List<string> names = new List<string>();
            List<int> modes = new List<int>();
            List<OrderLookupItemInfo> items = new List<OrderLookupItemInfo>();
            if (this.dataSource != null)
            {
                foreach (OrderLookupListInfo lookupList in this.dataSource)
                {
                    ids.Add(lookupList.LookupListId);
                    names.Add(lookupList.Name);
                    modes.Add((int) lookupList.SelectMode);
                    // Items are fetched with one call per list and stored in view state, so later
                    // requests need no fetch.
                    items.AddRange(Order.GetOrderLookupItems(lookupList.LookupListId));
                }
            }
            this.ListIds = ids;
            this.ListNames = names;
            this.ListModes = modes;
            this.Items = items;
            // Marking the children as not created makes EnsureChildControls rebuild them at once
            // from the new view state.
            this.ChildControlsCreated = false;
            this.EnsureChildControls();
        }

        /// <summary>
        /// IDs become invariant-culture text, so the control IDs and item values built here match
        /// the lookups in SelectedOptions.
        /// </summary>
        private static string Key(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        protected override void CreateChildControls()
        {
            // Clears first, since a rebuild after DataBind would otherwise add a second set of
            // controls.
            this.Controls.Clear();
            List<int> ids = this.ListIds;
            List<string> names = this.ListNames;
            List<int> modes = this.ListModes;
            List<OrderLookupItemInfo> items = this.Items;
            for (int i = 0; i < ids.Count; i++)
            {
                ListControl list;
                // Any mode other than DropDownList gives a horizontal radio list.
                if (modes[i] == (int) Lanvoza.SalesManagement.Components.SelectModeTypes.DropDownList)
                {
                    list = new DropDownList();
                    // The prompt's empty value matches no item key, so leaving it chosen selects
                    // nothing; a radio list starts with nothing chosen.
                    list.Items.Add(new ListItem("--请选择--", string.Empty));
                }
                else
                {
                    RadioButtonList radios = new RadioButtonList();
                    radios.RepeatDirection = RepeatDirection.Horizontal;
                    radios.RepeatLayout = RepeatLayout.Flow;
                    list = radios;
                }
                list.ID = "list" + Key(ids[i]);
                foreach (OrderLookupItemInfo item in items)
                {
                    if (item.LookupListId == ids[i])
                    {
                        list.Items.Add(new ListItem(item.Name, Key(item.LookupItemId)));
                    }
                }
                this.Controls.Add(new LiteralControl("<div class=\"orderOption\"><span class=\"optionName\">" + names[i] + "</span> "));
                this.Controls.Add(list);
                // A text box is added for every item that asks for input, whether or not that item
                // is chosen. For example, list 3 with items 7 and 8, where 8 needs input, gets
                // list3 followed by input8.
                foreach (OrderLookupItemInfo item in items)
                {
                    if (item.LookupListId == ids[i] && item.IsUserInputRequired)
                    {
                        this.Controls.Add(new LiteralControl(" <span class=\"inputTitle\">" + item.UserInputTitle + "</span> "));
                        TextBox input = new TextBox();
                        input.ID = "input" + Key(item.LookupItemId);
                        this.Controls.Add(input);
                    }
                }
                this.Controls.Add(new LiteralControl("</div>"));
            }
        }

        /// <summary>
        /// The chosen item of each list, with what the buyer typed for it in UserInputContent;
        /// setting it chooses those items and fills their text boxes.
        /// </summary>
        public IList<OrderLookupItemInfo> SelectedOptions
        {
            get
            {
                // Rebuilds the controls from view state if they are not yet created, so posted
                // values are read from them.
                this.EnsureChildControls();
                IList<OrderLookupItemInfo> selected = new List<OrderLookupItemInfo>();
                foreach (OrderLookupItemInfo item in this.Items)
                {
                    ListControl list = this.FindControl("list" + Key(item.LookupListId)) as ListControl;
                    // A single-select list matches at most one of its items, so the result holds
                    // at most one item per list, in the order the items are stored.
                    if (list != null && list.SelectedValue == Key(item.LookupItemId))
                    {
                        TextBox input = this.FindControl("input" + Key(item.LookupItemId)) as TextBox;
                        // UserInputContent is written onto the item objects taken from view state;
                        // a chosen item without a text box gets null.
                        item.UserInputContent = (input == null) ? null : input.Text.Trim();
                        selected.Add(item);
                    }
                }
                return selected;
            }
            set
            {
                this.EnsureChildControls();
                // A null value changes nothing.
                if (value == null)
                {
                    return;
                }
                foreach (OrderLookupItemInfo option in value)
                {
                    ListControl list = this.FindControl("list" + Key(option.LookupListId)) as ListControl;
                    if (list != null)
                    {
                        // An item ID not in the list makes FindByValue return null and IndexOf
                        // return -1, which clears the list's selection.
                        list.SelectedIndex = list.Items.IndexOf(list.Items.FindByValue(Key(option.LookupItemId)));
                    }
                    TextBox input = this.FindControl("input" + Key(option.LookupItemId)) as TextBox;
                    if (input != null)
                    {
                        input.Text = option.UserInputContent;
                    }
                }
            }
        }

        /// <summary>
        /// False, with ValidateMessage, when a chosen item asks for input the buyer left empty
        /// and does not allow that.
        /// </summary>
        public bool Validate()
        {
            // Clears the message first, so an earlier failure is not reported after a pass.
            this.validateMessage = null;
            foreach (OrderLookupItemInfo item in this.SelectedOptions)
            {
                // Stops at the first chosen item that needs input, does not allow an empty answer
                // and got none; the message names that item's UserInputTitle.
                if (item.IsUserInputRequired && !item.AllowInputNothing && string.IsNullOrEmpty(item.UserInputContent))
                {
                    this.validateMessage = string.Format(CultureInfo.InvariantCulture, "请填写{0}", item.UserInputTitle);
                    return false;
                }
            }
            return true;
        }
    }
}
