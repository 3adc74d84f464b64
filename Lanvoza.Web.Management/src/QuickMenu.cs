/*
 * Builds an admin quick-navigation menu from an XML config file and renders it as HTML.
 * CreateChildControls loads the file named by FileName, and LoadConfig reads the resource class
 * and frame target from its Config element. FillModules then writes one table row per QuickLink
 * node into litModules, and FillLinks writes each node's children as a div of links into litLinks.
 * The two literals share a running index, so row tree_menuN opens div MenuList_N through client
 * script. Render wraps both literals in fixed table markup, writing the fields directly rather
 * than going through the Controls collection.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    [AspNetHostingPermission(SecurityAction.Demand, Level=AspNetHostingPermissionLevel.Minimal), AspNetHostingPermission(SecurityAction.InheritanceDemand, Level=AspNetHostingPermissionLevel.Minimal), ToolboxData("<{0}:QuickMenu runat=\"server\"> </{0}:QuickMenu>")]
    public class QuickMenu : CompositeControl
    {
        /// <summary>
        /// Global resource class used for every caption lookup; LoadConfig sets it before either
        /// fill method runs.
        /// </summary>
        private string resourceClass;
        /// <summary>
        /// Frame name passed as the first argument of every FrameRedirect call.
        /// </summary>
        private string target;
        private LiteralControl litModules;
        private LiteralControl litLinks;

        /// <summary>
        /// Reads the first Config element anywhere in the document; both attributes must exist or
        /// the lookup throws, which CreateChildControls catches.
        /// </summary>
        private void LoadConfig(XmlDocument doc)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode("//Config");
            this.resourceClass = node.Attributes["ResourceClass"].Value;
            this.target = node.Attributes["Target"].Value;
        }

        /// <summary>
        /// Path of the menu XML, app-relative by default; kept in ViewState so a value set on one
        /// request is still there on postback.
        /// </summary>
        public string FileName
        {
            get
            {
                if (ViewState["FileName"] == null)
                {
                    return "~/Admin/Menu.config";
                }
                return (string)ViewState["FileName"];
            }
            set
            {
                ViewState["FileName"] = value;
            }
        }
        /// <summary>
        /// EnsureChildControls builds the children only if they have not yet been created in this
        /// request.
        /// </summary>
        protected override void RecreateChildControls()
        {
            base.EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            // An empty FileName leaves no children and null literals, so Render outputs only its
            // wrapper tables.
            if (string.IsNullOrEmpty(this.FileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            try
            {
                // MapPath turns the virtual path, e.g. the default ~/Admin/Menu.config, into a
                // physical file path.
                doc.Load(base.Page.Request.MapPath(this.FileName));
                // LoadConfig must run before FillModules, which reads resourceClass and target.
                this.LoadConfig(doc);
                this.litModules = new LiteralControl();
                this.litLinks = new LiteralControl();
                this.FillModules(doc.SelectNodes("//QuickLink"));
                this.Controls.Add(this.litModules);
                this.Controls.Add(this.litLinks);
            }
            catch
            {
                // Any load, parse or missing-attribute failure drops the children added so far and
                // leaves the menu empty.
                this.Controls.Clear();
            }
        }

        private void FillModules(System.Xml.XmlNodeList nodes)
        {
            // With no QuickLink nodes both literals stay empty, so not even the summary row is
            // produced.
            if (nodes.Count == 0)
            {
                return;
            }
            // The summary entry takes index 1, so QuickLinks start at 2; e.g. three QuickLinks get
            // tree_menu2 to tree_menu4.
            int index = 1;
            this.litModules.Text = "<table width=\"100%\" height=\"100px\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"tree_menu\">";
            this.litModules.Text += "<tr>";
            // The summary row toggles its group and also redirects the target frame to the
            // admin_summary URL in one click.
            this.litModules.Text += string.Format(CultureInfo.InvariantCulture, "<td id=\"tree_menu1\" onclick=\"callLeftTree('tree_menu1','MenuList_1');FrameRedirect('{0}', '{1}');\" class=\"treeview_unfocus\">&nbsp;<img src=\"{2}\" />&nbsp;{3}</td>", new object[] { this.target, Globals.GetSiteUrls().UrlData.FormatUrl("admin_summary"), FormatImageUrl("~/admin/images/setupziXuan.png"), (string)HttpContext.GetGlobalResourceObject(this.resourceClass, "IDS_QuickLink_Summary") });
            this.litModules.Text = this.litModules.Text + "</tr>";
            // MenuList_1 is emitted empty so callLeftTree still finds a div for the summary row.
            this.litLinks.Text = this.litLinks.Text + "<div id=\"MenuList_1\" class=\"BasicinfoHide\"></div>";
            foreach (System.Xml.XmlNode module in nodes)
            {
                index++;
                string resourceName = module.Attributes["ResourceName"].Value;
                string imageUrl = FormatImageUrl(module.Attributes["ImageUrl"].Value);
                this.litModules.Text += "<tr>";
                // Module rows only toggle their MenuList div; navigation happens from the links
                // inside it.
                this.litModules.Text += string.Format(CultureInfo.InvariantCulture, "<td id=\"tree_menu{0}\" onclick=\"callLeftTree('tree_menu{0}','MenuList_{0}')\" class=\"treeview_unfocus\"><img src=\"{1}\" />{2}</td>", new object[] { index, imageUrl, (string)HttpContext.GetGlobalResourceObject(this.resourceClass, resourceName) });
                this.litModules.Text += "</tr>";

                // FillLinks gets the same index, so its div id matches this row's callLeftTree
                // argument.
                this.FillLinks(module, index);
            }
            this.litModules.Text = this.litModules.Text + "</table>";

        }

        private void FillLinks(System.Xml.XmlNode parentNode, int index)
        {

            // A QuickLink with no child nodes gets a row but no MenuList div.
            if (!parentNode.HasChildNodes)
            {
                return;
            }
            this.litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"MenuList_{0}\" class=\"BasicinfoHide\">", index);
            this.litLinks.Text = this.litLinks.Text + "<ul>";
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                string resourceName = node.Attributes["ResourceName"].Value;
                // An empty UrlName becomes "#", which skips FormatUrl and reaches FrameRedirect as
                // is.
                string urlName = string.IsNullOrEmpty(node.Attributes["UrlName"].Value) ? "#" : node.Attributes["UrlName"].Value;
                string imageUrl = FormatImageUrl(node.Attributes["ImageUrl"].Value);
                if (urlName != "#")
                {
                    // Non-empty names are looked up as named site URLs rather than used as paths.
                    urlName = Globals.GetSiteUrls().UrlData.FormatUrl(urlName); ;
                }

                // Clicking an item passes its group id so the script can restyle the items within
                // MenuList_N.
                this.litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<li onclick=\"thisMenuStyleChange('MenuList_{0}',this);\">", new object[] { index });
                // The href stays "#" and FrameRedirect loads the URL into the target frame; the
                // img tag is left out when the node has no image.
                this.litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<a href=\"#\" onclick=\"FrameRedirect('{0}', '{1}');\">{2}{3}</a>", new object[] { this.target, urlName, string.IsNullOrEmpty(imageUrl) ? string.Empty : "<img src=\"" + imageUrl + "\" />", (string)HttpContext.GetGlobalResourceObject(this.resourceClass, resourceName) });
                this.litLinks.Text += "</li>";


            }
            this.litLinks.Text += "</ul>";
            this.litLinks.Text += "</div>";
        }

        /// <summary>
        /// Maps a config image path to a browser URL: "~/a.png" resolves against the application
        /// root, while both "/a.png" and "a.png" become the skin path followed by "/a.png"; empty
        /// input yields an empty string.
        /// </summary>
        private string FormatImageUrl(string imageUrl)
        {
            if (string.IsNullOrEmpty(imageUrl))
            {
                return string.Empty;
            }
            if (imageUrl.StartsWith("~"))
            {
                return this.ResolveUrl(imageUrl);
            }
            if (imageUrl.StartsWith("/"))
            {
                return Globals.GetSkinPath() + imageUrl;
            }
            return (Globals.GetSkinPath() + "/" + imageUrl);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td>\r\n            ");
            // The literals are null when CreateChildControls returned before creating them.
            if (this.litModules != null)
            {
                this.litModules.RenderControl(writer);
            }
            writer.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n\t\t\t                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n\t\t\t                                <tr>\r\n\t\t\t                                    <td>\r\n\t\t\t  \t                                    <div id=\"tree\">\r\n            ");

            // The links are written inside the div with id tree, below the module table.
            if (this.litLinks != null)
            {
                this.litLinks.RenderControl(writer);
            }

            writer.Write("\r\n\t\t\t\t                                    </div>\r\n\t\t\t\t                                </td>\r\n\t\t\t\t                            </tr>\r\n\t\t\t                            </table>\r\n\t\t                            </td>\r\n                                </tr>\r\n                            </table>\r\n            ");
        }
    }
}
