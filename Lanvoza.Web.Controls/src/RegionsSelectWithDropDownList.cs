/*
 * Shows a chain of cascading region drop-down lists, one per level up to DisplayLevel, where
 * choosing a region in one list fills the next list with that region's children. Each list is an
 * auto-postback DropDownList with ID "dropRegions_{level}" and a "Level" attribute, and the lists
 * are found again by that ID. The chosen name and id at each level are kept in two parallel
 * ViewState arrays, which FlushStack keeps in step. SelectedRegionId and SelectedRegions read
 * these arrays, and setting SelectedRegionId rebuilds every list from the region's ancestor path.
 * The lists must exist (CreateChildControls) before CreateMainRegions or the setter can fill them.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using Lanvoza.SalesManagement.Components;
using RegionInfo = Lanvoza.SalesManagement.Components.RegionInfo;


namespace Lanvoza.Web.Controls
{
    /// <summary>
    ///  控件
    /// </summary>
    [ToolboxData("<{0}:RegionsSelectWithDropDownList runat=\"server\"> </{0}:RegionsSelectWithDropDownList>"),
        AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal),
        AspNetHostingPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class RegionsSelectWithDropDownList : CompositeControl
    {

        /// <summary>
        /// Format for child IDs with a 1-based level, e.g. level 2 gives "dropRegions_2"; every
        /// FindControl lookup must build the same string.
        /// </summary>
        private const string SELECTORID = "dropRegions_{0}";
        /// <summary>
        /// Raised from the drop-down handler after the stacks and the next list are updated, with
        /// the changed DropDownList as sender.
        /// </summary>
        public event RegionsEventHandler SelectedRegionsChanged;

        
        private void OnSelectedRegionsChanged(object sender, EventArgs e)
        {
            if (SelectedRegionsChanged != null)
            {
                SelectedRegionsChanged(sender, e);
            }
        }

        /// <summary>
        /// Slot level-1 holds the chosen name at that level; sized from DisplayLevel on first read
        /// and persisted in ViewState afterwards.
        /// </summary>
        private string[] RegionNameStack
        {
            get
            {
                if (this.ViewState["RegionNameStack"] == null)
                {
                    this.ViewState["RegionNameStack"] = new string[DisplayLevel.Value];
                }
                return (string[])this.ViewState["RegionNameStack"];
            }
        }

        /// <summary>
        /// Parallel to RegionNameStack: slot level-1 holds the chosen region id, null where nothing
        /// is chosen.
        /// </summary>
        private int?[] RegionIdStack
        {
            get
            {
                if (this.ViewState["RegionIdStack"] == null)
                {
                    this.ViewState["RegionIdStack"] = new int?[DisplayLevel.Value];
                }
                return (int?[])this.ViewState["RegionIdStack"];
            }
        }

        /// <summary>
        /// Text of the blank first item (value "") added to every filled list; choosing it counts
        /// as no selection.
        /// </summary>
        public string NullToDisplay
        {
            get
            {
                if (this.ViewState["nullToDisplay"] == null)
                {
                    return "";
                }
                return (string)this.ViewState["nullToDisplay"];
            }
            set
            {
                this.ViewState["nullToDisplay"] = value;
            } 
        }

        /// <summary>
        /// Clamped to MaxLevel: with MaxLevel 3, setting 5 stores 3; setting null or 0 clears the
        /// entry, so the next read stores and returns MaxLevel again. A zero level can therefore
        /// only come from MaxLevel itself.
        /// </summary>
        public int? DisplayLevel
        {
            get
            {
                if (this.ViewState["level"] == null)
                {
                    this.ViewState["level"] = MaxLevel;
                }
                return (int)this.ViewState["level"];
            }
            set
            {
                if (value.HasValue && value.Value > 0)
                {
                    int maxLevel = MaxLevel;
                    this.ViewState["level"] = value.Value > maxLevel ? maxLevel : value.Value;
                }
                else
                {
                    this.ViewState["level"] = null;
                }
            }
        }

        /// <summary>
        /// Read from Sales on each access, with no caching.
        /// </summary>
        private int MaxLevel
        {
            get
            {
                return Sales.GetMaxRegionLevel();
            }
        }

        /// <summary>
        /// Inserted between region names in SelectedRegions; the default is HTML markup, not plain
        /// text.
        /// </summary>
        public string Separator
        {
            get
            {
                if (this.ViewState["separator"] == null)
                {
                    return "&nbsp;->&nbsp;";
                }
                return (string)this.ViewState["separator"];
            }
            set
            {
                this.ViewState["separator"] = value;
            }
        }

        /// <summary>
        /// 获取或设置显示的数据项
        /// </summary>
        public int? SelectedRegionId
        {
            // Walks from the deepest slot upward to the first set id. With DisplayLevel 3 and ids
            // [5, 12, null] the result is 12; if no slot is set it returns slot 0, which is null.
            get
            {
                if (!DisplayLevel.HasValue || DisplayLevel.Value == 0) return null;

                int level = DisplayLevel.Value-1;

                while (!RegionIdStack[level].HasValue && level > 0)
                {
                    level--;
                }

                return this.RegionIdStack[level];
            }
            set
            {
                if (!DisplayLevel.HasValue || DisplayLevel.Value == 0) return;
                // A null value or an unknown region leaves the lists and stacks unchanged.
                if (!value.HasValue) return;

                RegionInfo region = Sales.GetRegion(value.Value);
                if (region == null)
                {
                    return;
                }
                else
                {
                    // Entry i of the comma-separated path is used as the id to select at level i,
                    // and entry 0 never selects anything. The last entry is replaced by the
                    // requested id itself.
                    string[] paths = region.Path.Split(',');
                    paths[paths.Length - 1] = value.Value.ToString(CultureInfo.InvariantCulture);

                    // Refills the top list and empties levels 2 and deeper, so items from an
                    // earlier selection do not remain.
                    CreateMainRegions();

                    DropDownList parentDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, 1));

                    // If the id is itself a top-level region it is selected directly; otherwise
                    // its level-1 ancestor paths[1] is selected. If neither is found, the method
                    // stops with the lists freshly reset.
                    if (parentDrop.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)) != null)
                    {
                        parentDrop.Items.FindByValue(value.Value.ToString(CultureInfo.InvariantCulture)).Selected = true;
                        FlushStack(parentDrop.SelectedItem.Text, value.Value, 1);
                    }
                    else if (parentDrop.Items.FindByValue(paths[1]) != null)
                    {
                        parentDrop.Items.FindByValue(paths[1]).Selected = true;
                        FlushStack(parentDrop.SelectedItem.Text, int.Parse(paths[1],CultureInfo.InvariantCulture), 1);
                    }
                    else
                    {
                        return;
                    }

                    // Level i lists the children of paths[i-1], limited by both DisplayLevel and
                    // the depth of the path.
                    for (int i = 2; i <= DisplayLevel && i <= paths.Length; i++)
                    {
                        DropDownList childDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, i));

                        int parentId = int.Parse(paths[i - 1], CultureInfo.InvariantCulture);
                        IList<RegionInfo> children = Sales.GetRegions(parentId);
                        foreach (RegionInfo child in children)
                        {
                            childDrop.Items.Add(new ListItem(child.RegionName, child.RegionId.ToString(CultureInfo.InvariantCulture)));
                        }

                        // When i equals paths.Length the children are listed but none is selected,
                        // so the level below the region is left open to choose.
                        if (i < paths.Length && childDrop.Items.FindByValue(paths[i]) != null)
                        {
                            childDrop.Items.FindByValue(paths[i]).Selected = true;
                            FlushStack(childDrop.SelectedItem.Text, int.Parse(childDrop.SelectedValue, CultureInfo.InvariantCulture), i);
                        }

                        // The placeholder goes in after selection, so the item already marked as
                        // selected stays selected.
                        childDrop.Items.Insert(0, new ListItem(NullToDisplay, ""));
                        children.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Joins the names from the deepest level upward, putting Separator before each non-empty
        /// name above level 1. With names ["A","B",null] the result is "A" + Separator + "B"; if
        /// level 1 is empty but level 2 is set, the result starts with Separator.
        /// </summary>
        public string SelectedRegions
        {
            get
            {
                if (!DisplayLevel.HasValue || DisplayLevel.Value == 0) return string.Empty;

                string regions = "";
                for (int i = RegionNameStack.Length - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(RegionNameStack[i]))
                    {
                        regions = RegionNameStack[i] + regions;
                        if (i > 0)
                        {
                            regions = this.Separator + regions;
                        }
                    }
                }
                return regions;
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示没有任何数据可被绑定时要显示的内容
        /// </summary>
        public string EmptyText
        {
            // Shown as a literal instead of the lists when the level is zero.
            get
            {
                if (this.ViewState["EmptyText"] == null)
                {
                    return "-";
                }
                else
                {
                    return (string)this.ViewState["EmptyText"];
                }
            }
            set
            {
                this.ViewState["EmptyText"] = value;
            }
        }

        /// <summary>
        /// Only ensures the children exist; lists that are already built are not rebuilt.
        /// </summary>
        protected override void RecreateChildControls()
        {
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();

            // A level of zero renders just EmptyText, with no drop-down lists.
            if (DisplayLevel == 0 && DisplayLevel != null)
            {
                Controls.Add(new LiteralControl(this.EmptyText));
                return;
            }

            // The Level attribute set here is what the change handler parses to know which stack
            // slot and which next list to update.
            for (int level = 1; level <= DisplayLevel; level++)
            {
                DropDownList dropRegions = CreateDropDownList(String.Format(CultureInfo.InvariantCulture, SELECTORID, level));
                dropRegions.Attributes.Add("Level", level.ToString(CultureInfo.InvariantCulture));
                dropRegions.SelectedIndexChanged += new EventHandler(dropCategories_SelectedIndexChanged);
                dropRegions.AutoPostBack = true;
                Controls.Add(dropRegions);
            }
            DropDownList topDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, 1));
            // The top list is filled only while it is empty, so a list that already holds items
            // keeps them and their selection.
            if (topDrop == null || topDrop.Items.Count == 0)
            {
                CreateMainRegions();
            }
        }

        /// <summary>
        /// An empty SelectedValue (the placeholder) becomes a null id and name, which also clears
        /// every deeper slot through FlushStack. The next list is rebound only when this is not the
        /// last level.
        /// </summary>
        private void dropCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList currentDrop = (DropDownList)sender;

            int level = int.Parse(currentDrop.Attributes["Level"], CultureInfo.InvariantCulture);

            int? selectedId = null;
            if (!string.IsNullOrEmpty(currentDrop.SelectedValue))
            {
                selectedId = int.Parse(currentDrop.SelectedValue, CultureInfo.InvariantCulture);
            }
            string selectedName = selectedId.HasValue ? currentDrop.SelectedItem.Text : null;

            FlushStack(selectedName, selectedId, level);

            if (level < DisplayLevel)
            {
                ReBindSubCategories(selectedId, level);
            }
            
            this.OnSelectedRegionsChanged(sender, e);
        }

        /// <summary>
        /// Sends the current deepest selection back through the setter, which rebuilds all lists
        /// from the data source around it.
        /// </summary>
        public void ReBindData()
        {
            this.SelectedRegionId = this.SelectedRegionId;
        }

        /// <summary>
        /// Clears every list below the parent, bottom up, and then fills only the list right under
        /// it. With a null parent (placeholder chosen) that list stays empty.
        /// </summary>
        private void ReBindSubCategories(int? parentRegionId, int parentRegionLevel)
        {
            DropDownList childDrop;
            for (int level = DisplayLevel.Value; level > parentRegionLevel; level--)
            {
                childDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, level));
                childDrop.Items.Clear();
            }

            childDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, parentRegionLevel + 1));

            if (parentRegionId.HasValue)
            {
                IList<RegionInfo> regions = Sales.GetRegions(parentRegionId.Value);

                foreach (RegionInfo region in regions)
                {
                    childDrop.Items.Add(new ListItem(region.RegionName, region.RegionId.ToString(CultureInfo.InvariantCulture)));
                }
                regions.Clear();

                childDrop.Items.Insert(0, new ListItem(NullToDisplay,""));
            }
            
        }

        /// <summary>
        /// Writes slot level-1 and clears all deeper slots. With DisplayLevel 3, FlushStack("B",
        /// 12, 2) sets index 1 and clears index 2.
        /// </summary>
        private void FlushStack(string regionName, int? regionId, int regionLevel)
        {
            this.RegionNameStack[regionLevel - 1] = regionName;
            this.RegionIdStack[regionLevel - 1] = regionId;
            for (int i = regionLevel; i < this.DisplayLevel; i++)
            {
                this.RegionNameStack[i] = null;
                this.RegionIdStack[i] = null;
            }
        }

        /// <summary>
        /// Loads the top-level regions (null parent) into list 1 and empties lists 2 and deeper. It
        /// does nothing if list 1 has not been created yet.
        /// </summary>
        private void CreateMainRegions()
        {
            IList<RegionInfo> regions = Sales.GetRegions(null);

            DropDownList parentDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, 1));
            if (parentDrop == null) return;
            
            parentDrop.Items.Clear();            
            foreach (RegionInfo region in regions)
            {
                parentDrop.Items.Add(new ListItem(region.RegionName, region.RegionId.ToString(CultureInfo.InvariantCulture)));
            }
            regions.Clear();

            parentDrop.Items.Insert(0, new ListItem(NullToDisplay, ""));

            DropDownList childDrop;
            for (int level = 2; level <= DisplayLevel; level++)
            {
                childDrop = (DropDownList)FindControl(String.Format(CultureInfo.InvariantCulture, SELECTORID, level));
                childDrop.Items.Clear();
            }
        }

        /// <summary>
        /// Copies the control's CssClass so that every level is styled alike.
        /// </summary>
        private DropDownList CreateDropDownList(string id)
        {
            DropDownList dropDownList = new DropDownList();
            if (!string.IsNullOrEmpty(id))
            {
                dropDownList.ID = id;
            }
            if (!string.IsNullOrEmpty(this.CssClass))

                dropDownList.CssClass = this.CssClass;

            return dropDownList;
        }

        /// <summary>
        /// Renders only the children and skips the base begin and end tags, so the lists are
        /// emitted with no wrapping element.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }
        protected override void RenderChildren(HtmlTextWriter writer)
        {
            if (HasControls())
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    this.Controls[i].RenderControl(writer);
                }
            }
        }
    }

    public delegate void RegionsEventHandler(object sender, EventArgs e);
    public enum DateRangeType { Custom, BeforeToday, AfterToday, ThisMonth }
}
