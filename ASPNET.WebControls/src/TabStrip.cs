/*
 * Renders a tabbed panel. The parser collects TabStripTab children into a TabStripTabCollection,
 * and CreateChildControls wraps each tab in a div and builds escaped JavaScript title literals.
 * Render then writes a stylesheet link, a hidden input that holds the selected index, the wrapped
 * tabs and startup script that calls the client function initTabs. The selected index round-trips
 * through the hidden field: on postback it is read back from the form, and on the first request it
 * comes from InitActiveIndex. The shared tab image URLs are registered once per page, and the init
 * call is registered once per control ID.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls {
    /// <summary>
    /// A WebControl that displays a set of panels in the form of tab
    /// </summary>
    /// 
    [System.Web.UI.ParseChildren(true)]
    [System.Web.UI.PersistChildren(false)]
    public class TabStrip : ScriptControl {
        /// <summary>
        /// Created lazily by the Tabs getter, so direct access to this field inside the assembly
        /// may find it null.
        /// </summary>
        internal TabStripTabCollection tabs;
        /// <summary>
        /// Used only on the first request; postbacks take the index from the posted form instead.
        /// </summary>
        private int initActiveIndex;
        /// <summary>
        /// Holds one quoted, escaped JavaScript string literal per tab, in tab order.
        /// CreateChildControls fills it and Render joins it into the initTabs call.
        /// </summary>
        private string[] titles;

        /// <summary>
        /// Collection that contains all tab pages
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TabStripTabCollection Tabs {
            get {
                if (tabs == null) {
                    tabs = new TabStripTabCollection(this);
                }
                return tabs;
            }
        }

        /// <summary>
        /// Index of tab page that will be active when page loads.
        /// </summary>
        public int InitActiveIndex {
            get { return initActiveIndex; }
            set { initActiveIndex = value; }
        }

        protected override void CreateChildControls() {
            //Our parser should already split all child control into
            //TabStripTab controls. Then, for each TabStripTab control,
            //we wrap it inside a div (with style class dhtmlgoodies_aTab)
            titles = new string[Tabs.Count];
            for (int i = 0; i < Tabs.Count; i++) {
                // The wrapper div, not the tab itself, becomes the direct child of the strip, so
                // Render outputs these divs.
                WebControl div = new WebControl(HtmlTextWriterTag.Div);
                div.Attributes.Add("class", "dhtmlgoodies_aTab");
                div.Controls.Add(Tabs[i]);
                this.Controls.Add(div);
                // Backslashes are doubled before quotes are escaped, so the backslashes added for
                // quotes are not doubled again. For example, the title It's becomes 'It\'s' and
                // a\b becomes 'a\\b'.
                titles[i] = "'" + Tabs[i].Title.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
            }
        }

        protected override void Render(HtmlTextWriter writer) {
            //On post back, restore the active index selected on the client side.
            int activeIndex = 0;
            if (Page.IsPostBack) {
                if (!string.IsNullOrEmpty(Context.Request.Form[ID + "_SelectedIndex"])) {
                    int.TryParse(Context.Request.Form[ID + "_SelectedIndex"], out activeIndex);
                }
            }
            else {
                activeIndex = InitActiveIndex;
            }

            // The stylesheet link is written inline by each TabStrip instance, not registered once
            // per page.
            writer.Write("<link rel=\"stylesheet\" href=\"" + Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.defaultstyle.css") + "\" type=\"text/css\" media=\"screen\" />");
            //Create a hidden field that holds the selected tab page index
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ID + "_SelectedIndex");
            // The id and the name both match the form key read above, so the client-side choice is
            // posted back under that key.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, ID + "_SelectedIndex");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, activeIndex.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            //Draw a container for the TabStrip
            writer.Write("<div");
            // The container id is the control ID, which is also the first argument passed to
            // initTabs.
            writer.WriteAttribute("id", ID);
            writer.Write(">");
            foreach (Control control in Controls) {
                control.RenderControl(writer);
            }
            writer.Write("</div>");

            //Write client side code
            if (!Page.ClientScript.IsStartupScriptRegistered(Page.GetType(), "TabStripImages")) {
                // The check is keyed on the page type and a fixed key, so one block of image URLs
                // serves every TabStrip on the page. The script assigns them to global script
                // variables.
                StringBuilder imageScript = new StringBuilder();
                imageScript.AppendFormat("leftActiveImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_left_active.gif")).Append(Environment.NewLine);
                imageScript.AppendFormat("leftInactiveImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_left_inactive.gif")).Append(Environment.NewLine);
                imageScript.AppendFormat("leftOverImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_left_over.gif")).Append(Environment.NewLine);
                imageScript.AppendFormat("rightActiveImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_right_active.gif")).Append(Environment.NewLine);
                imageScript.AppendFormat("rightInactiveImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_right_inactive.gif")).Append(Environment.NewLine);
                imageScript.AppendFormat("rightOverImage = \"{0}\";", Page.ClientScript.GetWebResourceUrl(GetType(), typeof(TabStrip).Namespace + ".TabStrip.Images.tab_right_over.gif")).Append(Environment.NewLine);

                Page.ClientScript.RegisterStartupScript(Page.GetType(), "TabStripImages", imageScript.ToString(), true);
            }
            // The check is keyed on the control type plus ID, so each strip gets its own init
            // call, and two strips with the same ID share one.
            if (!Page.ClientScript.IsStartupScriptRegistered(GetType(), ID + "Init")) {
                // An unset Width or Height renders as an empty string.
                string widthValue = Width.ToString();
                string heightValue = Height.ToString();
                // For example, ID tabs1 with titles A and B, index 1 and Width 300px produces
                // initTabs('tabs1', Array('A','B'), 1, "300px", "");
                string script = "initTabs('" + ID + "', Array("
                              + string.Join(",", titles)
                              + "), " + activeIndex + ", \"" + widthValue + "\", \"" + heightValue + "\");";
                Page.ClientScript.RegisterStartupScript(GetType(), ID + "Init", script, true);
            }
        }
    }

    /// <summary>
    /// TabStripTab allows user to declare Title in the TabStrip control, and the parser will parse it into TabStripTab
    /// in combination with actual contents.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class TabStripTab : Control {
        /// <summary>
        /// Title of the Tab page. It will be displayed on top of the Tab Strip
        /// </summary>
        public string Title {
            get {
                if (ViewState["Title"] == null) {
                    // A tab with no title shows the literal text undefined.
                    return "undefined";
                }
                else return (string)ViewState["Title"];
            }
            set { ViewState["Title"] = value; }
        }
    }

    /// <summary>
    /// A collection of TabStripTab. This class trivially implements IList.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class TabStripTabCollection : System.Collections.IList {
        private System.Collections.ArrayList tabs;
        private TabStrip owner;

        public TabStripTabCollection(TabStrip _owner) {
            owner = _owner;
            tabs = new System.Collections.ArrayList();
        }

        public int Add(TabStripTab value) {
            return tabs.Add(value);
        }
        /// <summary>
        /// The explicit IList version accepts any object without a type check. A non-tab item then
        /// throws InvalidCastException when it is read through the typed indexer.
        /// </summary>
        int System.Collections.IList.Add(object value) {
            return tabs.Add(value);
        }

        public void Clear() {
            tabs.Clear();
        }

        public bool Contains(TabStripTab value) {
            return tabs.Contains(value);
        }
        bool System.Collections.IList.Contains(object value) {
            return tabs.Contains(value);
        }

        public int IndexOf(TabStripTab value) {
            return tabs.IndexOf(value);
        }
        int System.Collections.IList.IndexOf(object value) {
            return tabs.IndexOf(value);
        }

        public void Insert(int index, TabStripTab value) {
            tabs.Insert(index, value);
        }
        void System.Collections.IList.Insert(int index, object value) {
            tabs.Insert(index, value);
        }

        public bool IsFixedSize {
            get { return tabs.IsFixedSize; }
        }

        public bool IsReadOnly {
            get { return tabs.IsReadOnly; }
        }

        public void Remove(TabStripTab value) {
            tabs.Remove(value);
        }
        void System.Collections.IList.Remove(object value) {
            tabs.Remove(value);
        }

        public void RemoveAt(int index) {
            tabs.RemoveAt(index);
        }

        public TabStripTab this[int index] {
            get { return (TabStripTab)tabs[index]; }
        }

        object System.Collections.IList.this[int index] {
            get { return (TabStripTab)tabs[index]; }
            // The setter casts, so assigning anything other than a TabStripTab throws
            // InvalidCastException.
            set { tabs[index] = (TabStripTab)value; }
        }

        /// <summary>
        /// Writes Count items starting at index. Array.SetValue throws if the array is too short or
        /// has an incompatible element type.
        /// </summary>
        public void CopyTo(Array array, int index) {
            if (array == null)
                throw new ArgumentNullException("array");
            System.Collections.IEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) {
                array.SetValue(enumerator.Current, index++);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Count {
            get { return tabs.Count; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsSynchronized {
            // The collection is not synchronized, and SyncRoot returns the collection itself.
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public Object SyncRoot {
            get { return this; }
        }

        public System.Collections.IEnumerator GetEnumerator() {
            // This returns the ArrayList's own enumerator, so changing the collection while
            // enumerating throws InvalidOperationException.
            return tabs.GetEnumerator();
        }
    }

} 
