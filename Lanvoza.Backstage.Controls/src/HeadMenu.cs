/*
 * Builds the administration header menu from an XML configuration file. CreateChildControls loads
 * the file and reads the resource class and frame target from its Config element. It then walks
 * every Module element: FillMainMenu writes one top-level cell per module, FillSubMenu writes that
 * module's children into a submenu layer, and FillLinks writes each child's own children into a
 * flyout. The three HTML strings accumulate in separate literals, which Render places at fixed
 * spots in a static frame. The generated element ids, passed to the client functions named in the
 * markup, connect a top-level cell to its submenu and an item to its flyout.
 */
using System;
using System.Security.Permissions;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.Xml;
using System.Web;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// 显示和管理系统菜单
	/// </summary>
	[ToolboxData("<{0}:HeadMenu runat=\"server\"> </{0}:HeadMenu>")]
	[AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	[AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public class HeadMenu : CompositeControl
	{
        /// <summary>
        /// Top-level cells, submenu layers and flyouts each accumulate in their own literal; all
        /// three are created together and stay null when building stops before the file is loaded.
        /// </summary>
        private LiteralControl litMainMenus;
        private LiteralControl litSubMenus;
        private LiteralControl litLinks;
        /// <summary>
        /// Read from the Config element; names the global resource class used for every menu title
        /// lookup.
        /// </summary>
        private string resourceClass;
        /// <summary>
        /// Frame target passed as the first argument of every FrameRedirect call in the markup.
        /// </summary>
        private string target;

        /// <summary>
        /// 配置文件
        /// </summary>
        public string FileName
        {
            get
            {
                // With no stored value this falls back to the default path, so CreateChildControls
                // skips building only when an empty string has been set explicitly.
                if (ViewState["FileName"]==null)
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

        #region CompositeControl 重载

        /// <summary>
        /// Calls EnsureChildControls without resetting the created flag, so once the menu is built
        /// it is not rebuilt.
        /// </summary>
        protected override void RecreateChildControls()
        {
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            if (String.IsNullOrEmpty(FileName))
            {
                return;
            }
            
            XmlDocument doc = new XmlDocument();
            // With a null resolver, external DTDs and entities referenced by the file are not
            // fetched.
            doc.XmlResolver = null;

            try
            {
                doc.Load(Page.Request.MapPath(FileName));
                litLinks = new LiteralControl();
                litMainMenus = new LiteralControl();
                litSubMenus = new LiteralControl();
                LoadConfig(doc);
                // //Module matches Module elements at any depth, in document order; that order
                // gives the 1-based indexes used in the ids.
                FillMainMenu(doc.DocumentElement.SelectNodes("//Module"));
                

                Controls.Add(litLinks);
                Controls.Add(litMainMenus);
                Controls.Add(litSubMenus);

            }
            catch
            {
                // Any failure above, such as a missing file, Config element or attribute, leaves
                // the control with no child controls.
                Controls.Clear();
            }

        }

        #endregion

        /// <summary>
        /// Throws when the Config element or either attribute is absent; the exception is caught in
        /// CreateChildControls.
        /// </summary>
        private void LoadConfig(XmlDocument doc)
        {
            XmlNode configNode = doc.DocumentElement.SelectSingleNode("//Config");
            resourceClass = configNode.Attributes["ResourceClass"].Value;
            target = configNode.Attributes["Target"].Value;
        }

        private void FillMainMenu(XmlNodeList nodes)
        {
            // With no modules, litMainMenus keeps its empty text and no submenus or flyouts are
            // built.
            if (nodes.Count == 0)
            {
                return;
            }

            
            StringBuilder sb = new StringBuilder();
            sb.Append("<table cellpadding=\"0\" cellspacing=\"0\">");
            sb.Append("<tr>");


            // index starts at 1 for the first module and ties the cell id Main{index} to the layer
            // id submenu{index} written by FillSubMenu.
            int index = 0;
            foreach (XmlNode node in nodes)
            {
                index++;

                string itemTitle;
                string imageUrl;

                itemTitle = node.Attributes["ResourceName"].Value;
                imageUrl = FormatImageUrl(node.Attributes["ImageUrl"].Value);


                sb.Append("<td class=\"Item\">");
                sb.AppendFormat("<div onmouseover=\"MouseOver(this);\" id=\"Main{0}\" onmouseout=\"MouseOut(this);\" onclick=\"SelectMenu(this, 'submenu{0}');\">", index);
                // The caption is the global resource found under ResourceName in resourceClass;
                // the image URL goes through FormatImageUrl.
                sb.AppendFormat("<span><img src=\"{0}\" />{1}</span>", imageUrl,(string)HttpContext.GetGlobalResourceObject(resourceClass,itemTitle));
                sb.Append("</div>");
                sb.Append("</td>");
                sb.Append("<td class=\"itemMainmenuSpirt\"></td>");
                // Called inside the loop, so submenu layers are appended to litSubMenus in module
                // order.
                FillSubMenu(node, index);
            }


            sb.Append("</tr>");
            sb.Append("</table>");

            litMainMenus.Text = sb.ToString();
        }

        /// <summary>
        /// Maps a configured image path to a URL. Example: "~/a.gif" goes through ResolveUrl,
        /// "/a.gif" becomes the skin path plus "/a.gif", and "a.gif" gets the "/" added, giving the
        /// same result as the second case.
        /// </summary>
        private string FormatImageUrl(string imageUrl)
        {
            if (String.IsNullOrEmpty(imageUrl))
            {
                return String.Empty;
            }
            
            if (imageUrl.StartsWith("~"))
            {
                return ResolveUrl(imageUrl);
            }

            if (imageUrl.StartsWith("/"))
            {
                return Globals.GetSkinPath() + imageUrl;
            }

            return Globals.GetSkinPath() + "/" + imageUrl;
        }


        private void FillSubMenu(XmlNode parentNode, int index)
        {
            // A module without children gets no submenu layer, so no element is written with the
            // id its main cell passes to SelectMenu.
            if (!parentNode.HasChildNodes)
            {
                return;
            }

            string parentId;
            string itemTitle;
            string url;
            string currentItemId;


            parentId = string.Format(CultureInfo.InvariantCulture, "submenu{0}", index);

            // The layer is written with class submenuLayerHide, and its id is the one the matching
            // main cell passes to SelectMenu.
            litSubMenus.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"{0}\" class=\"submenuLayerHide\">", parentId);
            litSubMenus.Text += "<table cellpadding=\"0\" cellspacing=\"0\">";
            litSubMenus.Text += "<tr>";

            int currentIndex = 0;
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                currentIndex++;

                itemTitle = node.Attributes["ResourceName"].Value;

                // An empty UrlName becomes "#", which is passed to FrameRedirect unchanged; any
                // other value first goes through the site URL formatter.
                url = string.IsNullOrEmpty(node.Attributes["UrlName"].Value) ? "#" : node.Attributes["UrlName"].Value;
                if (url != "#")
                {
                    url = Globals.GetSiteUrls().UrlData.FormatUrl(url);
                }


                // Ids nest: the third item of module 2 is submenu2_3, and its inner div is
                // submenu2_3_porcelain4, which also prefixes its flyout's id.
                currentItemId = parentId + "_" + currentIndex.ToString(CultureInfo.InvariantCulture);


                litSubMenus.Text += "<td>";



                litSubMenus.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"{0}\" class=\"menushow\" onclick=\"FrameRedirect('{1}', '{2}');\">", currentItemId, target, url);


                litSubMenus.Text += string.Format(CultureInfo.InvariantCulture, "<div class=\"porcelainlink\" onmouseover=\"porcelainMouseOver('{0}','{1}')\" onmouseout=\"porcelainMouseOut('{0}')\" >", parentId + "_" + currentIndex + "_porcelain4", currentItemId);

                litSubMenus.Text += "<div class=\"sublink\">";

                litSubMenus.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"{0}\">", parentId + "_" + currentIndex + "_porcelain4");

                // The arrow image appears only on items that have children, which are the items
                // FillLinks writes a flyout for.
                litSubMenus.Text += string.Format(CultureInfo.InvariantCulture, "<span>{0}{1}</span>", (string)HttpContext.GetGlobalResourceObject(resourceClass,itemTitle), (node.HasChildNodes ? "<img src=\"" + FormatImageUrl("~/admin/images/por_arrow.gif") + "\" />" : string.Empty));

                litSubMenus.Text += "</div></div></div></div>";
                litSubMenus.Text += "</td>";



                // Flyouts go into litLinks rather than inside this cell, so they render separately
                // in the DropMenu div and are linked to their item only by id.
                FillLinks(node, parentId + "_" + currentIndex + "_porcelain4");
            }
            litSubMenus.Text += "</tr>";
            litSubMenus.Text += "</table>";
            litSubMenus.Text += "</div>";
        }

        private void FillLinks(XmlNode parentNode, string parentItemId)
        {
            if (!parentNode.HasChildNodes)
            {
                return;
            }

            string itemTitle;
            string url;
            string currentItemId;


            // The flyout id is the item id plus _FlyOut, e.g. submenu2_3_porcelain4_FlyOut, and it
            // is written with class porcelain2hide.
            litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<div id=\"{0}_FlyOut\" class=\"porcelain2hide\">", parentItemId);



            litLinks.Text += "<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\">";
            litLinks.Text += "<tbody>";

            int index = 0;

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                index++;
                itemTitle = node.Attributes["ResourceName"].Value;
                url = string.IsNullOrEmpty(node.Attributes["UrlName"].Value) ? "#" : node.Attributes["UrlName"].Value;
                if (url != "#")
                {
                    url = Globals.GetSiteUrls().UrlData.FormatUrl(url);
                }

                // Row ids extend the item id: the first link under that item is
                // submenu2_3_porcelain4_porcelain2_1.
                currentItemId = string.Format(CultureInfo.InvariantCulture, "{0}_porcelain2_{1}", parentItemId, index);

                litLinks.Text += "<tr>";
                litLinks.Text += "<td>";

                litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<div class=\"porcelain2link\" onmouseover=\"porcelain2MouseOver('{0}','{1}')\" onmouseout=\"porcelain2MouseOut('{0}')\">", currentItemId, parentItemId);

                litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<table class=\"porcelain2item\" id=\"{0}\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">", currentItemId);
                litLinks.Text += "<tbody><tr>";
                litLinks.Text += "<td class=\"itemleft\"><img width=\"3px\" src=\"" + FormatImageUrl("~/admin/images/blank.gif") + "\" /></td>";
                // The anchor's href is #; navigation happens only through FrameRedirect with the
                // configured target and the formatted URL.
                litLinks.Text += string.Format(CultureInfo.InvariantCulture, "<td class=\"itemmiddle\"><a class=\"porinnerlink\" href=\"#\" onclick=\"FrameRedirect('{0}', '{1}');\">{2}</a></td>", target, url, (string)HttpContext.GetGlobalResourceObject(resourceClass,itemTitle));
                litLinks.Text += "<td class=\"itemright\"><img width=\"3px\" src=\"" + FormatImageUrl("~/admin/images/blank.gif") + "\" /></td>";
                litLinks.Text += "</tr></tbody>";
                litLinks.Text += "</table>";
                litLinks.Text += "</div>";
                litLinks.Text += "</td>";
                litLinks.Text += "</tr>";

                
            }

            litLinks.Text += "</tbody>";
            litLinks.Text += "</table>";
            litLinks.Text += "</div>";
        }

        #region 重写呈现
        /// <summary>
        /// Writes a fixed frame and places the three literals into it directly instead of rendering
        /// the child collection: main menus go in the Tab div, submenu layers in SubMenu, flyouts
        /// in DropMenu.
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

            // These null checks cover the case where CreateChildControls stopped before the
            // literals were created.
            if (litMainMenus != null)
            {
                litMainMenus.RenderControl(writer);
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

            // The back-to-home and logout links and their captions come from the site URL helpers
            // and the AdminMenu resources, independent of the config file.
            writer.Write(@"
            <div>
            <table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""top_sub_menu"">
                <tr>
                    <td class=""returnIndex""><a href=""" + Globals.GetSiteUrls().UrlData.FormatUrl("home") + @""">" + (string)HttpContext.GetGlobalResourceObject("AdminMenu", "IDS_QuickLink_BackToHome") + @"</a></td>
	                <td class=""exitSystem""><a href=""" + Globals.GetSiteUrls().Logout + @""">" + (string)HttpContext.GetGlobalResourceObject("AdminMenu", "IDS_QuickLink_Logout") + @"</a></td>
		            <td>
                        <div id=""SubMenu"" style=""padding-right:191px;"">
            ");

            if (litSubMenus != null)
            {
                litSubMenus.RenderControl(writer);
            }


            writer.Write(@"
                        </div>
                    </td>
                </tr>
            </table>
            </div>
            ");
            writer.Write("<div id=\"DropMenu\">");
            if (litLinks != null)
            {
                litLinks.RenderControl(writer);
            }
            writer.Write("</div>");
            
        }

        #endregion	
	}
}
