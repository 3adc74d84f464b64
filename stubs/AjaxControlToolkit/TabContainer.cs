// Stand-in for AJAX Control Toolkit's TabContainer (AjaxControlToolkit.TabContainer): a row of tab headers over its
// TabPanels; a click shows that panel in the browser, and the chosen tab posts back in ActiveTabIndex.
namespace AjaxControlToolkit
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(typeof(TabPanel))]
    [PersistChildren(false)]
    public class TabContainer : WebControl, INamingContainer, IPostBackDataHandler
    {
        private const string SelectScript =
            "function AjaxControlToolkit_selectTab(containerId, index) {\n" +
            "    var i = 0, header, panel;\n" +
            "    while ((header = document.getElementById(containerId + '_tab' + i)) != null) {\n" +
            "        panel = document.getElementById(containerId + '_panel' + i);\n" +
            "        header.className = (i == index) ? 'ajax__tab_active' : '';\n" +
            "        if (panel) { panel.style.display = (i == index) ? '' : 'none'; }\n" +
            "        i++;\n" +
            "    }\n" +
            "    document.getElementById(containerId + '_ActiveTabIndex').value = index;\n" +
            "    return false;\n" +
            "}\n";

        public TabContainer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public int ActiveTabIndex
        {
            get
            {
                object index = this.ViewState["ActiveTabIndex"];
                return index == null ? 0 : (int)index;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                this.ViewState["ActiveTabIndex"] = value;
            }
        }

        public TabPanel ActiveTab
        {
            get
            {
                IList<TabPanel> tabs = this.Tabs;
                int index = this.ActiveTabIndex;
                return index < tabs.Count ? tabs[index] : null;
            }
        }

        public IList<TabPanel> Tabs
        {
            get
            {
                List<TabPanel> tabs = new List<TabPanel>();
                foreach (Control control in this.Controls)
                {
                    TabPanel tab = control as TabPanel;
                    if (tab != null)
                    {
                        tabs.Add(tab);
                    }
                }
                return tabs;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                this.Page.RegisterRequiresPostBack(this);
            }
        }

        /// <summary>
        /// Needs no ScriptManager on the page, whereas the toolkit's TabContainer throws during
        /// prerender when the page has none.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (this.Page != null)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(TabContainer), "SelectTab", SelectScript, true);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            IList<TabPanel> tabs = this.Tabs;
            int active = this.ActiveTabIndex;
            if (active >= tabs.Count || !tabs[active].Visible)
            {
                active = tabs.Count == 0 ? 0 : tabs.IndexOf(FirstVisible(tabs));
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                if (!tabs[i].Visible)
                {
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_tab" + i.ToString(CultureInfo.InvariantCulture));
                if (i == active)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_active");
                }
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return AjaxControlToolkit_selectTab('" + this.ClientID + "', " + i.ToString(CultureInfo.InvariantCulture) + ");");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(HttpUtility.HtmlEncode(tabs[i].HeaderText));
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_body");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].RenderPanel(writer, this.ClientID + "_panel" + i.ToString(CultureInfo.InvariantCulture), i == active);
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_ActiveTabIndex");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, active.ToString(CultureInfo.InvariantCulture));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        private static TabPanel FirstVisible(IList<TabPanel> tabs)
        {
            foreach (TabPanel tab in tabs)
            {
                if (tab.Visible)
                {
                    return tab;
                }
            }
            return tabs[0];
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            string posted = postCollection[postDataKey];
            if (posted != null && int.TryParse(posted, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 0 && index != this.ActiveTabIndex)
            {
                this.ActiveTabIndex = index;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty here, so a change of tab raises nothing; the toolkit's TabContainer raises its
        /// ActiveTabChanged event at this point.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
        }
    }
}
