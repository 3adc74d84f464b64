/*
 * Builds the admin area's quick-access side menu from an XML file whose path defaults to
 * ~/Admin/Menu.config and is kept in view state. CreateChildControls loads the file and reads the
 * resource class and frame target from its Config element. It then walks every QuickLink element.
 * FillModules writes one clickable header row per element into one literal, and FillLinks writes
 * that element's child links into a matching hidden list in a second literal. The shared counter i
 * ties header tree_menu{i} to list MenuList_{i} in client script, and Render wraps both literals
 * in fixed table markup.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Security.Permissions;
using Lanvoza.SystemServices;
using System.Globalization;
namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// MethodBase 左侧快捷现实菜单
    /// </summary>
    [ToolboxData("<{0}:QuickMenu runat=\"server\"> </{0}:QuickMenu>")]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class QuickMenu : System.Web.UI.WebControls.CompositeControl
    {
        /// <summary>
        /// Global resource class used to look up every header and link caption; LoadConfig sets it
        /// before any markup is built.
        /// </summary>
        private string resourceClass;

        /// <summary>
        /// Frame name passed as the first argument of each link's client-side FrameRedirect call.
        /// </summary>
        private string target;
        private void LoadConfig(XmlDocument doc)
        {
            // The XPath //Config searches the whole document, so the first Config element anywhere
            // is used. A missing element or attribute throws, and CreateChildControls catches the
            // exception.
            XmlNode configNode = doc.DocumentElement.SelectSingleNode("//Config");
            this.resourceClass = configNode.Attributes["ResourceClass"].Value;
            this.target = configNode.Attributes["Target"].Value;
        }

        public string FileName
        {
            get
            {
                // An empty value set here is kept, and CreateChildControls then builds nothing.
                return (this.ViewState["FileName"] == null) ? "~/Admin/Menu.config" : (string)this.ViewState["FileName"];
            }
            set
            {
                this.ViewState["FileName"] = value;
            }
        }
        
        private LiteralControl litModules;
        private LiteralControl litLinks;
        /// <summary>
        /// Rebuilding goes through EnsureChildControls, which calls CreateChildControls only when
        /// the children have not yet been created.
        /// </summary>
        protected override void RecreateChildControls()
        {
            this.EnsureChildControls();
        }
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            if (string.IsNullOrEmpty(FileName))
                return;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the menu file are not
            // fetched.
            doc.XmlResolver = null;
            try
            {              
                doc.Load(this.Page.Request.MapPath(FileName));
                LoadConfig(doc);
                this.litModules = new LiteralControl();
                this.litLinks = new LiteralControl();
       
                FillModules(doc.SelectNodes("//QuickLink"));
                this.Controls.Add(litModules);
                this.Controls.Add(litLinks);
            }
            catch
            {
                // Any failure while loading or building empties the child collection. The literal
                // fields keep whatever text they already had, and Render writes from those fields.
                this.Controls.Clear();
            }
        }

        private void FillModules(XmlNodeList nodes)
        {
            if (nodes.Count == 0)
            {
                return;
            }
            string resourceName;
            string imageUrl;
            int i = 0;
            // The table is opened only when at least one QuickLink exists, so an empty list leaves
            // the literal empty.
            this.litModules.Text += "<table width=\"100%\" height=\"100px\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"tree_menu\">";

            foreach (XmlNode node in nodes)
            {
                // Numbering starts at 1, so the second QuickLink gets the id tree_menu2 and opens
                // MenuList_2.
                i++;
                resourceName = node.Attributes["ResourceName"].Value;
                imageUrl = FormatImageUrl(node.Attributes["ImageUrl"].Value);
                this.litModules.Text += "<tr>";
                this.litModules.Text += string.Format(CultureInfo.InvariantCulture,"<td id=\"tree_menu{0}\" onclick=\"callLeftTree('tree_menu{0}','MenuList_{0}')\" class=\"treeview_unfocus\"><img src=\"{1}\" />{2}</td>",
                   i,imageUrl,(string)HttpContext.GetGlobalResourceObject(resourceClass, resourceName));
                this.litModules.Text += "</tr>";
                this.FillLinks(node, i);
            }
            this.litModules.Text += "</table>";
        }

        private void FillLinks(XmlNode parentNode, int index)
        {
            // A QuickLink with no child nodes gets no MenuList div.
            if (!parentNode.HasChildNodes)
            {
                return;
            }

            this.litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"MenuList_{0}\" class=\"BasicinfoHide\">", index);
            this.litLinks.Text += "<ul>";
            string resourceName, urlName, imageUrl;

            // Each child node is read as a link and needs ResourceName, UrlName and ImageUrl
            // attributes; a missing one throws into the catch in CreateChildControls.
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                resourceName = node.Attributes["ResourceName"].Value;
                // An empty UrlName becomes the placeholder #, which is passed to FrameRedirect
                // unchanged. Any other name is mapped to a URL through the site's URL data.
                urlName = string.IsNullOrEmpty(node.Attributes["UrlName"].Value) ? "#" : node.Attributes["UrlName"].Value;
                imageUrl = FormatImageUrl(node.Attributes["ImageUrl"].Value);
                if (urlName != "#")
                {
                    urlName = Globals.GetSiteUrls().UrlData.FormatUrl(urlName);
                }
                
                this.litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<li onclick=\"thisMenuStyleChange('MenuList_{0}',this);\">", index);
                this.litLinks.Text += string.Format(
                    CultureInfo.InvariantCulture, 
                    "<a href=\"#\" onclick=\"FrameRedirect('{0}', '{1}');\">{2}{3}</a>",
                    this.target,
                     urlName,
                    string.IsNullOrEmpty(imageUrl) ? string.Empty : "<img src=\"" + imageUrl + "\" />",(string)HttpContext.GetGlobalResourceObject(resourceClass, resourceName));
                this.litLinks.Text += "</li>";
            }
            this.litLinks.Text += "</ul>";
            this.litLinks.Text += "</div>";
        }

        /// <summary>
        /// Turns a configured image path into a usable URL. An empty path stays empty, and
        /// ~/img/a.gif is resolved against the application root. Both /a.gif and a.gif end up as
        /// the skin path followed by /a.gif.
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

            return Globals.GetSkinPath() + "/" + imageUrl;
        }
   

        /// <summary>
        /// Writes fixed layout markup directly instead of rendering Controls. The header table goes
        /// above the link lists, which sit inside the div with id tree, and a null literal is
        /// skipped.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n                            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                                <tr>\r\n                                    <td>\r\n            ");
            if (this.litModules != null)
            {
                this.litModules.RenderControl(writer);
            }
            writer.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n\t\t\t                            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n\t\t\t                                <tr>\r\n\t\t\t                                    <td>\r\n\t\t\t  \t                                    <div id=\"tree\">\r\n            ");
            if (this.litLinks != null)
            {
                this.litLinks.RenderControl(writer);
            }
            writer.Write("\r\n\t\t\t\t                                    </div>\r\n\t\t\t\t                                </td>\r\n\t\t\t\t                            </tr>\r\n\t\t\t                            </table>\r\n\t\t                            </td>\r\n                                </tr>\r\n                            </table>\r\n            ");
        }
    }
}
