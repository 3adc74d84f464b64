/*
 * Renders a top menu bar from an XML file found at the application path plus FileName.
 * CreateChildControls loads the file, reads the resource class from its Config element, and builds
 * one table cell per Module element into a single LiteralControl. Render then writes that literal
 * inside fixed wrapper markup. If loading or parsing throws, the children are cleared and Render
 * writes only the wrapper.
 */
using System;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [ToolboxData("<{0}:HeadMenu runat=\"server\"> </{0}:HeadMenu>"), AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal), AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class HeadMenu : CompositeControl
    {
        private LiteralControl litMainMenus;
        private string resourceClass;
        private string target;

        /// <summary>
        /// 获取或设置一个值，它指示菜单的文件名
        /// </summary>
        public string FileName
        {
            get
            {
                // Falls back to "/Admin/Menu.config" only when nothing was stored; an explicitly
                // stored empty string makes CreateChildControls skip the menu.
                if (this.ViewState["FileName"] == null)
                {
                    return "/Admin/Menu.config";
                }
                return (string)this.ViewState["FileName"];
            }
            set
            {
                this.ViewState["FileName"] = value;
            }
        }

        /// <summary>
        /// EnsureChildControls builds the children only if they are not already created, so this
        /// does not force a rebuild.
        /// </summary>
        protected override void RecreateChildControls()
        {
            this.EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }
            XmlDocument config = new XmlDocument();
            // With no XmlResolver, external references in the document, such as DTDs or entities,
            // are not fetched during Load.
            config.XmlResolver = null;
            try
            {
                config.Load(this.Page.Request.MapPath(Globals.ApplicationPath + FileName));
                this.litMainMenus = new LiteralControl();

                LoadConfig(config);
                // "//Module" selects Module elements at any depth, in document order, and that
                // order sets the menu numbering.
                FillMainMenu(config.DocumentElement.SelectNodes("//Module"));

                this.Controls.Add(this.litMainMenus);

            }
            catch
            {
                // After this point litMainMenus may hold a control that was never added, or may
                // stay null.
                this.Controls.Clear();
            }

        }

        private void LoadConfig(XmlDocument doc)
        {
            // A missing Config element, or a missing ResourceClass or Target attribute, throws
            // here; the catch in CreateChildControls then drops the whole menu.
            XmlNode config = doc.DocumentElement.SelectSingleNode("//Config");
            this.resourceClass = config.Attributes["ResourceClass"].Value;
            this.target = config.Attributes["Target"].Value;
        }

        private void FillMainMenu(XmlNodeList nodes)
        {

            // With no modules the literal's text stays empty, but the literal is still added and
            // rendered.
            if (nodes.Count == 0)
            {
                return;
            }
            StringBuilder output = new StringBuilder();
            output.Append("<table cellpadding=\"0\" cellspacing=\"0\">");
            output.Append("<tr>");
            string resourceName;
            int i = 0;
            string imageUrl;
            foreach (XmlNode node in nodes)
            {
                i++;
                // A Module without a ResourceName or ImageUrl attribute throws, which also empties
                // the menu through the catch.
                resourceName = node.Attributes["ResourceName"].Value;
                imageUrl = FormatImageUrl(node.Attributes["ImageUrl"].Value);
                output.Append("<td class=\"Item\">");
                // Numbering starts at 1, so the third module gets id "Main3" and calls SelectMenu
                // with "submenu3".
                output.AppendFormat("<div onmouseover=\"MouseOver(this);\" id=\"Main{0}\" onmouseout=\"MouseOut(this);\" onclick=\"SelectMenu(this, 'submenu{0}');\">", i);
                output.AppendFormat("<span><img src=\"{0}\" />{1}</span>", imageUrl, HttpContext.GetGlobalResourceObject(this.resourceClass, resourceName));
                output.Append("</div>");
                output.Append("</td>");
                output.Append("<td class=\"itemMainmenuSpirt\"></td>");
            }
            output.Append("</tr>");
            output.Append("</table>");
            this.litMainMenus.Text = output.ToString();
        }

        /// <summary>
        /// "~/a.gif" is resolved against the application root by ResolveUrl, while "/a.gif" and
        /// "a.gif" both become the skin path followed by "/a.gif".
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

        /// <summary>
        /// Base rendering is not called, so only the wrapper strings and the menu literal reach the
        /// output.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
           writer.Write(@"
            <div class=""width"">
            <div class=""minwidth"">
            <div class=""container"">
                <table width=""100%"" height=""35"" border=""0"" cellpadding=""0"" cellspacing=""0"">
                    <tr>
                        <td>
                            <div id = ""top_menu"">
                            <div id=""ChannelMenu"">
                            <div class=""Shell"">
                            <div class=""Tab"">
            ");

           
            // If no menu was built, litMainMenus is null here and nothing is written.
            if (this.litMainMenus != null)
            {
                this.litMainMenus.RenderControl(writer);
            }
            writer.Write(@"
                            </div>
                            </div>
                            </div>
	                        </div>
	                    </td>
	                </tr>
                </table>
            </div>
            </div>
            </div>
            ");
        }
    }
}
